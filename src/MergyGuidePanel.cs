using UnityEngine;

/// <summary>
/// Where a material is found: one line for each way that the guide lists ("way;way").
/// </summary>
public class MergyGuidePanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    public void show(string guide)
    {
        gameObject.SetActive(true);
        descTxt.text = guide.Replace(";", "\n");
    }
}
