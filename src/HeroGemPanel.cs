/*
 * Shows and drives the special-weapon screen for heroes in the fight formation: a grid of slots,
 * plus a detail area for the selected hero with its awakening and level-up costs. Awake reads the
 * global awakening cap and wires every button. OnEnable fills the slots through show and registers
 * the awaken and upgrade replies. showSelectInfo, called with a hero and its slot item, fills the
 * detail area and prepares typeInfo and addEffectStr, which the press tooltip reads later. The
 * awaken and upgrade buttons send the selected hero's pid, and each reply re-reads that hero,
 * redraws its slot and the details, and refreshes the tip markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using LitJson;

public class HeroGemPanel : BaseMonoBehaviour
{

    /// <summary>
    /// Detail area, shown only for heroes that have a special weapon and an appraise of 5 or more;
    /// hasBtn takes its place otherwise.
    /// </summary>
    private GameObject formationObj;
    private GameObject hasBtn;

    /// <summary>
    /// Cost panels for the next awakening and the next level; awakeSp and levelSp are shown in
    /// their place when a panel is hidden.
    /// </summary>
    private GameObject awake;
    private GameObject levelUp;

    private UISprite treasureSp;
    private UISprite awakeSp;
    private UISprite levelSp;

    private UILabel nameTxt;
    private UILabel levelTxt;
    private UILabel cpiTxt;
    private UILabel wakeTxt;
    private UILabel wakeTxt2;
    private UITexture icon;
    private GameObject introduceBtn;
    private UILabel typeTxt;

    private GameObject awakeDescBtn;
    private ItemBox aItemBox1;
    private ItemBox aItemBox2;
    private GameObject awakeBtn;
    private UILabel awakeUpTxt;

    private ItemBox lItemBox1;
    private ItemBox lItemBox2;
    private GameObject upBtn;
    private UILabel upTxt;
    private UILabel descTxt;

    /// <summary>
    /// The add buttons inside the four cost boxes; each opens a guide panel chosen by a settings
    /// key.
    /// </summary>
    private GameObject btn1;
    private GameObject btn2;
    private GameObject btn3;
    private GameObject btn4;

    private GameObject closeBtn;
    private GameObject awakeDataPanel;

    /// <summary>
    /// Hero and slot last passed to showSelectInfo; the send and reply handlers use them, so they
    /// must be set before either button is pressed.
    /// </summary>
    private HeroInfo _selectInfo;
    private HeroGemItem _heroItem;
    /// <summary>
    /// Summed bonuses of the awakenings already reached, built by showSelectInfo and shown in the
    /// press tooltip.
    /// </summary>
    private String addEffectStr;
    /// <summary>
    /// Global awakening cap from settings, read once in Awake.
    /// </summary>
    private int wakeMax;
    public void Awake()
    {
        // Awake runs before OnEnable, so wakeMax is ready when show and the first showSelectInfo
        // run.
        setting_info sInfo = (setting_info)Cache.SettingInfo["sp_weapon_awake_max"];
        wakeMax = Convert.ToInt32(sInfo.value);
        InitPanel();
    }


    void InitPanel()
    {
        // Every lookup uses a fixed child path; if a node is renamed in the prefab, FindChild
        // returns null and the member access on it throws.
        awake = transform.FindChild("downBg/formationObj/awake").gameObject;
        levelUp = transform.FindChild("downBg/formationObj/levelUp").gameObject;
        formationObj = transform.FindChild("downBg/formationObj").gameObject;
        hasBtn = transform.FindChild("downBg/hasBtn").gameObject;

        treasureSp = transform.FindChild("downBg/formationObj/treasureSp").GetComponent<UISprite>();
        awakeSp = transform.FindChild("downBg/formationObj/awakeSp").GetComponent<UISprite>();
        wakeTxt = transform.FindChild("downBg/formationObj/awakeSp/wakeTxt").GetComponent<UILabel>();
        wakeTxt2 = transform.FindChild("downBg/formationObj/levelSp/wakeTxt").GetComponent<UILabel>();
        levelSp = transform.FindChild("downBg/formationObj/levelSp").GetComponent<UISprite>();
        nameTxt = transform.FindChild("downBg/formationObj/treasureSp/nameTxt").GetComponent<UILabel>();
        levelTxt = transform.FindChild("downBg/formationObj/treasureSp/levelTxt").GetComponent<UILabel>();
        cpiTxt = transform.FindChild("downBg/formationObj/treasureSp/cpiTxt").GetComponent<UILabel>();
        icon = transform.FindChild("downBg/formationObj/treasureSp/icon").GetComponent<UITexture>();
        introduceBtn = transform.FindChild("downBg/formationObj/treasureSp/introduceBtn").gameObject;
        typeTxt = transform.FindChild("downBg/formationObj/treasureSp/introduceBtn/typeTxt").GetComponent<UILabel>();

        awakeDescBtn = transform.FindChild("downBg/formationObj/awake/awakeDescBtn").gameObject;
        aItemBox1 = transform.FindChild("downBg/formationObj/awake/aItemBox1").GetComponent<ItemBox>();
        aItemBox2 = transform.FindChild("downBg/formationObj/awake/aItemBox2").GetComponent<ItemBox>();
        awakeBtn = transform.FindChild("downBg/formationObj/awake/awakeBtn").gameObject;
        awakeUpTxt = transform.FindChild("downBg/formationObj/awake/awakeUpTxt").GetComponent<UILabel>();


        lItemBox1 = transform.FindChild("downBg/formationObj/levelUp/lItemBox1").GetComponent<ItemBox>();
        lItemBox2 = transform.FindChild("downBg/formationObj/levelUp/lItemBox2").GetComponent<ItemBox>();
        upBtn = transform.FindChild("downBg/formationObj/levelUp/upBtn").gameObject;
        upTxt = transform.FindChild("downBg/formationObj/levelUp/upTxt").GetComponent<UILabel>();

        descTxt = transform.FindChild("awakeDataPanel/descTxt").GetComponent<UILabel>();

        closeBtn = transform.FindChild("awakeDataPanel/okBtn").gameObject;
        awakeDataPanel = transform.FindChild("awakeDataPanel").gameObject;

        btn1 = transform.FindChild("downBg/formationObj/awake/aItemBox1/addBtn").gameObject;
        btn2 = transform.FindChild("downBg/formationObj/awake/aItemBox2/addBtn").gameObject;
        btn3 = transform.FindChild("downBg/formationObj/levelUp/lItemBox1/addBtn").gameObject;
        btn4 = transform.FindChild("downBg/formationObj/levelUp/lItemBox2/addBtn").gameObject;

        // All buttons share onMouseClick, which tells them apart by reference; only introduceBtn
        // uses onPress, so its tooltip lasts only while it is held.
        UIEventListener.Get(hasBtn).onClick = onMouseClick;
        UIEventListener.Get(introduceBtn).onPress = onPress;
        UIEventListener.Get(awakeDescBtn).onClick = onMouseClick;
        UIEventListener.Get(awakeBtn).onClick = onMouseClick;
        UIEventListener.Get(upBtn).onClick = onMouseClick;
        UIEventListener.Get(btn1).onClick = onMouseClick;
        UIEventListener.Get(btn2).onClick = onMouseClick;
        UIEventListener.Get(btn3).onClick = onMouseClick;
        UIEventListener.Get(btn4).onClick = onMouseClick;
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
    }


    /// <summary>
    /// While pressed, shows the weapon type description, a yellow header line and the accumulated
    /// bonuses; on release, hides the tooltip.
    /// </summary>
    void onPress(GameObject go, bool state)
    {
        if (state)
        {
            UITooltip.Show(typeInfo.desc + "\n[ffff00]宝具加成[-]\n" + addEffectStr);
        }
        else
        {
            UITooltip.Hide();
        }

    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == this.hasBtn)
        {
            main.indexPanel.showPanelByMenu(IndexPanel.Menu.CallPanel.ToString());
        }
        else if (go == awakeDescBtn)
        {
            awakeDataPanel.SetActive(true);
        }
        else if (go == awakeBtn)
        {
            // Only the pid is sent; the result arrives in onAwakeInfo, registered in OnEnable.
            JsonData data = new JsonData();
            data["pid"] = _selectInfo.pid;
            Socket.Send(CMD.Gem_wake, data);
        }
        else if (go == upBtn)
        {
            // The result arrives in onUpInfo, registered in OnEnable.
            JsonData data = new JsonData();
            data["pid"] = _selectInfo.pid;
            Socket.Send(CMD.Gem_up, data);
        }
        else if (go == btn1)
        {
            // Both awakening cost boxes open the same guide; the two level boxes use separate
            // keys, one for the item and one for coin.
            setting_info info = (setting_info)Cache.SettingInfo["sp_weapon_guide_awake"];
            main.showMergyGuidePanel(info.value);
        }
        else if (go == btn2)
        {
            setting_info info = (setting_info)Cache.SettingInfo["sp_weapon_guide_awake"];
            main.showMergyGuidePanel(info.value);
        }
        else if (go == btn3)
        {
            setting_info info = (setting_info)Cache.SettingInfo["sp_weapon_guide_level_item"];
            main.showMergyGuidePanel(info.value);
        }
        else if (go == btn4)
        {
            setting_info info = (setting_info)Cache.SettingInfo["sp_weapon_guide_level_coin"];
            main.showMergyGuidePanel(info.value);
        }
        else if (closeBtn == go)
        {
            awakeDataPanel.SetActive(false);
        }
    }
    public void OnEnable()
    {
        // Slots are filled before the reply callbacks are added; OnDisable removes the same pair
        // so replies stop reaching a hidden panel.
        show();
        if (Socket)
        {
            Socket.addCallBack(CMD.Gem_up, onUpInfo);
            Socket.addCallBack(CMD.Gem_wake, onAwakeInfo);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Gem_up, onUpInfo);
            Socket.removeCallBack(CMD.Gem_wake, onAwakeInfo);
        }
    }

    void onAwakeInfo(JsonData msg)
    {
        // Ignores msg and re-reads the hero from Data.hero by the slot's pid, then redraws the
        // slot, the details and the tip markers.
        HeroInfo info = Data.hero.getHeroInfo(_heroItem.info.pid);
        _heroItem.show(info);
        showSelectInfo(info, _heroItem);
        CheckHeroGemTip();
    }

    void onUpInfo(JsonData msg)
    {
        // Same refresh as onAwakeInfo, for the level-up reply.
        HeroInfo info = Data.hero.getHeroInfo(_heroItem.info.pid);
        _heroItem.show(info);
        showSelectInfo(info, _heroItem);
        CheckHeroGemTip();
    }

    private void CheckHeroGemTip()
    {
        // Refreshes the global gem tip, then each occupied slot from 1 to fight_max; empty slots
        // are skipped.
        main.checkGemTip();
        for (int i = Data.role.fight_max, k = 1; k <= i; k++)
        {
            GameObject tempObj = gameObject.transform.FindChild("bg/HeroGemItem" + k).gameObject;
            HeroGemItem item = tempObj.GetComponent<HeroGemItem>();
            if (item.info != null)
            {
                item.checkTip();
            }
        }      
    }

    public void show()
    {
        // Nothing is drawn until hero data is initialized.
        if (!Data.hero.Init)
        {
            return;
        }

        // All 15 slots are reset first, and those past fight_max are drawn as locked.
        for (int i = 1; i <= 15; i++)
        {
            GameObject tempObj = gameObject.transform.FindChild("bg/HeroGemItem" + i).gameObject;
            HeroGemItem item = tempObj.GetComponent<HeroGemItem>();
            item.show(i, i > Data.role.fight_max);
        }

        int num = Data.role.fight_max;
        Hashtable list = Data.hero.fightList;

        // With no heroes in the formation, the slots keep their reset state and nothing is
        // selected.
        if (list == null || list.Count == 0) { return; }

        //需要选中的数据
        bool isShowSelect = false;

        for (int i = 1; i <= num; i++)
        {
            GameObject tempObj = gameObject.transform.FindChild("bg/HeroGemItem" + i).gameObject;
            HeroGemItem item = tempObj.GetComponent<HeroGemItem>();

            HeroInfo info = null;
            // fightList is keyed by position, so slot i shows the hero at position i.
            if (list[i] != null)
            {
                info = ((HeroInfo)list[i]);
            }

            item.panel = this;
            item.show(info);

            // Only the first occupied slot in position order is selected; with position 1 empty
            // and position 2 filled, slot 2 is selected.
            if (!isShowSelect && info != null)
            {
                isShowSelect = true;
                item.showSelect();
            }
        }
    }
    public void hideSelect()
    {
        // Clears the selection marker on slots 1 to fight_max.
        for (int i = Data.role.fight_max, k = 1; k <= i; k++)
        {
            GameObject tempObj = gameObject.transform.FindChild("bg/HeroGemItem" + k).gameObject;
            HeroGemItem item = tempObj.GetComponent<HeroGemItem>();
            item.hideSelect();
        }
    }

    /// <summary>
    /// Weapon type row for the selected hero, cached for onPress.
    /// </summary>
    private hero_sp_weapon_type typeInfo;
    public void showSelectInfo(HeroInfo info, HeroGemItem heroItem)
    {
        _selectInfo = info;
        _heroItem = heroItem;

        formationObj.gameObject.SetActive(info.baseInfo.sp_weapon_type != 0 && info.baseInfo.appraise >= 5);
        hasBtn.gameObject.SetActive(info.baseInfo.sp_weapon_type == 0 || info.baseInfo.appraise < 5);

        // Heroes with no special weapon, or with appraise below 5, get the summon button in place
        // of the weapon details.
        if (info.baseInfo.sp_weapon_type == 0 || info.baseInfo.appraise < 5)
            return;

        typeInfo = Cache.HeroSpWeaponTypeList[info.baseInfo.sp_weapon_type];
        cpiTxt.text = info.gem_cpi + "";
        string name = HeroConstants.getHeroName(info.baseInfo.weapon, info.baseInfo.appraise);
        // The awakening count follows the name; gem_wake 2 appends "+2".
        if (info.gem_wake > 0)
        {
            name = name + "+" + info.gem_wake;
        }
        nameTxt.text = name;

        Res.showGemIcon(icon, info.baseInfo.sp_weapon_icon + "");
        levelTxt.text = "Lv." + info.gem_level;
        // The level label is hidden at gem level 0.
        levelTxt.gameObject.SetActive(info.gem_level > 0);

        typeTxt.text = typeInfo.name;


        // Next awakening number, held at the cap: with wakeMax 5, gem_wake 2 gives 3 and gem_wake
        // 5 gives 5, so a fully awakened weapon shows its last level's effects and costs.
        int spLimit = info.gem_wake + 1 > wakeMax ? wakeMax : info.gem_wake + 1;

        // Effects are read by reflection from numbered properties, so the type row needs an
        // effect_N property for every N up to wakeMax.
        PropertyInfo p = typeInfo.GetType().GetProperty("effect_" + spLimit);
        string effect = (string)p.GetValue(typeInfo, null);
        String upStr = string.Empty;
        Dictionary<String, String> dicAddEffect1 = HeroConstants.getFightEffect(effect);
        foreach (var item in dicAddEffect1)
        {
            upStr = upStr + "[00ff00]" + item.Key + "+" + item.Value + " ↑[-]\n";
        }

        // This lists the bonuses that the next awakening grants.
        awakeUpTxt.text = upStr;


        addEffectStr = string.Empty;
        string howToLight = string.Empty;

        Dictionary<String, String> dic1 = new Dictionary<string, string>();

        // Walks every awakening up to the cap: levels already reached add to dic1, and every level
        // is listed in the description panel.
        for (int i = 1; i <= wakeMax; i++)
        {
            p = typeInfo.GetType().GetProperty("effect_" + i);
            effect = (string)p.GetValue(typeInfo, null);
            Dictionary<String, String> dicAddEffect = HeroConstants.getFightEffect(effect);
            if (i <= info.gem_wake)
            {
                foreach (var item in dicAddEffect)
                {
                    //累加属性
                    if (dic1.ContainsKey(item.Key))
                    {
                        String value = dic1[item.Key];
                        // Values are summed as integers; attack 10 from level 1 and 15 from level
                        // 2 give 25.
                        dic1[item.Key] = (Convert.ToInt32(value) + Convert.ToInt32(item.Value)) + "";
                    }
                    else
                    {
                        dic1[item.Key] = item.Value;
                    }
                }
            }

            howToLight = howToLight + "[ffc207][觉醒" + i + "]";
            foreach (var item in dicAddEffect)
            {
                howToLight = howToLight + " [-]   [00ff00]" + item.Key + "+" + item.Value + " [-]";
            }
            howToLight += "\n";
        }
        // descTxt sits in awakeDataPanel, which awakeDescBtn opens.
        descTxt.text = howToLight;

        int effectCount = 0;
        foreach (var item in dic1)
        {
            addEffectStr = addEffectStr + "[00ff00]" + item.Key + "+" + item.Value + " [-]";
            // A line break comes after every third entry.
            effectCount++;
            if (effectCount % 3 == 0)
            {
                addEffectStr += "\n";
            }
        }

        // With no awakenings yet, the tooltip shows a fixed placeholder instead of an empty line.
        if (string.IsNullOrEmpty(addEffectStr))
        {
            addEffectStr = "暂无加成";
        }


        #region 觉醒加成

        // The cost string is parsed into an item list, and its first two entries fill the two
        // boxes, so it must hold at least two items.
        PropertyInfo costProp = typeInfo.GetType().GetProperty("req_" + spLimit);
        String aItem = (string)costProp.GetValue(typeInfo, null);
        List<ItemInfo> itemList1 = ResInfo.str2itemList(aItem);
        aItemBox1.show(itemList1[0]);
        aItemBox2.show(itemList1[1]);

        aItemBox1.countTxt.gameObject.SetActive(true);
        aItemBox2.countTxt.gameObject.SetActive(true);

        aItemBox1.countTxt.text = getCountText(Data.bag.getItemCount(itemList1[0].sysid), itemList1[0].num);
        aItemBox2.countTxt.text = getCountText(Data.bag.getItemCount(itemList1[1].sysid), itemList1[1].num);

        #endregion

        #region 等级加成

        hero_sp_weapon_level wLevel;
        // Row for the next gem level; wLevel stays null at the highest level, which hides the
        // level-up panel and clears upTxt.
        Cache.HeroSpWeaponLevelList.TryGetValue(info.gem_level + 1, out wLevel);

        //当前宝具觉醒等级
        wakeTxt2.text = info.gem_wake < wakeMax ? "觉醒+" + (info.gem_wake + 1) + "之后开启升级" : "宝具升级已达最高";

        if (info.master == 1)
        {
            //获取主角宝具限制
            setting_info limitInfo = (setting_info)Cache.SettingInfo["sp_weapon_role_limit"];

            Dictionary<int, int> dicLimits = new Dictionary<int, int>();

            // The setting is read as key:value pairs separated by ';', mapping quality to the
            // highest awakening allowed; "1:2;2:4" lets a quality 2 hero with master 1 awaken
            // while gem_wake is below 4. The hero's quality must be among the keys.
            String[] limitStr = StringUtil.Split(limitInfo.value, ";");
            for (int i = 0; i < limitStr.Length; i++)
            {
                string[] limitStr2 = StringUtil.Split(limitStr[i], ":");
                int key = Convert.ToInt32(limitStr2[0]);
                int value = Convert.ToInt32(limitStr2[1]);
                dicLimits.Add(key, value);
            }

            int maxLimit = dicLimits[info.quality];

            if (info.gem_wake < wakeMax)
            {
                wakeTxt.text = "主角提升到下个品质后可继续觉醒";
            }
            else
            {
                wakeTxt.text = "宝具觉醒已达最高";
            }
            // Awakening stays open only while below both the global cap and the quality cap.
            // wakeTxt says the next quality unlocks more while gem_wake is below the global cap.
            awake.gameObject.SetActive(info.gem_wake < wakeMax && info.gem_wake < maxLimit);
        }
        else
        {
            wakeTxt.text = "宝具觉醒已达最高";
            awake.gameObject.SetActive(info.gem_wake < wakeMax);
        }




        // Each placeholder is shown whenever its cost panel is hidden.
        awakeSp.gameObject.SetActive(!awake.gameObject.activeSelf);
        // Level-up opens only once gem_wake reaches the next level's awake_level.
        levelUp.gameObject.SetActive(wLevel != null && info.gem_wake >= wLevel.awake_level);
        levelSp.gameObject.SetActive(!levelUp.activeSelf);

        // The current level row is read even when there is no next one, so the table needs a row
        // for every gem_level, including 0.
        hero_sp_weapon_level curWLevel = Cache.HeroSpWeaponLevelList[info.gem_level];

        if (wLevel != null)
        {
            upTxt.text = string.Empty + curWLevel.effect_rate + "% →[00ff00]" + wLevel.effect_rate + "%↑[-]";


            #region 材料 
            //材料
            setting_info addInfo = (setting_info)Cache.SettingInfo["sp_weapon_material_item"];

            String[] addStr = StringUtil.Split(addInfo.value, ",");

            // The material setting is a comma list indexed by weapon_type - 1, so weapon_type 1
            // takes the first entry.
            ItemInfo item = ItemInfo.createItemInfoByBaseId(addStr[info.baseInfo.weapon_type - 1], 1);

            // Amounts depend on appraise: appraise 5 reads num_5 and coin_num_5.
            costProp = wLevel.GetType().GetProperty("num_" + info.baseInfo.appraise);
            item.num = (int)costProp.GetValue(wLevel, null);
            lItemBox1.show(item);

            costProp = wLevel.GetType().GetProperty("coin_num_" + info.baseInfo.appraise);
            int num3 = (int)costProp.GetValue(wLevel, null);
            ItemInfo item1 = ItemInfo.createItemInfoByBaseId("coin", 1);
            item1.num = num3;
            lItemBox2.show(item1, true);

            lItemBox1.countTxt.gameObject.SetActive(true);
            lItemBox2.countTxt.gameObject.SetActive(true);

            lItemBox1.countTxt.text = getCountText(Data.bag.getItemCount(item.sysid), item.num);
            string str = Data.role.coin >= item1.num ? "[00ff00]" : "[ff0000]";
            // The coin box shows only the needed amount, in green when the role's coin covers it.
            lItemBox2.countTxt.text = str + StringUtil.formatCount(item1.num) + "[-]";

            #endregion
        }
        else
        {
            upTxt.text = string.Empty;
        }
        #endregion

    }

    /// <summary>
    /// Formats an owned/needed count, green when enough and red otherwise; have 3 and need 5 give
    /// "[ff0000]3/5[-]" in NGUI color markup.
    /// </summary>
    private string getCountText(long have, long need)
    {
        string color = have >= need ? "[00ff00]" : "[ff0000]";
        return color + have + "/" + need + "[-]";
    }


    /// <summary>
    /// Orders heroes by a score in which position outweighs quality and quality outweighs cpi.
    /// </summary>
    class HeroCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            // x and y are swapped, so the result is score(y) - score(x) and higher scores sort
            // first.
            HeroInfo a = (HeroInfo)y;
            HeroInfo b = (HeroInfo)x;

            // A placed hero scores (50 - pos) million, so lower positions rank higher; pos 1,
            // quality 3 and cpi 5000 give 49,000,000 + 300,000 + 5,000 = 49,305,000.
            int i = a.pos > 0 ? (50 - a.pos) * 10000 * 100 : 0;
            int j = b.pos > 0 ? (50 - b.pos) * 10000 * 100 : 0;

            i += a.quality * 10000 * 10;
            j += b.quality * 10000 * 10;



            i += a.cpi;
            j += b.cpi;


            return i - j;
        }
    }

}
