/*
 * One day cell of the sign-in calendar. show fills the reward icon, count and quality frame from
 * base_res, and sets the signed tick, the make-up marker and the today marker from Data.signIn.
 * showChange refreshes only the tick and the make-up marker after a sign. Holding the box shows a
 * reward tooltip, and tapping a cell that shows the make-up marker asks to pay for a make-up
 * sign-in.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class SignInItem : BaseMonoBehaviour
{
    public UISprite box;
    public UISprite icon;
    public UISprite day;
    public GameObject today;
    public UILabel countTxt;
    public GameObject gou;
    public GameObject bu;
    public UISprite heroBg;

    public gift_sign_in signInfo;

    public void Awake()
    {
        UIEventListener.Get(box.gameObject).onClick = onClick;
        UIEventListener.Get(box.gameObject).onPress = onPress;
    }

    private void onPress(GameObject go, bool state)
    {
        if (state)
        {
            // The tooltip shows the reward's quality-coloured name above its description.
            ItemInfo info = ResInfo.str2item(signInfo.base_res);
            string str = ItemConstants.getColorNameByQuality(info) + "\n" + info.baseInfo.desc;
            UITooltip.Show(str);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The visible make-up marker decides whether a tap does anything, so only past unsigned
        // days react.
        if (bu.activeSelf)
        {
            //补签
            gift_sign_add gsa = (gift_sign_add)Cache.SignAddList[Data.signIn.add + 1];
            ResInfo ri = ResInfo.str2info(gsa.req);
            DiamondsDialog.show("提示", "您确定要花费" + ri.num + "彩钻(优先消耗钻石)补打卡吗?",
                Data.checkDiamondsTip(DiamondsTip.SignIn), DialogBack);

        }
    }

    private void DialogBack(bool yes, bool check)
    {
        if (yes)
        {
            JsonData sign = new JsonData();
            // A make-up sends the day number of this cell, while the normal check-in in
            // SignInPanel.sendSign sends "0" for the current day.
            sign["point"] = signInfo.count;
            Socket.Send(CMD.Sign_start, sign);
            // The dialog's second flag is saved through Data.addDiamondsTip under
            // DiamondsTip.SignIn, and only after a yes.
            if (check)
            {
                Data.addDiamondsTip(DiamondsTip.SignIn);
            }

        }
    }

    public void show(gift_sign_in info, int count)
    {
        signInfo = info;
        ItemInfo item = ResInfo.str2item(info.base_res);
        box.spriteName = ItemConstants.getBoxNameByQuality(item.baseInfo.appraise);
        Res.showItemIcon(icon, item, true);
        countTxt.text = "x" + item.num;

        gou.SetActive(Data.signIn.getSignState(count));
        // Only past days get the make-up marker.
        bu.SetActive(count < Data.signIn.count && !Data.signIn.getSignState(count));
        // Data.signIn.count is the current day, so only one cell shows the today marker.
        today.SetActive(count == Data.signIn.count);
        heroBg.spriteName = "iconColor" + item.baseInfo.appraise;
    }

    public void showChange(int count)
    {
        gou.SetActive(Data.signIn.getSignState(count));
        // showChange leaves the today marker alone, and for the current or later days it also
        // leaves the make-up marker as it was.
        if (count < Data.signIn.count)
        {
            bu.SetActive(!Data.signIn.getSignState(count));
        }
    }
}
