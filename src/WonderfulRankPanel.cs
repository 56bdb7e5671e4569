/*
 * Fills a ranking-activity panel. show sets the texts and rank, formats the activity period,
 * starts a per-second countdown to the end time and rebuilds the reward box list. The rank-reward
 * socket callback is registered on enable and removed on disable, together with the countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using DG.Tweening;

/// <summary>
/// 精彩活动-排行活动
/// </summary>
public class WonderfulRankPanel : BaseMonoBehaviour
{
    /// <summary>
    /// 标题文本
    /// </summary>
    public UILabel titleTxt;
    /// <summary>
    /// 活动时间
    /// </summary>
    public UILabel timeTxt;
    /// <summary>
    /// CD时间
    /// </summary>
    public UILabel cdTxt;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel descTxt;
    /// <summary>
    /// 本人排名
    /// </summary>
    public UILabel rankTxt;
    /// <summary>
    /// 数据
    /// </summary>
    public ActivityData.RankInfo info;
    /// <summary>
    /// 宝箱列表
    /// </summary>
    public WonderRankScrollView list;

    /// <summary>
    /// CD时间
    /// </summary>
    DateTime cdDt;

    void Awake()
    {

    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActRank_reward, onReward);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActRank_reward, onReward);
            // Cancels the repeating showCD that show starts.
            CancelInvoke();
        }
    }

    void onReward(JsonData msg)
    {

    }

    public void show(ActivityData.RankInfo mInfo)
    {
        info = mInfo;
        titleTxt.text = info.title;
        descTxt.text = info.desc;
        // A rank of 0 means the player is not on the board, so rank 5 shows "5" and rank 0 shows
        // "未上榜".
        string rt = mInfo.rank != 0 ? mInfo.rank + string.Empty : "未上榜";
        rankTxt.text = "我的当前排名：" + rt;

        //计算时间
        DateTime startDt = StringUtil.ConvertIntDateTime(Data.activity.actRank.act.start_time);
        DateTime endDt = StringUtil.ConvertIntDateTime(Data.activity.actRank.act.end_time);
        cdDt = endDt;

        // Called once directly so the label is filled before the first repeat a second later.
        showCD();
        InvokeRepeating("showCD", 1, 1);

        timeTxt.text = "活动时间：" + startDt.ToString("yyyy-MM-dd HH:mm:ss") + " - " + endDt.ToString("yyyy-MM-dd HH:mm:ss");

        //创建奖励列表
        list.removeItems();

        // Reward boxes are keyed by the rank entry's id, so each entry shows its own box list.
        List<ActivityData.ActBoxInfo> boxs = Data.activity.actRank.act.box[mInfo.id];
        for (int i = 0; i < boxs.Count; i++)
        {
            list.addItem(boxs[i], mInfo);
        }
        list.Reposition();
    }

    void showCD()
    {
        DateTime lcDt = StringUtil.ConvertIntDateTime(Data.role.local_time);
        // The current time comes from the role's local_time, not the device clock. Once it reaches
        // the end time, the label switches to the closed message.
        if (lcDt >= cdDt)
        {
            cdTxt.text = "[ffff00]时间已截止[-]";
        }
        else
        {
            cdTxt.text = "倒计时：" + StringUtil.DateDiff(cdDt, lcDt) + string.Empty;
        }
    }
}
