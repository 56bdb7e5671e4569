using LitJson;
using UnityEngine;

/// <summary>
/// 抽奖 / 押宝: the player picks one of three boxes; the pick (1 to 3) goes to the server.
/// </summary>
public class ClickGamePanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public GameObject box1;
    public GameObject box2;
    public GameObject box3;

    void Awake()
    {
        UIEventListener.Get(box1).onClick = onClick;
        UIEventListener.Get(box2).onClick = onClick;
        UIEventListener.Get(box3).onClick = onClick;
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
        data["params"] = go == box1 ? 1 : go == box2 ? 2 : 3;
        Socket.Send(CMD.Rich_event, data);
        gameObject.SetActive(false);
    }
}
