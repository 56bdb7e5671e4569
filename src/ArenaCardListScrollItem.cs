using UnityEngine;

/// <summary>
/// A card that another member used on the player: who, which card and when; answering uses the
/// current card on him.
/// </summary>
public class ArenaCardListScrollItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel cardTxt;
    public UILabel timeTxt;
    public UISprite icon;
    public GameObject answerBtn;
    public LadderData.Event _info;
    public ArenaPanel panel;

    void Awake()
    {
        UIEventListener.Get(answerBtn).onClick = onClick;
    }

    /// <summary>
    /// A user who has left the tier is answered with what the event tells of him.
    /// </summary>
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        LadderData.Member member = Data.ladder.getMember(_info.from);
        if (member != null)
            panel.cardPanel.show(member, _info);
        else
            panel.cardPanel.show(_info.from, _info.id, _info.fromName, _info.quality, 0, 0);
    }

    public void show(LadderData.Event info)
    {
        _info = info;
        gameObject.SetActive(true);
        ladder_card card = (ladder_card)Cache.ladderCardList[info.cardid];
        nameTxt.text = HeroConstants.getHeroName(info.fromName, info.quality);
        cardTxt.text = "对你使用了[" + (card.debuff == 1 ? "ff0000" : "00ff00") + "]" + card.name + "[-]";
        timeTxt.text = StringUtil.ConvertIntDateTime(info.time).ToString("MM-dd HH:mm");
        Res.showHeadIcon(icon, info.mod, true);
    }
}
