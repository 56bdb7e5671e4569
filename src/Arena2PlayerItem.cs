using UnityEngine;
using DG.Tweening;
using LitJson;

/// <summary>
/// One place on the arena screen: a challenger (a click fights him) or the player.
/// </summary>
public class Arena2PlayerItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel rankTxt;
    public UILabel cpiTxt;
    public UISprite icon;
    public GameObject fightBtn;
    public ArenaData.PlayerInfo info;

    void Awake()
    {
        UIEventListener.Get(fightBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData jd = new JsonData();
        jd["id"] = info.id;
        jd["rank"] = info.rank;
        Socket.Send(CMD.Arena_fight, jd);
    }

    /// <summary>
    /// A null info empties the place; the player's own info has no id and no fight button.
    /// </summary>
    public void show(ArenaData.PlayerInfo info)
    {
        this.info = info;
        nameTxt.text = info == null ? "" : HeroConstants.getHeroName(info.role_name, info.quality);
        rankTxt.text = info == null ? "" : "第" + info.rank + "名";
        cpiTxt.text = info == null ? "" : "战力：" + StringUtil.formatCount(info.cpi);
        icon.gameObject.SetActive(info != null);
        if (info != null)
            Res.showHeadIcon(icon, info.mod, false);
        fightBtn.SetActive(info != null && !string.IsNullOrEmpty(info.id));
    }

    public void showShake()
    {
        transform.DOLocalMoveX(transform.localPosition.x + 10, 0.05f).SetLoops(4, LoopType.Yoyo);
    }
}
