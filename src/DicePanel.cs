using LitJson;
using UnityEngine;

/// <summary>
/// 购买提示: buys one roll with diamonds at the price of the day's next purchase, and throws it.
/// </summary>
public class DicePanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public GameObject okBtn;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void OnEnable()
    {
        dungeon_play info = (dungeon_play)Cache.DungeonPlayList[Data.mystery.payUsed + 1];
        okBtn.SetActive(info != null);
        descTxt.text = info == null ? "[FF0000]以达到购买上限" : "花费" + ResInfo.str2info(info.cost).num + "彩钻购买一次骰子并投出？";
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        if (go == okBtn)
        {
            JsonData info = new JsonData();
            info["id"] = 1;
            Socket.Send(CMD.Rich_play, info);
        }
    }
}
