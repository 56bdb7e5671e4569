/*
 * Shows a dungeon event's description and answers with Rich_event. Its params is 1 for the buy
 * button and 0 for closeBtn, and either click hides the panel.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 神秘商队: the caravan offers its goods; buying sends 1, passing by 0.
/// </summary>
public class CaravanPanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public GameObject buyBtn;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(buyBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    public void show(dungeon_event info)
    {
        gameObject.SetActive(true);
        descTxt.text = info.event_des;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData data = new JsonData();
        // Any clicked object other than buyBtn counts as passing by.
        data["params"] = go == buyBtn ? 1 : 0;
        Socket.Send(CMD.Rich_event, data);
        gameObject.SetActive(false);
    }
}
