/*
 * One slot of the tavern's holding area. It shows either a held hero with its price and a
 * countdown to expiry, an empty slot, or a locked slot. TavernPanel fills it through show or
 * showLock. A tap on a locked slot offers to buy another slot with diamonds, and a tap on a held
 * hero opens the panel's okPanel. A repeating one-second invoke of reduceTime runs the countdown,
 * and showOpen empties the slot once the countdown reaches zero.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class KeepScrollItem : BaseMonoBehaviour
{
    public HeroBox heroBox;

    public GameObject lockImg;
    public GameObject spaceImg;
    public GameObject costBg;

    public UILabel timeTxt;
    public UILabel costTxt;
    /// <summary>
    /// This is the held hero's expiry time, compared against Data.role.local_time; the countdown
    /// shows the difference between the two.
    /// </summary>
    private int showTime;
    private hero_info _hero;
    private bool _locked;
    /// <summary>
    /// This is loaded on the first tap on a locked slot and reused for later taps.
    /// </summary>
    private setting_info scout_place_default;

    private TavernPanel tavernPanel;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    public void show(MergyData.THeroInfo info, TavernPanel panel)
    {
        tavernPanel = panel;
        hero_info _info = HeroConstants.getHeroInfo(info.uid);
        _hero = _info;
        showTime = info.expire;
        heroBox.gameObject.SetActive(_info != null);
        lockImg.SetActive(false);
        spaceImg.SetActive(false);
        timeTxt.gameObject.SetActive(_info != null);//没有刚进时显示
        costTxt.text = StringUtil.format(info.price); //钱的数目

        // This stops any countdown left from an earlier show, so calling show again never runs two
        // repeating invokes at once.
        CancelInvoke("reduceTime");
        if (_info != null)
        {
            costBg.SetActive(true);
            InvokeRepeating("reduceTime", 1, 1);
            heroBox.show(_info.model, _info.appraise, true);
            // Calling this once straight away fills the time label now rather than after the first
            // one-second tick.
            reduceTime();
        }
        else
        {
            spaceImg.SetActive(true);
        }
    }
    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (_locked)
        {
            if (scout_place_default == null)
            {
                scout_place_default = (setting_info)Cache.SettingInfo["scout_place_default"];
            }
            int defaultCount = Convert.ToInt32(scout_place_default.value);
            // buyNum counts the slots bought so far. The next price comes from the ScoutBuyPlace
            // row keyed buyNum + 1, so with 2 bought, row 3's req gives the price.
            if (Data.recuit.buyNum < defaultCount)
            {
                scout_buy_place info = (scout_buy_place)Cache.ScoutBuyPlace[Data.recuit.buyNum + 1];
                ResInfo ri = ResInfo.str2info(info.req);
                DiamondsDialog.show("提示", "您要花费" + ri.num + "彩钻(优先消耗钻石)购买暂留位么？",
                    Data.checkDiamondsTip(DiamondsTip.KeepBuy), (bool boo, bool check) =>
                    {
                        if (boo)
                        {
                            Socket.Send(CMD.RoleMerge_buyRoom);
                            if (check)
                            {
                                Data.addDiamondsTip(DiamondsTip.KeepBuy);
                            }
                        }
                    });
            }
            else
            {
                Tip.show("暂留区已达到最大数量。");
            }
        }
        else if (_hero != null)
        {
            // The slot index is read from the object's name starting at the eleventh character,
            // minus one, so a name whose tail is 3 gives index 2. A name shorter than ten
            // characters, or one with a non-numeric tail, throws.
            tavernPanel.okPanel.show(_hero, costTxt.text, showTime, Convert.ToInt32(gameObject.name.Substring(10)) - 1);
        }
    }

    private void reduceTime()
    {
        timeTxt.text = StringUtil.timeFormat(showTime - Data.role.local_time, true, false);
        // Once the remaining seconds reach zero or below, the countdown stops and the slot turns
        // empty.
        if (_hero != null && showTime - Data.role.local_time <= 0)
        {
            CancelInvoke("reduceTime");
            showOpen();
        }
    }

    public void showLock()
    {
        _locked = true;
        lockImg.SetActive(_locked);
        timeTxt.gameObject.SetActive(false);
        costBg.SetActive(false);
        spaceImg.SetActive(false);
    }

    public void showOpen()
    {
        _locked = false;
        lockImg.SetActive(_locked);
        spaceImg.SetActive(true);
        timeTxt.gameObject.SetActive(false);
        costBg.SetActive(false);
        heroBox.gameObject.SetActive(false);
        // With _hero cleared, a tap on the emptied slot does nothing.
        _hero = null;
    }
}
