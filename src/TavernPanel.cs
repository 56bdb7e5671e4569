/*
 * Shows the tavern: five keep slots and four hero slots, filled from Data.mergy.tavernInfo. While
 * the panel is enabled, one handler, infoback, is registered for seven RoleMerge replies and a
 * hero info request is sent; each reply rebuilds tavernInfo and redraws the slots and the refresh
 * label. The refresh button sends a flush at once while free refreshes remain; otherwise it first
 * asks through DiamondsDialog, with the price taken from Cache.ScoutRefreshPayList. Disabling the
 * panel removes the handlers and the hero_soul binding.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class TavernPanel : BaseMonoBehaviour
{
    public UIButton mergyBtn;
    public UIButton returnBtn;
    public GameObject tipBtn;

    public KeepScrollItem keep1;
    public KeepScrollItem keep2;
    public KeepScrollItem keep3;
    public KeepScrollItem keep4;
    public KeepScrollItem keep5;

    public TavernHeroItem hero1;
    public TavernHeroItem hero2;
    public TavernHeroItem hero3;
    public TavernHeroItem hero4;

    public UILabel countTxt;//免费次数
    public UILabel soulTxt;

    public UIButton freshBtn;
    public TavernOKPanel okPanel;

    /// <summary>
    /// Keys run from 1 to 5, so the slot numbers here and in showKeepArea start at 1.
    /// </summary>
    private Hashtable keepList;
    private ArrayList heroList;
    private setting_info scout_refresh_free_num;

    private void Awake()
    {
        UIEventListener.Get(mergyBtn.gameObject).onClick = onClick;
        UIEventListener.Get(returnBtn.gameObject).onClick = onClick;
        UIEventListener.Get(freshBtn.gameObject).onClick = onClick;
        UIEventListener.Get(tipBtn.gameObject).onPress = onPress;

        keepList = new Hashtable();
        keepList.Add(1, keep1);
        keepList.Add(2, keep2);
        keepList.Add(3, keep3);
        keepList.Add(4, keep4);
        keepList.Add(5, keep5);
        heroList = new ArrayList();
        heroList.Add(hero1);
        heroList.Add(hero2);
        heroList.Add(hero3);
        heroList.Add(hero4);

        // Every slot starts locked. showKeepArea later opens the first room_max of them.
        for (int i = 1; i <= keepList.Count; i++)
        {
            KeepScrollItem item = (KeepScrollItem)keepList[i];
            item.showLock();
        }
        // The free refresh limit is read once here. Its value is converted to int on each use.
        scout_refresh_free_num = (setting_info)Cache.SettingInfo["scout_refresh_free_num"];

    }

    private void onPress(GameObject go, bool state)
    {
        if (state)
        {
            string str = Manager.Language.GetString("Tavern.tip", string.Empty);
            // Regex.Unescape turns escape sequences in the language text, such as \n, into the
            // real characters.
            str = System.Text.RegularExpressions.Regex.Unescape(str);
            UITooltip.Show(str);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == mergyBtn.gameObject)
        {
            main.hideTavernPanel();
            main.showMergePanel1(1);
        }
        else if (go == returnBtn.gameObject)
        {
            main.hideTavernPanel();
            main.showIndexPanel();
        }
        else if (go == freshBtn.gameObject)
        {
            //免费次数
            int freeCount = Convert.ToInt32(scout_refresh_free_num.value) - Data.mergy.tavernInfo.flush_hero_num;
            // freeCount is the limit less the refreshes used. A limit of 3 with 1 used gives 2,
            // and the flush goes out with no dialog. At 0 or below the refresh must be paid.
            if (freeCount > 0)
            {
                //刷新
                Socket.Send(CMD.RoleMerge_heroFlush);
            }
            else
            {
                //刷新花费
                scout_refresh_pay info = (scout_refresh_pay)Cache.ScoutRefreshPayList[Math.Abs(freeCount) + 1] ?? (scout_refresh_pay)Cache.ScoutRefreshPayList[Math.Abs(freeCount)];
                // The price comes from the pay entry keyed one past the refreshes over the limit.
                // If that entry is missing, the entry keyed at that count is used, since a
                // Hashtable gives null for a missing key. With 3 of 3 used it looks up key 1, then
                // 0; with 5 of 3 used it looks up key 3, then 2.
                ResInfo ri = ResInfo.str2info(info.req);
                // On confirm the flush is sent. If the dialog's check was also ticked, TavernFresh
                // is recorded through Data.addDiamondsTip.
                DiamondsDialog.show("提示", "您要花费" + ri.num + "彩钻(优先消耗钻石)刷新么？",
                    Data.checkDiamondsTip(DiamondsTip.TavernFresh),
                    (bool boo, bool check) =>
                    {
                        if (boo)
                        {
                            Socket.Send(CMD.RoleMerge_heroFlush);
                            if (check)
                            {
                                Data.addDiamondsTip(DiamondsTip.TavernFresh);
                            }
                        }
                    });
            }
        }
    }

    private void OnEnable()
    {
        if (Socket)
        {
            // All seven replies go to infoback, so any one of them redraws the whole panel.
            Socket.addCallBack(CMD.RoleMerge_heroInfo, infoback);
            Socket.addCallBack(CMD.RoleMerge_heroFlush, infoback);
            Socket.addCallBack(CMD.RoleMerge_addNegotiate, infoback);
            Socket.addCallBack(CMD.RoleMerge_exchangeHero, infoback);
            Socket.addCallBack(CMD.RoleMerge_exchangeNegotiate, infoback);
            Socket.addCallBack(CMD.RoleMerge_delNegotiate, infoback);
            Socket.addCallBack(CMD.RoleMerge_buyRoom, infoback);

            Socket.Send(CMD.RoleMerge_heroInfo);
            Data.role.bind("hero_soul", soulTxt);
        }
    }

    private void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.RoleMerge_heroInfo, infoback);
            Socket.removeCallBack(CMD.RoleMerge_heroFlush, infoback);
            Socket.removeCallBack(CMD.RoleMerge_addNegotiate, infoback);
            Socket.removeCallBack(CMD.RoleMerge_exchangeHero, infoback);
            Socket.removeCallBack(CMD.RoleMerge_exchangeNegotiate, infoback);
            Socket.removeCallBack(CMD.RoleMerge_delNegotiate, infoback);
            Socket.removeCallBack(CMD.RoleMerge_buyRoom, infoback);
            Data.role.unbind("hero_soul", soulTxt);
        }
    }

    private void infoback(JsonData msg)
    {
        // On the first reply tavernInfo is still null, so there is no old list to empty.
        if (Data.mergy.tavernInfo != null)
        {
            Data.mergy.tavernInfo.negotiateList.Clear();
        }
        Data.mergy.initTavernInfo(msg["data"]);
        Data.mergy.tavernInfo.init();
        showKeepArea();
        showHeros();

        // This is the same count as in onClick. Below 0 the label shows the price of the next
        // refresh; otherwise it shows the free refreshes left out of the limit.
        int freeCount = Convert.ToInt32(scout_refresh_free_num.value) - Data.mergy.tavernInfo.flush_hero_num;
        if (freeCount < 0)
        {
            scout_refresh_pay info = (scout_refresh_pay)Cache.ScoutRefreshPayList[Math.Abs(freeCount) + 1] ?? (scout_refresh_pay)Cache.ScoutRefreshPayList[Math.Abs(freeCount)];
            ResInfo ri = ResInfo.str2info(info.req);
            countTxt.text = "本次消耗：" + ri.num + "彩钻(优先消耗钻石)";
        }
        else
        {
            countTxt.text = "本次免费：" + freeCount + "/" + scout_refresh_free_num.value;
        }
    }

    private void showKeepArea()
    {
        // room_max must not exceed 5, the number of keep slots.
        for (int i = 1; i <= Data.mergy.tavernInfo.room_max; i++)
        {
            KeepScrollItem item = (KeepScrollItem)keepList[i];
            item.showOpen();
        }
        // Negotiated heroes fill the slots from 1 in the list's enumeration order, so their number
        // must stay within the five slots.
        int key = 0;
        foreach (DictionaryEntry item in Data.mergy.tavernInfo.negotiateList)
        {
            key++;
            KeepScrollItem card = (KeepScrollItem)keepList[key];
            MergyData.THeroInfo info = (MergyData.THeroInfo)item.Value;
            card.show(info, this);
        }
    }

    private void showHeros()
    {
        // Hero slots past the number of players are hidden. The list must hold at most four
        // players.
        for (int i = 0; i < Data.mergy.tavernInfo.playersList.Count; i++)
        {
            TavernHeroItem obj = (TavernHeroItem)heroList[i];
            MergyData.THeroInfo info = (MergyData.THeroInfo)Data.mergy.tavernInfo.playersList[i];
            obj.show(info);
        }
        if (Data.mergy.tavernInfo.playersList.Count < 4)
        {
            for (int i = Data.mergy.tavernInfo.playersList.Count; i < 4; i++)
            {
                TavernHeroItem obj = (TavernHeroItem)heroList[i];
                obj.gameObject.SetActive(false);
            }
        }
    }
}
