using LitJson;
using UnityEngine;

/// <summary>
/// A trap (buff 1) or a spring on the way: tells what it does to the team, which then goes on.
/// </summary>
public class BuffPanel : BaseMonoBehaviour
{
    public UISprite icon;
    public UILabel descTxt;
    public GameObject okBtn;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
    }

    public void show(dungeon_event info)
    {
        gameObject.SetActive(true);
        icon.spriteName = info.buff == 1 ? "Trapmapicon" : "Springcup";
        descTxt.text = info.event_des;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData data = new JsonData();
        data["params"] = 0;
        Socket.Send(CMD.Rich_event, data);
        gameObject.SetActive(false);
    }
}
