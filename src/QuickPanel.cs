/*
 * Lets the player merge five unlocked hero cards of one tier by sending a request to the server,
 * through eight tier buttons. Awake reads the hero_compose_day setting into openList, which maps
 * each button index to the server day it opens on. checkBtns shows each button only once that day
 * is reached, and counts unlocked hero cards per tier for the labels. sendMerge hides all buttons
 * while a merge request is pending, and InfoBack shows them again when the server answers.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class QuickPanel : BaseMonoBehaviour {
    public GameObject closeBtn;

    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;
    public GameObject btn5;
    public GameObject btn6;
    public GameObject btn7;
    public GameObject btn8;

    public UILabel countTxt1;
    public UILabel countTxt2;
    public UILabel countTxt3;
    public UILabel countTxt4;
    public UILabel countTxt5;
    public UILabel countTxt6;
    public UILabel countTxt7;
    public UILabel countTxt8;

    private setting_info hero_compose_day;

    private Hashtable openList;

    public void Awake() {
        UIEventListener.Get(closeBtn).onClick = onClick;

        UIEventListener.Get(btn1).onClick = onClick;
        UIEventListener.Get(btn2).onClick = onClick;
        UIEventListener.Get(btn3).onClick = onClick;
        UIEventListener.Get(btn4).onClick = onClick;
        UIEventListener.Get(btn5).onClick = onClick;
        UIEventListener.Get(btn6).onClick = onClick;
        UIEventListener.Get(btn7).onClick = onClick;
        UIEventListener.Get(btn8).onClick = onClick;

        if (hero_compose_day == null) {
            hero_compose_day = (setting_info) Cache.SettingInfo["hero_compose_day"];
            // The setting is a list of index:day pairs separated by ';'; for example, 1:0;2:3
            // opens button 1 at once and button 2 from server day 3. A duplicate index makes
            // Hashtable.Add throw.
            string[] indexStr = StringUtil.Split(hero_compose_day.value, ";");
            openList = new Hashtable();
            for (var i = 0; i < indexStr.Length; i++) {
                string[] list = StringUtil.Split(indexStr[i], ":");

                int index = Convert.ToInt32(list[0]);
                int day = Convert.ToInt32(list[1]);
                openList.Add(index, day);
            }
        }
    }

    private void OnEnable() {
        if (Socket != null) {
            Socket.addCallBack(CMD.RoleMerge_hero, InfoBack);
            // Guide steps are bound only while the panel is active and the socket exists, and
            // OnDisable unbinds them.
            main.gameGuide.bind(btn1.gameObject, new ArrayList() {18004}, new Vector2());
            main.gameGuide.bind(closeBtn.gameObject, new ArrayList() {18005}, new Vector2());
        }
    }

    /// <summary>
    /// Any reply to the merge request brings the buttons back and recounts the cards.
    /// </summary>
    private void InfoBack(JsonData msg) {
        checkBtns(true);
    }

    private void OnDisable() {
        if (Socket != null) {
            Socket.removeCallBack(CMD.RoleMerge_hero, InfoBack);
            main.gameGuide.unbind(btn1.gameObject);
            main.gameGuide.unbind(closeBtn.gameObject);
        }
    }

    /// <summary>
    /// With enable false all eight buttons are hidden and the labels keep their old text.
    /// </summary>
    private void checkBtns(bool enable) {
        buttonEnable(btn1, enable);
        buttonEnable(btn2, enable);
        buttonEnable(btn3, enable);
        buttonEnable(btn4, enable);
        buttonEnable(btn5, enable);
        buttonEnable(btn6, enable);
        buttonEnable(btn7, enable);
        buttonEnable(btn8, enable);
        if (enable) {
            ArrayList heroList = Data.bag.getItemByType(ItemInfo.TypeHero);
            int count1 = 0;
            int count2 = 0;
            int count3 = 0;
            int count4 = 0;
            int count5 = 0;
            int count6 = 0;
            int count7 = 0;
            int count8 = 0;
            for (int i = 0; i < heroList.Count; i++) {
                ItemInfo item = (ItemInfo) heroList[i];
                // Locked cards are neither counted here nor picked in getItemNameids.
                if (item.is_lock == 0) {
                    if (item.baseInfo.hero_compose_index == 1) {
                        count1++;
                    } else if (item.baseInfo.hero_compose_index == 2) {
                        count2++;
                    } else if (item.baseInfo.hero_compose_index == 3) {
                        count3++;
                    } else if (item.baseInfo.hero_compose_index == 4) {
                        count4++;
                    } else if (item.baseInfo.hero_compose_index == 5) {
                        count5++;
                    } else if (item.baseInfo.hero_compose_index == 6) {
                        count6++;
                    } else if (item.baseInfo.hero_compose_index == 7) {
                        count7++;
                    } else if (item.baseInfo.hero_compose_index == 8) {
                        count8++;
                    }
                }
            }
            checkLabeltxt("需C级卡", countTxt1, count1);
            checkLabeltxt("需B级卡", countTxt2, count2);
            checkLabeltxt("需A级卡", countTxt3, count3);
            checkLabeltxt("需S级卡", countTxt4, count4);
            checkLabeltxt("需S+卡", countTxt5, count5);
            checkLabeltxt("需SS卡", countTxt6, count6);
            checkLabeltxt("需SS+卡", countTxt7, count7);
            checkLabeltxt("需SSS卡", countTxt8, count8);
        }
    }

    public void buttonEnable(GameObject btn, bool enable) {
        UIButton button = btn.gameObject.GetComponent<UIButton>();
        // The tier index comes from the button name after its first three characters, so btn3
        // gives 3; openList must hold an entry for that index, because unboxing a missing entry
        // throws.
        int index = Convert.ToInt32(btn.name.Substring(3));
        int day = (int) openList[index];
        // A button shows only when enable is true and the server day has reached its open day;
        // open day 3 with server_day 2 stays hidden.
        button.gameObject.SetActive((Data.role.server_day >= day) && enable);
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn) {
            gameObject.SetActive(false);
        } else if (go == btn1) {
            sendMerge(1);
        } else if (go == btn2) {
            sendMerge(2);
        } else if (go == btn3) {
            sendMerge(3);
        } else if (go == btn4) {
            sendMerge(4);
        } else if (go == btn5) {
            sendMerge(5);
        } else if (go == btn6) {
            sendMerge(6);
        } else if (go == btn7) {
            sendMerge(7);
        } else if (go == btn8) {
            sendMerge(8);
        }
    }

    private void sendMerge(int code) {
        JsonData data = new JsonData();
        string idsStr = getItemNameids(code);
        if (!string.IsNullOrEmpty(idsStr)) {
            data["data"] = idsStr;
            Socket.Send(CMD.RoleMerge_hero, data);
            // Buttons stay hidden until InfoBack brings them back.
            checkBtns(false);
        } else {
            Tip.show("此种勇者卡数量不足");
        }
    }

    /// <summary>
    /// Collects the ids of unlocked cards whose compose index matches, stopping at count. Fewer
    /// than five gives an empty string, which sendMerge treats as not enough cards. Five ids 11 to
    /// 15 come back as 11,12,13,14,15.
    /// </summary>
    private string getItemNameids(int quality, int count = 5) {
        ArrayList heroList = Data.bag.getItemByType(ItemInfo.TypeHero);
        ArrayList itemList = new ArrayList();
        for (int i = 0; i < heroList.Count; i++) {
            ItemInfo item = (ItemInfo) heroList[i];
            if (item.baseInfo.hero_compose_index == quality && item.is_lock == 0) {
                itemList.Add(item.id);
            }
            if (itemList.Count == count) {
                break;
            }
        }
        if (itemList.Count < 5) {
            return "";
        }
        string ids = "";
        for (int i = 0; i < itemList.Count; i++) {
            string idstr = itemList[i] + "";
            if (!string.IsNullOrEmpty(idstr)) {
                if (!string.IsNullOrEmpty(ids)) {
                    ids += ",";
                }
                ids += idstr;
            }
        }
        return ids;
    }

    public void show() {
        gameObject.SetActive(true);
        checkBtns(true);
    }

    /// <summary>
    /// Appends the count in NGUI color markup, green at five or more and red below; a count of 3
    /// appends [ff0000]3/5[-].
    /// </summary>
    private void checkLabeltxt(string addStr, UILabel label, int count) {
        string colorStr = "00ff00";
        if (count < 5) {
            colorStr = "ff0000";
        }
        label.text = addStr + "[" + colorStr + "]" + count + "/" + 5 + "[-]";
    }
}
