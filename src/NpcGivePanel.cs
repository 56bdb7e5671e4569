using LitJson;
using UnityEngine;

/// <summary>
/// 施赐: someone on the way gives the team a gift; taking it ends the cell's event.
/// </summary>
public class NpcGivePanel : BaseMonoBehaviour
{
    public HeroBox hero;
    public UILabel talkTxt;
    public GameObject okBtn;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
    }

    public void show(dungeon_event info)
    {
        gameObject.SetActive(true);
        hero.show(info.model, 2, true);
        talkTxt.text = info.event_des;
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
