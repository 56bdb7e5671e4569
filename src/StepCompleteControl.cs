using System;
using System.Collections;
using UnityEngine;
using LitJson;


public class TalkPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;//图片角色
    public UILabel talkTxt;//聊天内容
    public UIButton okBtn;//聊天
    public GameObject black;
    public HeroBox hero;
    public UILabel nameTxt;//头像名
    public UILabel btnTxt;//按钮文字

    private string[] _info;
    private int count;
    private Action callback;

    public void Awake()
    {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        okBtn.gameObject.SetActive(false);
        talkTxt.supportEncoding = true;

        UIEventListener.Get(black).onClick = onClick;
    }

    public void OnDisable()
    {
        // Each open and close of the talk panel advances the mystery guide by one step. Enabling
        // and disabling must stay paired or the guide step count drifts.
        if (Data.mystery.isGuide)
        {
            main.gameGuide.unbind(okBtn.gameObject);
            main.gameGuide.showGuide(++Data.mystery.nowGuide);
        }
    }

    public void OnEnable()
    {
        if (Data.mystery.isGuide)
        {
            // Guide text id 17007 points at the OK button.
            ArrayList ids = new ArrayList() { 17007 };
            main.gameGuide.bind(okBtn.gameObject, ids, Vector2.zero, GuideManager.Dir.UP, true);
            main.gameGuide.showGuide(++Data.mystery.nowGuide);
        }
    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (okBtn.gameObject == go)
        {
            // count is the index of the next line. Once every line has been shown, a click ends
            // the dialogue.
            if (count < _info.Length)
            {
                showTalk();
            }
            else
            {
                if (callback != null)
                {
                    callback();
                    // The callback is cleared before the panel hides, so it runs at most once per
                    // show.
                    callback = null;
                }
                main.hideTalkPanel();
            }
        }
    }

    private void changeSpeed()
    {

    }

    public void show(string showStr, string modelLeft, string model, Action back)
    {
        callback = back;
        gameObject.SetActive(true);
        // Lines are separated by "|". Each line is "name#icon#text" with an optional fourth
        // "#button label"; "确定" is used when the label is missing.
        _info = StringUtil.Split(showStr, "|");
        okBtn.gameObject.SetActive(true);
        count = 0;
        // OK stays disabled until avatarPanel finishes and calls showTalk, which enables it and
        // shows the first line.
        okBtn.isEnabled = false;
        avatarPanel.show(true, modelLeft, model, false, showTalk);
        talkTxt.text = string.Empty;
        nameTxt.text = string.Empty;
        hero.hide();
    }

    private void showTalk()
    {
        okBtn.isEnabled = true;
        if (count >= _info.Length)
        {
            return;
        }
        string str = _info[count];
        count++;

        // Empty lines, for example from a trailing "|", are skipped by moving straight on to the
        // next one.
        if (string.IsNullOrEmpty(str)) { showTalk(); return; }
        string[] strs = StringUtil.Split(str, "#");
        // A speaker of "role" stands for the player: the role name, the master hero's model and
        // its quality are used. Any other speaker uses quality 2 and the icon given in the line.
        bool isRole = strs[0] == "role";
        string name = isRole ? Data.role.role_name : strs[0];
        string icon = isRole ? Data.hero.master.mod + string.Empty : strs[1];
        string talkStr = strs[2];
        string btn = strs.Length > 3 ? strs[3] : "确定";
        nameTxt.text = HeroConstants.getHeroName(name, isRole ? Data.hero.master.quality : 2);
        talkTxt.text = talkStr;
        hero.show(icon, isRole ? Data.hero.master.quality : 2, true);
        btnTxt.text = btn;
        if (isRole)
        {
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatarRight.hideEmotion();
        }
        else
        {
            avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatar1.hideEmotion();
        }
    }
}
public class KeepScrollItem : BaseMonoBehaviour
{
    public HeroBox heroBox;

    public GameObject lockImg;
    public GameObject spaceImg;
    public GameObject costBg;

    public UILabel timeTxt;
    public UILabel costTxt;
    private int showTime;
    private hero_info _hero;
    private bool _locked;
    private setting_info scout_place_default;

    private TavernPanel tavernPanel;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    public void show(MergyData.THeroInfo info, TavernPanel panel)
    {
        tavernPanel = panel;
        // A null hero means an empty slot: no timer, no portrait, only the space image.
        hero_info _info = HeroConstants.getHeroInfo(info.uid);
        _hero = _info;
        // expire is an absolute time compared against Data.role.local_time, so the remaining time
        // is expire minus local_time.
        showTime = info.expire;
        heroBox.gameObject.SetActive(_info != null);
        lockImg.SetActive(false);
        spaceImg.SetActive(false);
        timeTxt.gameObject.SetActive(_info != null);//没有刚进时显示
        costTxt.text = StringUtil.format(info.price); //钱的数目

        // Cancelling before restarting keeps repeated show calls from stacking timers.
        CancelInvoke("reduceTime");
        if (_info != null)
        {
            costBg.SetActive(true);
            InvokeRepeating("reduceTime", 1, 1);
            heroBox.show(_info.model, _info.appraise, true);
            // Called once now because the repeating call first fires after 1 second, which would
            // leave the label blank until then.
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
            // buyNum counts slots already bought. A purchase is offered only below the configured
            // default, and the price row is buyNum + 1.
            int defaultCount = Convert.ToInt32(scout_place_default.value);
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
            // The slot index is read from the object name after its first 10 characters and made
            // zero-based. For a name whose digits after character 10 are "3", the index is 2. The
            // names of these objects must keep that form.
            tavernPanel.okPanel.show(_hero, costTxt.text, showTime, Convert.ToInt32(gameObject.name.Substring(10)) - 1);
        }
    }

    private void reduceTime()
    {
        timeTxt.text = StringUtil.timeFormat(showTime - Data.role.local_time, true, false);
        // When the hold time runs out, the slot turns back into an open, empty slot.
        if (_hero != null && showTime - Data.role.local_time <= 0)
        {
            CancelInvoke("reduceTime");
            showOpen();
        }
    }

    public void showLock()
    {
        // Locked slots ignore the hero branch in onClick and offer a slot purchase instead.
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
        _hero = null;
    }
}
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
        hero_info heroInfo = HeroConstants.getHeroInfo(info.uid);
        _hero = heroInfo;
        _info = info;
        heroBox.show(_hero.model, _hero.appraise, true);
        nameTxt.text = HeroConstants.getHeroName(_hero);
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
            statusTxt.text = info.status == 1 ? "[00ff00]已兑换[-]" : "[ff0000]暂留中[-]";
        }
    }
}
public class TavernOKPanel : BaseMonoBehaviour
{
    public GameObject smallCloseBtn;
    public UIButton cancelBtn;
    public UIButton removeBtn;
    public UIButton okBtn;
    public UILabel countTxt;
    public UILabel heroNameTxt;
    public UILabel disTxt;

    private int showTime;
    private hero_info _hero;
    private int _index;

    private void Awake()
    {
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
        UIEventListener.Get(removeBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (smallCloseBtn == go)
        {
        }
        else if (cancelBtn.gameObject == go)
        {
        }
        else if (removeBtn.gameObject == go)
        {
            JsonData json = new JsonData();
            json["id"] = _index;
            Socket.Send(CMD.RoleMerge_delNegotiate, json);
        }
        else if (okBtn.gameObject == go)
        {
            JsonData json = new JsonData();
            json["id"] = _index;
            Socket.Send(CMD.RoleMerge_exchangeNegotiate, json);
        }
        // Every button, including the two with no request, closes the panel.
        gameObject.SetActive(false);
    }

    public void show(hero_info info, string count, int time, int index)
    {
        gameObject.SetActive(true);
        _hero = info;
        _index = index;
        showTime = time;
        countTxt.text = count;
        heroNameTxt.text = HeroConstants.getHeroName(info);

        CancelInvoke("reduceTime");
        // A delay of 0 shows the countdown at once.
        InvokeRepeating("reduceTime", 0, 1);
    }

    private void reduceTime()
    {
        // This expects timeFormat to give "h:m:s", three parts split on ':'.
        string[] times = StringUtil.timeFormat(showTime - Data.role.local_time, true, false).Split(new char[] { ':' });
        disTxt.text = "该勇者将在" + times[0] + "小时" + times[1] + "分" + times[2] + "秒后消失";
        if (_hero != null && showTime - Data.role.local_time <= 0)
        {
            CancelInvoke("reduceTime");
            gameObject.SetActive(false);
        }
    }
}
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
        // Slots are keyed 1..5 so they match the 1-based room count used in showKeepArea.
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

        // Every slot starts locked. showKeepArea later opens only the first room_max slots, so the
        // remainder stay as buyable locks.
        for (int i = 1; i <= keepList.Count; i++)
        {
            KeepScrollItem item = (KeepScrollItem)keepList[i];
            item.showLock();
        }
        scout_refresh_free_num = (setting_info)Cache.SettingInfo["scout_refresh_free_num"];

    }

    private void onPress(GameObject go, bool state)
    {
        if (state)
        {
            string str = Manager.Language.GetString("Tavern.tip", string.Empty);
            // Unescape turns escape sequences in the language text, such as "\n", into real
            // characters before showing them.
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
            if (freeCount > 0)
            {
                //刷新
                Socket.Send(CMD.RoleMerge_heroFlush);
            }
            else
            {
                //刷新花费
                scout_refresh_pay info = (scout_refresh_pay)Cache.ScoutRefreshPayList[Math.Abs(freeCount) + 1] ?? (scout_refresh_pay)Cache.ScoutRefreshPayList[Math.Abs(freeCount)];
                ResInfo ri = ResInfo.str2info(info.req);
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
            Socket.addCallBack(CMD.RoleMerge_heroInfo, infoback);
            // Every tavern command answers with the full tavern state, so one handler redraws
            // everything.
            Socket.addCallBack(CMD.RoleMerge_heroFlush, infoback);
            Socket.addCallBack(CMD.RoleMerge_addNegotiate, infoback);
            Socket.addCallBack(CMD.RoleMerge_exchangeHero, infoback);
            Socket.addCallBack(CMD.RoleMerge_exchangeNegotiate, infoback);
            Socket.addCallBack(CMD.RoleMerge_delNegotiate, infoback);
            Socket.addCallBack(CMD.RoleMerge_buyRoom, infoback);

            // The state is requested each time the panel opens, and the soul label is bound until
            // it closes.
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
        if (Data.mergy.tavernInfo != null)
        {
            // Old held entries are cleared first so a slot that was freed on the server does not
            // stay filled.
            Data.mergy.tavernInfo.negotiateList.Clear();
        }
        Data.mergy.initTavernInfo(msg["data"]);
        Data.mergy.tavernInfo.init();
        showKeepArea();
        showHeros();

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
        // room_max must not exceed 5, the number of slots in keepList.
        for (int i = 1; i <= Data.mergy.tavernInfo.room_max; i++)
        {
            KeepScrollItem item = (KeepScrollItem)keepList[i];
            item.showOpen();
        }
        int key = 0;
        // Held heroes fill the slots from 1 upward in enumeration order. Their count must not
        // exceed room_max or a slot would be filled while still drawn as locked.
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
        // At most four offers are shown, one per item. Items beyond the list are hidden below.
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
public class TopBar : MonoBehaviour
{
    
}
