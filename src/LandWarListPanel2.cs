using UnityEngine;

/// <summary>
/// The fights list of the land war (panles/LandWarListPanel2), shown from the land; written
/// only as far as the land opens and closes it.
/// </summary>
public class LandWarListPanel2 : BaseMonoBehaviour
{
    public GameObject closeBtn;

    public void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
}
