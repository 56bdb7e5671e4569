/*
 * Drives the land war screen opened from the main menu and its popups for cards, replies, double
 * mining, rival choice and the war's end. EnterLand waits until the land's name shows and prints
 * EngineHost.Look() if it never does. Named data sets choose the case: a revealed card, a land
 * closed early or a finished war. Tests also write LandWarData fields such as fire_cd, card_expire
 * and reportList directly, to push a timer or list past a boundary without waiting in real time.
 * ShowsCountdown matches a template where {t} is the remaining time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The land war: the battlefield of one land and its popups, from the main screen's menu.
/// </summary>
public class LandWarTests
{
    /// <summary>
    /// Live land war data in DataManager; the tests read it and also edit it so the panels react on
    /// their next update.
    /// </summary>
    private static LandWarData LandWar
    {
        get { return UnitySingleton<DataManager>.Instance.landWar; }
    }

    private static GameRun EnterLand(params string[] data)
    {
        GameRun run = new GameRun(data);
        run.Enter();
        run.Click("LandWarPanel");
        // Look() is added to the failure message so a missing land shows what was on screen.
        Assert.True(run.UntilShows("落日矿山"), "no land\n" + EngineHost.Look());
        return run;
    }

    [Fact]
    public void BattlefieldShowsTheLandAndAFightAndClearsTheCooldown()
    {
        using (GameRun run = EnterLand())
        {
            // The default land shows 35% mined, our order ranked 2nd, 30 minutes left, mine 8
            // owned and no mine 6.
            Assert.True(run.Shows("LandWarPanel/leftMineralTxt: 采矿 35%"));
            Assert.True(run.Shows("LandWarPanel/rightRankTxt: [00ff00]我方骑士团(第2)[-]"));
            Assert.True(run.ShowsCountdown("LandWarPanel/endTimeTxt: 结束时间：{t}", "00:30:00"));
            Assert.True(run.Shows("mineralList8/ownerTxt: ☆LX☆勇者"));
            Assert.False(run.Shows("mineralList6/"));
            // Attacking mine 7 sends UnionWar.fire with pos 1, shows 80 damage and a 5 cooldown on
            // the mine, leaves its owner as it was and starts a one-minute fire cooldown.
            run.Click("mineralList7");
            Assert.True(run.UntilShows("(战斗胜利)"));
            Assert.True(run.Until(() => run.Sent("socket UnionWar.fire {\"pos\":1}")));
            Assert.True(run.UntilShows("mineralList7/hurtTxt: [ff0000]勇者攻击-80[-]"));
            Assert.True(run.UntilShows("mineralList7/cdTxt: [ff0000]5[-]"));
            Assert.True(run.Shows("mineralList7/ownerTxt: ☆LX☆勇者"));
            Assert.True(run.ShowsCountdown("warCdTxt: 冷却时间：{t}", "01:00"));
            // Clicking the black backdrop closes the battle result so the cooldown button can be
            // reached.
            run.Click("black");
            run.Click("warCdBtn");
            Assert.True(run.Shows("本次清除CD需要20彩钻(优先消耗钻石)"));
            // Paying 20 clears the cooldown: fire_cd becomes 0, UnionWar.clearcd is sent and the
            // timer reads 00:00.
            run.Click("okButton");
            Assert.True(run.Until(() => LandWar.landInfo.fire_cd == 0 && run.Sent("socket UnionWar.clearcd")));
            Assert.True(run.Shows("warCdTxt: 冷却时间：00:00"));
            // Setting fire_cd 5 seconds before local_time puts it in the past, so after 1.1 s the
            // clear button is gone.
            LandWar.landInfo.fire_cd = UnitySingleton<DataManager>.Instance.role.local_time - 5;
            EngineHost.Run(1.1f);
            Assert.False(run.Shows("warCdBtn"));
            // Later updates from the data set arrive within 20 s: the cap notice, another order
            // taking mine 1, 36% mined and 550 of 1000 ore on mine 8.
            Assert.True(run.UntilShows("您所在骑士团可占领地已达上限", 20));
            Assert.True(run.Shows("☆KT☆狂涛的雷霆占领了1号矿"));
            Assert.True(run.Shows("leftMineralTxt: 采矿 36%"));
            Assert.True(run.Shows("mineralList8/gemTxt: 矿石 550/1000"));
            run.Click("LandWarPanel/closeBtn");
            // Closing sends UnionWar.leaveland and goes back to the index; on reopening, mine 7 is
            // back at full 500 of 500.
            Assert.True(run.Until(() => run.Sent("socket UnionWar.leaveland") && run.Shows("Index/indexPanel/nameTxt")));
            run.Click("LandWarPanel");
            Assert.True(run.UntilShows("mineralList7/hpTxt: 耐力 500/500"));
        }
    }
    [Fact]
    public void CardOverviewShowsCountsEffectsAndTargets()
    {
        using (GameRun run = EnterLand())
        {
            run.Click("detailBtn");
            // The overview counts each card kind with its effect, then the total effect, and shows
            // the current card with a 10:00 refresh.
            Assert.True(run.UntilShows("effectTxt1: 丰收卡数量:2[00ff00] 积分产出+15%"), EngineHost.Look());
            Assert.True(run.Shows("effectTxt2: 诅咒卡数量:1[ff0000] 积分产出-10%"));
            Assert.True(run.Shows("effectTxt3: 鼓舞卡数量：0"));
            Assert.True(run.Shows("effectTxt4: 宿敌/友军合计数量：1"));
            Assert.True(run.Shows("effectTxt5: 合计效果：我方全体积分获得[00ff00]+15%"));
            Assert.True(run.Shows("LandWarCardPanel/nameTxt: 丰收卡"));
            Assert.True(run.ShowsCountdown("LandWarCardPanel/flashTxt: [ff0000]{t}[-]后刷新", "10:00"));
        }
    }

    [Fact]
    public void CardTargetRowUsesOurCardOnThatOrder()
    {
        using (GameRun run = EnterLand())
        {
            run.Click("detailBtn");
            Assert.True(run.UntilShows("heroNameTxt: [赤炎]狂涛"));
            // Each target row tells how many good and bad cards that order used on us.
            Assert.True(run.Shows("stateTxt: 对我们使用了：[00ff00]正面卡x0[-]  [ff0000]负面卡x3"));
            Assert.True(run.Shows("当前状态：诅咒卡[ffffff]x3[-]"));
            run.Click("itemObject(Clone)/useBtn");
            Assert.True(run.UntilShows("丰收卡使用成功"));
            // Using our card on the row sends UnionWar.usecard with the order id and sets
            // card_used to 1; after 1.1 s the button is replaced by the row's refresh countdown.
            Assert.True(run.Until(() => run.Sent("socket UnionWar.usecard {\"id\":\"u3\"}")));
            Assert.Equal(1, LandWar.landInfo.card_used);
            EngineHost.Run(1.1f);
            Assert.False(run.Shows("useBtn"));
            Assert.True(run.ShowsCountdown("itemObject(Clone)/flashTxt: [ff0000]{t}[-]后刷新", "10:00"), EngineHost.Look());
        }
    }
    [Fact]
    public void UsedCardRevealNamesTheTargetOrTheUserOnUs()
    {
        using (GameRun run = EnterLand("landcard"))
        {
            // No reveal card exists until the check box is clicked.
            Assert.Null(GameRun.Get<LandWarBigCard>());
            run.Click("checkBox");
            Assert.True(run.UntilShows("bigCard/useTxt: [ff0000]☆KT☆狂涛\\n对我们使用了[-]"));
            Assert.True(run.Shows("bigCard/descTxt: 积分产出降低5%"));
            // The reveal is still up after 3 s and the card log request has gone out; it is gone
            // within 5 s.
            EngineHost.Run(3f);
            Assert.True(run.Shows("bigCard/useTxt: [ff0000]☆KT☆狂涛\\n对我们使用了[-]"));
            Assert.True(run.Until(() => run.Sent("socket UnionWar.cardlog")));
            Assert.True(run.Until(() => !run.Shows("bigCard/"), 5));
            run.Click("detailBtn");
            Assert.True(run.UntilShows("heroNameTxt: [苍蓝]晨曦"));
            // When we use a card, the reveal names the target in green instead of naming who used
            // it on us.
            run.Click("itemObject(Clone)/useBtn");
            Assert.True(run.UntilShows("bigCard/useTxt: [00ff00]我们对☆CX☆晨曦使用了[-]"));
            Assert.True(run.Shows("bigCard/nameTxt: 丰收卡"));
        }
    }

    [Fact]
    public void ReplyToAnOrderNeedsACardOfItsKind()
    {
        using (GameRun run = EnterLand())
        {
            run.Click("noticeItem1");
            // Notice 1 is from an order that used 3 bad cards on us; without a bad card to reply
            // with, the back button is off.
            Assert.True(run.Shows("msgTxt: 狂涛骑士团对我们累计使用了[ff0000]3张负面卡[-],我们必须让对方知道我们的厉害!"));
            Assert.True(run.Shows("tipTxt: [FF0000]你没有可用的负面卡[-]"));
            Assert.True(run.Shows("LandWarReplyPanel/backBtn (disabled)"));
            run.Click("LandWarReplyPanel/closeBtn");
            run.Click("noticeItem2");
            Assert.True(run.Shows("talkTxt: 他们帮助过我们, 现在是回报的时候了!"));
            Assert.False(run.Shows("LandWarReplyPanel/tipTxt"));
            // Notice 2 is from a friendly order and replying uses our good card; reopening it
            // shows the 10:00 refresh and that we have no good card left.
            run.Click("replayBtn");
            Assert.True(run.UntilShows("丰收卡使用成功"));
            Assert.True(run.Until(() => run.Sent("socket UnionWar.usecard {\"id\":\"u3\"}")));
            run.Click("noticeItem2");
            Assert.True(run.ShowsCountdown("LandWarReplyPanel/flashTxt: 卡牌已使用[ff0000]{t}[-]后刷新", "10:00"));
            Assert.True(run.Shows("tipTxt: [FF0000]你没有可用的正面卡[-]"));
        }
    }
    [Fact]
    public void BuyDoubleMiningInStepsOfTenUpToWhatTheDiamondsPay()
    {
        using (GameRun run = EnterLand())
        {
            // The count starts at 0; buying 10 costs 50, so each one costs 5.
            Assert.True(run.Shows("digCount: 双倍采矿 [00ff00](0)[-]"));
            run.Click("LandWarPanel/addBtn");
            Assert.True(run.Shows("descTxt: 是否购买双倍采矿，购买10个需要花费[00FF00]50[-]彩钻(优先消耗钻石)"));
            // Holding add for 2 s steps up in tens to 150; holding reduce goes back down until
            // 130, which costs 130 × 5 = 650.
            Assert.True(EngineHost.Press("LandWarBuyPanel/addBtn"));
            EngineHost.Run(2);
            EngineHost.Release("LandWarBuyPanel/addBtn");
            Assert.True(run.Shows("countTxt: 150"));
            Assert.True(EngineHost.Press("LandWarBuyPanel/reduceBtn"));
            Assert.True(run.Until(() => run.Shows("countTxt: 130")));
            EngineHost.Release("LandWarBuyPanel/reduceBtn");
            Assert.True(run.Shows("购买130个需要花费[00FF00]650[-]彩钻"));
            run.Click("LandWarBuyPanel/okBtn");
            Assert.True(run.UntilShows("digCount: 双倍采矿 [00ff00](130)[-]"));
            // The bought amount is sent as the string "130", and the count then shows 130.
            Assert.True(run.Until(() => run.Sent("socket UnionWar.buyspeed {\"num\":\"130\"}")));
            Assert.False(run.Shows("LandWarBuyPanel"));
        }
    }
    [Fact]
    public void PickARivalSendsTheToggledOrderOnly()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LandWarChoicePanel");
            Assert.True(run.UntilShows("shortNameTxt: ☆KT☆"));
            Assert.True(run.Shows("titleTxt: 选择宿敌"));
            Assert.True(run.Shows("countTxt: 3次"));
            Assert.True(run.Shows("stateTxt: 友军"));
            // Opening the choice panel sends UnionWar.select with type 1 by itself.
            Assert.True(run.Until(() => run.Sent("socket UnionWar.select {\"type\":1}")));
            // Without a toggle picked, OK sends no relation message within 0.5 s.
            run.Click("landWarChoicePanel/okBtn");
            EngineHost.Run(0.5f);
            Assert.False(run.Sent("socket UnionWar.relation"));
            // With toggle 1 picked, OK closes the panel and sends its position with that order's
            // id.
            run.Click("toggle1");
            run.Click("landWarChoicePanel/okBtn");
            Assert.True(run.Until(() => !BaseMonoBehaviour.main.landWarChoicePanel.gameObject.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket UnionWar.relation {\"pos\":1,\"unionid\":\"u3\"}")));
        }
    }
    [Fact]
    public void LandClosedEarlyLeavesForTheMainScreen()
    {
        using (GameRun run = EnterLand("data-landclosed"))
        {
            // In this data the land closes early because one order mined over 60%; the tip shows
            // within 20 s.
            Assert.True(run.UntilShows("LandWarTipPanel/titleTxt: [ff0808]领地已被占领[-]", 20));
            Assert.True(run.Shows("descTxt: 由于[ffff00]狂涛[-]骑士团已经采取了此领地[ffff00]60%[-]以上的矿石，因此直接取得胜利，此领地争夺关闭"));
            // Its OK leaves the land like the close button does, and the land panel is gone.
            run.Click("LandWarTipPanel/okBtn");
            Assert.True(run.Until(() => run.Sent("socket UnionWar.leaveland") && run.Shows("Index/indexPanel/nameTxt")));
            Assert.False(run.Shows("LandWarPanel/"));
        }
    }

    [Fact]
    public void WarEndReportListsTheLandsWinners()
    {
        using (GameRun run = EnterLand("data-landend"))
        {
            // The end report lists one winner per row, two here, over the main index with the land
            // panel closed.
            Assert.True(run.UntilShows("landWarEndPanel/Grid/nameTxt2: ☆LX☆烈焰", 20));
            Assert.True(run.Shows("landWarEndPanel/Grid/nameTxt1: ☆KT☆狂涛"));
            Assert.False(run.Shows("nameTxt3"));
            Assert.True(run.Shows("tipTxt: 个人排名奖励通过邮件发放, 领地奖励在骑士团界面领取, 领地战争每天于[FFFF00]20:00-20:30[-]进行, 骑士团与你的荣耀同在"));
            Assert.True(run.Shows("Index/indexPanel/nameTxt"));
            Assert.False(run.Shows("LandWarPanel/"));
            run.Click("landWarEndPanel/okBtn");
            Assert.False(run.Shows("landWarEndPanel"));
            // The panel rebuilds its rows from reportList each time it is shown, so removing the
            // second entry leaves one row.
            LandWar.reportInfo.reportList.RemoveAt(1);
            BaseMonoBehaviour.main.showLandEndPanel();
            Assert.True(run.Shows("landWarEndPanel/Grid/nameTxt1: ☆KT☆狂涛"));
            Assert.False(run.Shows("nameTxt2"));
        }
    }
    [Fact]
    public void ExpiredCardIsRefreshedOnTheLandAndTheCardScreen()
    {
        using (GameRun run = EnterLand())
        {
            run.Click("detailBtn");
            Assert.True(run.UntilShows("LandWarCardPanel/nameTxt: 丰收卡"));
            // With card_used at 1 and card_expire a second before local_time, the land picks the
            // next card within 15 s.
            LandWar.landInfo.card_used = 1;
            LandWar.landInfo.card_expire = UnitySingleton<DataManager>.Instance.role.local_time - 1;
            Assert.True(run.UntilShows("LandWarPanel/cardNameTxt: [ffffff]诅咒卡[-]", 15));
            Assert.True(run.UntilShows("LandWarCardPanel/nameTxt: 诅咒卡"));
            // Both screens follow the new card with a 20:00 refresh, and card_used goes back to 0.
            Assert.True(run.Until(() => run.ShowsCountdown("LandWarPanel/flashTxt: [ff0000]{t}[-]后刷新", "20:00")), EngineHost.Look());
            Assert.Equal(0, LandWar.landInfo.card_used);
        }
    }
}
