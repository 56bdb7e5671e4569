using UnityEngine;

/// <summary>
/// The heroes screen, as far as its callers need it: the lineup is its first page.
/// </summary>
public class HerosPanel : BaseMonoBehaviour
{
    public NewFormationPanel panel1;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => main.hideHerosPanel();
    }

    void OnEnable()
    {
        panel1.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        panel1.gameObject.SetActive(false);
    }
}
