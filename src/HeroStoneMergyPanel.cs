/*
 * A crafting panel for hero awakening stones. show opens it for one item and starts a trail of
 * item ids in showList. showStoneBox draws the trail in up to six StoneItemBox slots and, for the
 * last id, shows the three recipe materials from HeroAwakeMergeList with owned and required
 * counts. Clicking a material with appraise above 2 extends the trail, clicking a trail slot cuts
 * it back, and the merge buttons send the last id to the server; the reply handler then redraws.
 * The get button jumps to the highest reachable dungeon listed for the current item.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class HeroStoneMergyPanel : BaseMonoBehaviour
{
    public ItemBox box;

    public GameObject backBtn;

    public GameObject black;

    public UIButton okBtn, getBtn;

    public GameObject onceBtn;

    public UILabel nameTxt;
    public UILabel countTxt;
    public UILabel limitTxt;
    public UILabel costTxt;

    public StoneItemBox box1;
    public StoneItemBox box2;
    public StoneItemBox box3;
    public StoneItemBox box4;
    public StoneItemBox box5;
    public StoneItemBox box6;

    public ItemBox downBox;
    public ItemBox downBox1;
    public ItemBox downBox2;
    public ItemBox downBox3;
    public UILabel downCountTxt1;
    public UILabel downCountTxt2;
    public UILabel downCountTxt3;

    ItemInfo sInfo;

    private Hashtable txtList;

    private Hashtable boxList;

    /// <summary>
    /// The trail of item ids runs from the item passed to show down to the material being viewed;
    /// the last entry is the current item.
    /// </summary>
    private ArrayList showList;

    //合成配方
    private Hashtable mlist;

    string color;

    public void Awake()
    {
        UIEventListener.Get(black).onClick = OnClick;
        UIEventListener.Get(backBtn).onClick = OnClick;
        UIEventListener.Get(okBtn.gameObject).onClick = OnClick;
        UIEventListener.Get(getBtn.gameObject).onClick = OnClick;
        UIEventListener.Get(onceBtn).onClick = OnClick;

        txtList = new Hashtable();
        // Caches the eight property labels bg/Grid/txt1 to txt8 by number, so show can fill them
        // in order.
        for (int i = 1; i <= 8; i++)
        {
            UILabel label = transform.FindChild("bg/Grid/txt" + i + "").gameObject.GetComponent<UILabel>();
            txtList.Add(i, label);
        }

        UIEventListener.Get(downBox1.gameObject).onClick = OnDownClick;
        UIEventListener.Get(downBox2.gameObject).onClick = OnDownClick;
        UIEventListener.Get(downBox3.gameObject).onClick = OnDownClick;
    }

    /// <summary>
    /// The merge reply handler is registered only while the panel is active, and is removed again
    /// in OnDisable.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.RoleWake_merge, setMerge);
        }
    }


    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.RoleWake_merge, setMerge);
        }
    }

    /// <summary>
    /// On a merge reply, recomputes the root item's count line and redraws the trail, which also
    /// refreshes the material counts.
    /// </summary>
    private void setMerge(JsonData msg)
    {
        long num = Data.bag.getItemCount(box.itemInfo.sysid);
        color = (num >= box.itemInfo.num || Data.bag.getItemMergy(box.itemInfo.sysid, box.itemInfo.num * 3)) ? "00ff00" : "ffffff";
        countTxt.text = "需要数量 [" + color + "]" + num + " / " + box.itemInfo.num + "[-]";
        showStoneList();
    }

    void OnDownClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The digits after the 11th character of the clicked box's name are a 1-based material
        // index, so 2 picks list[1].
        int index = Convert.ToInt32(go.name.Substring(11));
        hero_awake_merge merge = (hero_awake_merge)mlist[downBox.itemInfo.sysid];
        List<ItemInfo> list = ResInfo.str2itemList(merge.material_req);
        // Only materials with appraise above 2 can be opened further; clicks on lower ones do
        // nothing.
        if (list[index - 1].baseInfo.appraise > 2)
        {
            showStoneList(list[index - 1].sysid);
        }
    }

    void OnItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The name's digits after the 12th character give how many trail entries to keep: 2 keeps
        // the first two ids, so the second slot becomes the current item.
        int index = Convert.ToInt32(go.name.Substring(12));
        showList.RemoveRange(index, showList.Count - index);
        showStoneList();
    }

    void OnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go || black == go)
        {
            gameObject.SetActive(false);
        }
        else if (okBtn.gameObject == go)
        {
            // Both merge buttons send the same request for the current item, the last id in the
            // trail.
            JsonData data = new JsonData();

            string id = (string)showList[showList.Count - 1];
            data["id"] = id;
            Socket.Send(CMD.RoleWake_merge, data);
        }
        else if (onceBtn == go)
        {
            JsonData data = new JsonData();

            string id = (string)showList[showList.Count - 1];
            data["id"] = id;
            Socket.Send(CMD.RoleWake_merge, data);
        }
        else if (getBtn.gameObject == go)
        {
            // The reachable limit is one past the cleared id, taken from the mystery data once it
            // is initialised and from the role otherwise.
            int maxid = Data.mystery.Init ? Data.mystery.maxid + 1 : Data.role.rich_maxid + 1;
            string[] s = StringUtil.Split(sInfo.baseInfo.dungeon_id, ",");
            ArrayList ids = new ArrayList();
            for (int i = 0; i < s.Length; i++)
            {
                int id = Convert.ToInt32(s[i]);
                if (id <= maxid)
                {
                    ids.Add(id);
                }
            }
            // Opens the last listed reachable dungeon: dungeon_id "3,5,8" with maxid 6 keeps 3 and
            // 5 and opens 5. If none is reachable, a tip names the first listed one.
            if (ids.Count > 0)
            {
                int id = (int)ids[ids.Count - 1];
                main.showMysteryPanel(id);
                gameObject.SetActive(false);
            }
            else
            {
                Tip.show("您无法进入秘境第" + s[0] + "层，请通关上一层", 20);
            }
        }
    }

    public void show(ItemInfo itemInfo)
    {
        // The get button is enabled only when the item lists a dungeon; showStoneBox sets it again
        // for the current trail item.
        getBtn.isEnabled = !string.IsNullOrEmpty(itemInfo.baseInfo.dungeon_id);

        showList = new ArrayList();
        gameObject.SetActive(true);

        box.show(itemInfo, false);
        nameTxt.text = ItemConstants.getColorNameByQuality(itemInfo);
        long num = Data.bag.getItemCount(itemInfo.sysid);
        // Green when the bag holds enough or getItemMergy says the count can be crafted.
        color = (num >= itemInfo.num || Data.bag.getItemMergy(itemInfo.sysid, itemInfo.num * 3)) ? "00ff00" : "ffffff";

        countTxt.text = "需要数量 [" + color + "]" + num + " / " + itemInfo.num + "[-]";
        if (itemInfo.baseInfo.use_level > Data.role.level)
        {
            limitTxt.gameObject.SetActive(true);
            limitTxt.text = "要求勇者等级 " + itemInfo.baseInfo.use_level;
        }
        else
        {
            limitTxt.gameObject.SetActive(false);
        }

        showStoneList(itemInfo.sysid);

        Hashtable table = ItemInfo.getProps(ItemInfo.parseProp(itemInfo.baseInfo.equip_effect_base));
        // All eight labels are blanked first so lines from a previous item do not remain.
        // Properties then fill labels from txt1 upward in the table's enumeration order.
        for (int i = 1; i <= 8; i++)
        {
            UILabel label = (UILabel)txtList[i];
            label.text = string.Empty;
        }

        int j = 1;
        foreach (DictionaryEntry de in table)
        {
            UILabel label = (UILabel)txtList[j];
            label.gameObject.SetActive(true);
            label.text = Manager.Language.GetString("Equip.prop." + de.Key, string.Empty) + " [00ff00]+" + de.Value + "[-]";
            j++;
        }
    }

    private void showStoneList(string itemStr = null)
    {
        if (!string.IsNullOrEmpty(itemStr))
        {
            showList.Add(itemStr);
        }

        showStoneBox();
    }

    private void showStoneBox()
    {
        // The first call builds the table of slots 1–6, hooks each slot to OnItemClick and caches
        // the recipe table; later calls reuse them.
        if (boxList == null)
        {
            boxList = new Hashtable();
            boxList.Add(1, box1);
            boxList.Add(2, box2);
            boxList.Add(3, box3);
            boxList.Add(4, box4);
            boxList.Add(5, box5);
            boxList.Add(6, box6);

            for (int i = 1; i <= boxList.Count; i++)
            {
                StoneItemBox b = (StoneItemBox)boxList[i];
                UIEventListener.Get(b.gameObject).onClick = OnItemClick;
            }
            mlist = Cache.HeroAwakeMergeList;
        }

        for (int i = 1; i <= 6; i++)
        {
            StoneItemBox b = (StoneItemBox)boxList[i];
            // Slots beyond the trail length are hidden. Earlier slots show their id, with the
            // second argument true for every slot except the last.
            if (i <= showList.Count)
            {
                string id = (string)showList[i - 1];
                ItemInfo info = ItemInfo.createItemInfoByBaseId(id, 1);
                b.show(info, i != showList.Count);
                // The last slot is the current item: it is toggled on and drives downBox, sInfo
                // and the get button, and its recipe fills the material boxes.
                if (i == showList.Count)
                {
                    b.toggle.value = true;
                    downBox.show(info, false);
                    sInfo = info;
                    getBtn.isEnabled = !string.IsNullOrEmpty(info.baseInfo.dungeon_id);
                    hero_awake_merge merge = (hero_awake_merge)mlist[id];
                    if (merge != null)
                    {
                        List<ItemInfo> list = ResInfo.str2itemList(merge.material_req);
                        downBox1.gameObject.SetActive(true);
                        downBox2.gameObject.SetActive(true);
                        downBox3.gameObject.SetActive(true);
                        downCountTxt1.gameObject.SetActive(true);
                        downCountTxt2.gameObject.SetActive(true);
                        downCountTxt3.gameObject.SetActive(true);
                        downBox1.show(list[0], false);
                        downBox2.show(list[1], false);
                        downBox3.show(list[2], false);
                        int num = 0;
                        num += showNeedText(downCountTxt1, list[0]);
                        num += showNeedText(downCountTxt2, list[1]);
                        num += showNeedText(downCountTxt3, list[2]);
                        // num counts the materials held in full, so the merge button is enabled
                        // only when all three are covered.
                        if (num >= 3)
                        {
                            okBtn.isEnabled = true;                            
                        }
                        else
                        {
                            okBtn.isEnabled = false;
                        }
                        onceBtn.SetActive(false);
                        costTxt.text = "合成花费：" + StringUtil.formatCount(ResInfo.str2item(merge.gold_req).num) + "金币";
                    }
                    else
                    {
                        downBox1.gameObject.SetActive(false);
                        downBox2.gameObject.SetActive(false);
                        downBox3.gameObject.SetActive(false);
                        downCountTxt1.gameObject.SetActive(false);
                        downCountTxt2.gameObject.SetActive(false);
                        downCountTxt3.gameObject.SetActive(false);
                        okBtn.isEnabled = false;

                        costTxt.text = "不可合成";
                    }
                }
            }
            else
            {
                b.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// The required amount is three times info.num. With info.num 3 the label needs 9: holding 10
    /// shows green and returns 1, while holding 8 shows white and returns 0.
    /// </summary>
    int showNeedText(UILabel label, ItemInfo info)
    {
        long num = Data.bag.getItemCount(info.sysid);
        long costnum = info.num * 3;
        label.text = "[" + (num >= costnum ? "00ff00" : "ffffff") + "]" + num + " / " + costnum + "[-]";
        return num >= costnum ? 1 : 0;
    }
}
