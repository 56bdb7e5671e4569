/*
 * Shows a limited-time hero event with up to three tabs, each naming a hero, its reward items and
 * a claim button. Enabling the panel registers socket callbacks and requests the event data. The
 * reply is stored through Data.activity and drawn by show, which picks a tab, fills it through
 * showInfo and starts a one-second countdown in reduceTime. _info holds the tab on screen, and
 * both the claim request and the hero card button read it. Disabling the panel removes the
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 黄金英雄
/// </summary>
public class ActGoldheroPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;

    public GameObject goToBtn;

    public GameObject getBtn;

    public GameObject getTxt;

    public GameObject Container;

    public UILabel nameTxt;

    public UILabel descTxt;

    public UILabel targetTxt;

    public UILabel timeTxt;

    public UIGrid tabBtnGrid;

    private List<UIToggle> tabBtnList;

    public UIToggle tabBtn1;

    public UIToggle tabBtn2;

    public UIToggle tabBtn3;

    public UISprite levelSign;

    public UISprite majorSign;

    public BaseAvatar avatar;

    public UILabel heronameTxt;

    private List<UILabel> heronameGList;

    public UILabel heronameTxtG1;

    public UILabel heronameTxtG2;

    public UILabel heronameTxtG3;

    private List<UILabel> heronameHList;

    public UILabel heronameTxtH1;

    public UILabel heronameTxtH2;

    public UILabel heronameTxtH3;

    private List<UILabel> itemnameList;

    public UILabel itemnameTxt1;

    public UILabel itemnameTxt2;

    public UILabel itemnameTxt3;

    public UILabel itemnameTxt4;

    public UILabel itemnameTxt5;

    public UILabel itemnameTxt6;

    private List<ItemBox> itemList;

    public ItemBox itemBox1;

    public ItemBox itemBox2;

    public ItemBox itemBox3;

    public ItemBox itemBox4;

    public ItemBox itemBox5;

    public ItemBox itemBox6;

    public UITexture heroTexture;

    /// <summary>
    /// Entry of the tab on screen. showInfo sets it, the claim and card clicks read it, and
    /// onReward sets its state.
    /// </summary>
    private ActivityData.ActGoldHeroInfo _info;

    public void Awake()
    {
        // The lists pair the inspector fields by position. Index i of tabBtnList, heronameGList
        // and heronameHList belongs to event entry i, and index k of itemList and itemnameList
        // belongs to reward k.
        tabBtnList = new List<UIToggle>
        {
            tabBtn1,
            tabBtn2,
            tabBtn3
        };
        heronameGList = new List<UILabel>
        {
            heronameTxtG1,
            heronameTxtG2,
            heronameTxtG3
        };
        heronameHList = new List<UILabel>
        {
            heronameTxtH1,
            heronameTxtH2,
            heronameTxtH3
        };
        itemnameList = new List<UILabel>
        {
            itemnameTxt1,
            itemnameTxt2,
            itemnameTxt3,
            itemnameTxt4,
            itemnameTxt5,
            itemnameTxt6
        };
        itemList = new List<ItemBox>
        {
            itemBox1,
            itemBox2,
            itemBox3,
            itemBox4,
            itemBox5,
            itemBox6
        };
        // Tabs and reward slots stay hidden until show and showInfo turn on only those that have
        // data.
        for (int i = 0; i < tabBtnList.Count; i++)
        {
            tabBtnList[i].gameObject.SetActive(false);
        }
        for (int j = 0; j < itemnameList.Count; j++)
        {
            itemnameList[j].gameObject.SetActive(false);
        }
        for (int k = 0; k < itemList.Count; k++)
        {
            itemList[k].gameObject.SetActive(false);
        }
        // Every clickable object shares onClick, which tells them apart by comparing the sender.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(getBtn).onClick = onClick;
        UIEventListener.Get(goToBtn).onClick = onClick;
        UIEventListener.Get(tabBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(tabBtn2.gameObject).onClick = onClick;
        UIEventListener.Get(tabBtn3.gameObject).onClick = onClick;
        UIEventListener.Get(Container).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            main.hideActGoldheroPanel();
            main.showIndexPanel();
        }
        else if (go == getBtn)
        {
            // The claim request names the entry by its index, and onReward handles the reply.
            LitJson.JsonData jsonData = new LitJson.JsonData();
            jsonData["index"] = _info.index;
            Socket.Send(CMD.ActGoldenHero_reward, jsonData);
        }
        else if (go == goToBtn)
        {
            main.hideActGoldheroPanel();
            main.showCallPanel();
        }
        else if (go == tabBtn1.gameObject)
        {
            showInfo(0);
        }
        else if (go == tabBtn2.gameObject)
        {
            showInfo(1);
        }
        else if (go == tabBtn3.gameObject)
        {
            showInfo(2);
        }
        else if (go == Container)
        {
            // Looks up the hero of the tab on screen and opens its card view.
            hero_info heroInfo = HeroConstants.getHeroInfo(_info.heroid);
            main.showCardPanel(heroInfo);
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
            // Callbacks are added before the request is sent so the reply reaches onInfo.
            Socket.addCallBack(CMD.ActGoldenHero_getinfo, onInfo);
            Socket.addCallBack(CMD.ActGoldenHero_reward, onReward);
            Socket.Send(CMD.ActGoldenHero_getinfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActGoldenHero_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActGoldenHero_reward, onReward);
        }
    }

    private void onInfo(LitJson.JsonData msg)
    {
        // Stores the event data first, since show reads the entry list from
        // Data.activity.actGoldHero.
        Data.activity.initActGoldHero(msg["data"]);
        show();
    }

    private void onReward(LitJson.JsonData msg)
    {
        // Marks the entry as claimed (state 2) and swaps the button for the claimed label without
        // redrawing the tab.
        _info.state = 2;
        getBtn.SetActive(false);
        getTxt.SetActive(true);
    }

    public void show(int index = 0)
    {
        // Turns on one tab per event entry and writes the entry name into both of its labels.
        for (int i = 0; i < Data.activity.actGoldHero.actGoldHeroInfoList.Count; i++)
        {
            tabBtnList[i].gameObject.SetActive(true);
            heronameGList[i].text = Data.activity.actGoldHero.actGoldHeroInfoList[i].name;
            heronameHList[i].text = Data.activity.actGoldHero.actGoldHeroInfoList[i].name;
        }
        tabBtnList[index].value = true;
        tabBtnGrid.Reposition();
        showInfo(index);
        // Cancelling first keeps repeated show calls from stacking timers. The direct call fills
        // the label at once instead of after the first second.
        CancelInvoke("reduceTime");
        reduceTime();
        InvokeRepeating("reduceTime", 1f, 1f);
    }

    public void showInfo(int index)
    {
        _info = Data.activity.actGoldHero.actGoldHeroInfoList[index];
        hero_info heroInfo = HeroConstants.getHeroInfo(_info.heroid);
        avatar.show(heroInfo.model);
        heronameTxt.text = HeroConstants.getHeroName(heroInfo);
        majorSign.spriteName = "equipkindbutton" + heroInfo.weapon_type;
        levelSign.spriteName = HeroConstants.getClassStr(heroInfo);
        descTxt.text = _info.desc;
        nameTxt.text = _info.title;
        // Every slot is hidden first so a tab with fewer rewards keeps no items from the tab shown
        // before. For example, switching from five rewards to two leaves slots three to five
        // hidden.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
        for (int j = 0; j < itemnameList.Count; j++)
        {
            itemnameList[j].gameObject.SetActive(false);
        }
        List<ItemInfo> list = ResInfo.str2itemList(_info.res);
        for (int k = 0; k < list.Count; k++)
        {
            itemList[k].show(list[k], showNum: true);
            itemnameList[k].text = ItemConstants.getColorNameByQuality(list[k]);
            itemList[k].gameObject.SetActive(true);
            itemnameList[k].gameObject.SetActive(true);
        }
        // State 0 appends a red not-reached note, and any other state a green reached note.
        targetTxt.text = "在[FFFF00]契约之门[-]中通过契约或兑换获得" + HeroConstants.getHeroName(heroInfo) + ((_info.state == 0) ? "[FF0000](未达成)" : "[00FF00](已达成)");
        // State 0 shows a disabled claim button, state 1 an enabled one, and state 2 hides it
        // behind the claimed label.
        getBtn.GetComponent<UIButton>().isEnabled = (_info.state != 0);
        getBtn.SetActive(_info.state != 2);
        getTxt.SetActive(_info.state == 2);
        // Uses the hero's own background when a texture named herotype plus the hero uid exists
        // under UIbg, and herotype0 otherwise.
        Texture texture = Resources.Load<Texture>("UIbg/" + string.Format("{0}{1}", "herotype", heroInfo.uid));
        if (texture != null)
        {
            Res.showUIbgTexture(heroTexture, "herotype" + heroInfo.uid);
        }
        else
        {
            Res.showUIbgTexture(heroTexture, "herotype0");
        }
    }

    private void reduceTime()
    {
        // Seconds left until end_time by the role's local clock. For example, 90000 is over 86400
        // (one day) and shows in yellow, while 3600 shows in red.
        int num = Data.activity.actGoldHero.end_time - Data.role.local_time;
        if (num > 86400)
        {
            timeTxt.text = "截止倒计时: " + "[FFFF00]" + StringUtil.timeFormat(num, true, true);
        }
        else if (num > 0 && num <= 86400)
        {
            timeTxt.text = "截止倒计时: " + "[FF0000]" + StringUtil.timeFormat(num, true, true);
        }
        else if (num <= 0)
        {
            // Once time runs out, the label reads ended, the event's button on the index panel is
            // hidden, its grid is repositioned and the timer stops.
            timeTxt.text = "活动已结束";
            main.indexPanel.giftBtn14.SetActive(value: false);
            main.indexPanel.giftGrid.Reposition();
            CancelInvoke("reduceTime");
        }
    }
}
