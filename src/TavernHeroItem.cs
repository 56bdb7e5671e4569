/*
 * One hero offer in the tavern list. show looks the hero up by uid and fills its box, name, price
 * and discount, then picks the buttons and status text from info.status. Tapping the box opens the
 * hero's card. The change button asks for confirmation and then sends an exchange for the uid,
 * while the keep button sends a keep request with no confirmation.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class TavernHeroItem : BaseMonoBehaviour
{
    public UIButton changeBtn;
    public UIButton keepBtn;
    public UILabel nameTxt;
    public UILabel countTxt;
    public UILabel perTxt;
    public UILabel statusTxt;
    public UILabel inTxt;
    public HeroBox heroBox;

    public hero_info _hero;
    /// <summary>
    /// _hero and _info are both set by show, and every click handler reads them, so show must run
    /// before any tap.
    /// </summary>
    public MergyData.THeroInfo _info;

    private void Awake()
    {
        UIEventListener.Get(heroBox.gameObject).onClick = onClick;
        UIEventListener.Get(changeBtn.gameObject).onClick = onClick;
        UIEventListener.Get(keepBtn.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (heroBox.gameObject == go)
        {
            main.showCardPanel(_hero);
        }
        else if (changeBtn.gameObject == go)
        {
            Dialog.show("兑换勇者", "是否使用[01F0F3]" + _info.price + "[-]勇者之魂兑换" + HeroConstants.getHeroName(_hero) + "？",
                b =>
                {
                    if (b)
                    {
                        JsonData json = new JsonData();
                        json["uid"] = _hero.uid;
                        // The hero's uid identifies the offer for both the exchange and the keep
                        // request.
                        Socket.Send(CMD.RoleMerge_exchangeHero, json);
                    }
                });
        }
        else if (keepBtn.gameObject == go)
        {
            JsonData json = new JsonData();
            json["uid"] = _hero.uid;
            Socket.Send(CMD.RoleMerge_addNegotiate, json);
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {

    }

    public void show(MergyData.THeroInfo info)
    {
        gameObject.SetActive(true);
        // The hero record comes from HeroConstants by the offer's uid, and its model and appraise
        // drive the box.
        hero_info heroInfo = HeroConstants.getHeroInfo(info.uid);
        _hero = heroInfo;
        _info = info;
        heroBox.show(_hero.model, _hero.appraise, true);
        nameTxt.text = HeroConstants.getHeroName(_hero);
        // The price is formatted by StringUtil.format, while the discount below prints the raw per
        // value.
        countTxt.text = StringUtil.format(info.price);
        // per is the discount shown as a percentage of the original price.
        perTxt.text = "（原价的[00ff00]" + info.per + "%[-])";
        // status 0 means the offer is still open and both buttons show. 1 means exchanged; any
        // other positive value means held in a slot.
        changeBtn.gameObject.SetActive(info.status == 0);
        keepBtn.gameObject.SetActive(info.status == 0);
        statusTxt.gameObject.SetActive(info.status > 0);
        // inTxt marks heroes the player already has online.
        inTxt.gameObject.SetActive(Data.hero.checkOnline(info.uid));
        if (info.status > 0)
        {
            // Status 1 gets the green exchanged text, and any other positive status gets the red
            // held text.
            statusTxt.text = info.status == 1 ? "[00ff00]已兑换[-]" : "[ff0000]暂留中[-]";
        }
    }
}
