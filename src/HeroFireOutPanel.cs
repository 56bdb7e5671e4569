/*
 * Confirms dismissing a hero and previews what the dismissal returns. show registers the
 * RoleHero_getSellRes callback, fills the title and hero box, writes placeholder text and requests
 * the preview. resCallback activates the panel and builds the item list. OK sends RoleHero_sell
 * for the same hero. _info is shared from show to onClick. _heroCardCount is set by the preview
 * reply and read on OK to adjust the bag count label. OnDisable removes the callback, so each show
 * registers it anew.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class HeroFireOutPanel : BaseMonoBehaviour
{
    public GameObject backBtn;
    public GameObject okBtn;
    public GameObject arrow;
    public UIScrollView scrollView;

    public UILabel title;
    public UILabel getTxt;
    public HeroBox hero;
    public void Awake()
    {
        UIEventListener.Get(this.backBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
        UIEventListener.Get(this.okBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        // The callback is only removed when Socket is present.
        if (Socket)
        {
            Socket.removeCallBack(CMD.RoleHero_getSellRes, new GameSocket.SocketCallback(this.resCallback));
        }
    }

    /// <summary>
    /// The data.res string from the reply is parsed into items and written as sections separated by
    /// blank lines. The first line holds hero cards followed by coin, then come kind 1 items, then
    /// the remaining kind 0 items, then kind 2 items.
    /// </summary>
    private void resCallback(JsonData msg)
    {
        this.gameObject.SetActive(true);
        string res = msg["data"]["res"].ToString();

        List<ItemInfo> allItemList = ResInfo.str2itemList(res);
        string str = string.Empty;
        // The count is reset for each reply and overwritten for each hero entry, so with several
        // hero entries the last entry's num remains.
        _heroCardCount = 0;
        int i;
        for (i = 0; i < allItemList.Count; i++)
        {
            if (allItemList[i].baseInfo.type == ItemInfo.TypeHero)
            {
                str = str + ItemConstants.getColorNameByQuality(allItemList[i]) + " X " + allItemList[i].num;
                _heroCardCount = allItemList[i].num;
            }
        }
        for (int j = 0; j < allItemList.Count; j++)
        {
            if (allItemList[j].sysid == "coin")
            {
                // The coin amount goes through StringUtil.formatCount, unlike the other counts,
                // which are printed raw.
                str += string.Format("{0}{1}{2}{3}", new object[]{"      ", ItemConstants.getColorNameByQuality(allItemList[j]), "X", StringUtil.formatCount(allItemList[j].num)});
            }
        }
        str += "\n\n";
        int count = 0;
        for (i = 0; i < allItemList.Count; i++)
        {
            if (allItemList[i].baseInfo.kind == 1)
            {
                // Within a section, every entry after the first is preceded by two spaces.
                if (count == 0)
                {
                    str = str + ItemConstants.getColorNameByQuality(allItemList[i]) + " X " + allItemList[i].num;
                }
                else
                {
                    str = str + "  " + ItemConstants.getColorNameByQuality(allItemList[i]) + " X " + allItemList[i].num;
                }
                count++;
            }
        }
        str += "\n";
        str += "\n";
        count = 0;
        for (i = 0; i < allItemList.Count; i++)
        {
            // Hero cards and coin are excluded here because the first line already lists them.
            if ((allItemList[i].baseInfo.type != ItemInfo.TypeHero) && allItemList[i].sysid != "coin" && allItemList[i].baseInfo.kind == 0)
            {
                if (count == 0)
                {
                    str = str + ItemConstants.getColorNameByQuality(allItemList[i]) + " X " + allItemList[i].num;
                }
                else
                {
                    str = str + "  " + ItemConstants.getColorNameByQuality(allItemList[i]) + " X " + allItemList[i].num;
                }
                count++;
            }
        }
        str += "\n";
        str += "\n";
        count = 0;
        for (i = 0; i < allItemList.Count; i++)
        {
            if (allItemList[i].baseInfo.kind == 2)
            {
                if (count == 0)
                {
                    str = str + ItemConstants.getColorNameByQuality(allItemList[i]) + " X " + allItemList[i].num;
                }
                else
                {
                    str = str + "  " + ItemConstants.getColorNameByQuality(allItemList[i]) + " X " + allItemList[i].num;
                }
                count++;
            }
        }
        this.getTxt.text = str;
        // The collider is added after the text is set, so it fits the label's new size.
        NGUITools.AddWidgetCollider(this.getTxt.gameObject);
        // The arrow appears once the label is 182 or more units tall. ResetPosition then scrolls
        // the view back to its start.
        if (this.getTxt.GetComponent<UIWidget>().height >= 182)
        {
            this.arrow.SetActive(true);
        }
        else
        {
            this.arrow.SetActive(false);
        }
        this.scrollView.ResetPosition();
    }
    /// <summary>
    /// OK sends the pid and master of the hero passed to show, then hides the panel. It sets the
    /// formation panel's bag label to the hero items in the bag plus _heroCardCount, so 10 in the
    /// bag and a preview of 2 show 12. Any other sender only hides the panel.
    /// </summary>
    private void onClick(GameObject go)
    {
       
        if (okBtn == go)
        {
            JsonData jd = new JsonData();
            jd["pid"] = _info.pid;
            jd["master"] = _info.master;
            Socket.Send(CMD.RoleHero_sell,jd);
            this.gameObject.SetActive(false);
            main.herosPanel.panel1.GetComponent<NewFormationPanel>().bagNumTxt.text = (Data.bag.getItemByType(ItemInfo.TypeHero).Count + _heroCardCount).ToString();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void show(HeroInfo info)
    {
        // The callback is registered before the request is sent. The panel is not activated here;
        // resCallback activates it when the reply arrives.
        Socket.addCallBack(CMD.RoleHero_getSellRes, new GameSocket.SocketCallback(resCallback));
        _info = info;
        title.text = "是否确定要解雇" + HeroConstants.getHeroName(info);
        getTxt.text = "正在拿算盘计算呢...";
        hero.show(info.baseInfo.model, info.baseInfo.appraise, true);
        JsonData jd = new JsonData();
        jd["pid"] = _info.pid;
        Socket.Send(CMD.RoleHero_getSellRes, jd);

    }
    private HeroInfo _info;
    private long _heroCardCount;
}
