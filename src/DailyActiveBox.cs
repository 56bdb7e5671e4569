using UnityEngine;

/// <summary>
/// One of the daily screen's five chests: it opens once a day at its activity points.
/// </summary>
public class DailyActiveBox : BaseMonoBehaviour
{
    public UISprite boxSp;
    public UILabel pointTxt;
    //可开启的光效
    public GameObject light;
    public act_active_box info;
    public bool isOpen;

    public void showOpen()
    {
        isOpen = true;
        boxSp.spriteName = "box_open";
        light.SetActive(false);
    }

    public void showPoint()
    {
        pointTxt.text = info.active_point + string.Empty;
        light.SetActive(!isOpen && Data.activity.activeInfo.point >= info.active_point);
    }
}
