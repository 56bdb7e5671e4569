using UnityEngine;

/// <summary>
/// The activity screen's tabs, as far as the offers reach it: btn6 is the first-pay tab.
/// </summary>
public class ActivityPanel : BaseMonoBehaviour
{
    public GameObject btn6;
}
