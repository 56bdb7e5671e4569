/*
 * Walks the paid and welfare event panels: the three-year card, top-up rewards and hero bank, the
 * mystery merchant, golden heroes, the special sale, the login-days welfare, the countdown and
 * limited week gifts, and the recharge screen's shop rows, VIP cards and level catch-up. Each test
 * opens a panel from the index through GameRun and checks text, button states, role fields on
 * DataManager and the requests recorded by run.Server. Purchases sent to billing are expected to
 * end in the unpaid notice. Diamond purchases first ask for confirmation and only send after
 * okButton. Timed states are reached by moving role.local_time and running the engine past a
 * refresh.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Events: top-up rewards, the recharge screen's cards and shop rows, the welfare offers.
/// </summary>
public class EventsTests
{
    private static IndexMain Main
    {
        get { return BaseMonoBehaviour.main; }
    }

    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    [Fact]
    public void ThreeYearCardClaimsTodaysDiamondsAndRotatesItsBuyers()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("ActForeverPanel");
            // The buyer line in tipTxt7 moves on to another buyer within a three-second wait.
            // buyBtn stays hidden because these replies already own the card.
            Assert.True(run.UntilShows("tipTxt7: 阿杰已购买[ffd800]三年卡[-], 获得[ffd800]300钻石[-]"));
            Assert.False(Main.actForeverPanel.buyBtn.activeSelf);
            Assert.True(run.UntilShows("tipTxt7: 小明已购买", 3));
            run.Click("actForeverPanel/getBtn");
            // Claiming today's diamonds brings gold to 800 and asks for the card's info again.
            // Counting requests by prefix therefore finds getinfo twice.
            Assert.True(run.Until(() => Data.role.gold == 800));
            Assert.True(run.Until(() => System.Linq.Enumerable.Count(run.Server.Requests, r => r.StartsWith("socket ActForever.getinfo")) == 2));
        }
    }

    [Fact]
    public void ThreeYearCardIsBoughtOnTheRechargeScreenAndTheBillingAnswersUnpaid()
    {
        using (GameRun run = new GameRun("forever-buy"))
        {
            run.Enter();
            run.Click("ActForeverPanel");
            Assert.True(run.UntilShows("tipTxt1: 小明"));
            Assert.True(Main.actForeverPanel.buyBtn.activeSelf);
            // Buying closes the event panel and opens the recharge screen, where card3 is the
            // lifetime card and its purchase ends unpaid.
            run.Click("actForeverPanel/buyBtn");
            Assert.False(Main.actForeverPanel.gameObject.activeSelf);
            Assert.True(run.Shows("card3/desc3Txt: 终身永久有效"));
            run.Click("card3/buyBtn");
            Assert.True(run.UntilShows("充值未完成"));
        }
    }

    [Fact]
    public void EndedEventsShutTheirOffersAndHideTheirButtons()
    {
        using (GameRun run = new GameRun("data-events-ended"))
        {
            run.Enter();
            run.Click("ActForeverPanel");
            // Once the events are over, each panel says so, disables buying, clears the role's
            // event flag and hides its index button.
            Assert.True(run.UntilShows("actForeverPanel/timeTxt: 活动已结束"));
            Assert.True(run.Shows("actForeverPanel/buyBtn (disabled)"));
            Assert.False(Main.indexPanel.giftBtn12.activeSelf);
            Assert.Equal(0, Data.role.act_forever);
            run.Click("actForeverPanel/closeBtn");
            run.Click("ActSpecialPanel");
            Assert.True(run.UntilShows("cdTxt: 活动结束"));
            Assert.True(run.Shows("actSpecialPanel/buyBtn (disabled)"));
            Assert.Equal(0, Data.role.act_special);
            Assert.False(Main.indexPanel.giftBtn13.activeSelf);
            run.Click("actSpecialPanel/closeBtn");
            run.Click("ActGoldheroPanel");
            Assert.True(run.UntilShows("actGoldheroPanel/timeTxt: 活动已结束"));
            Assert.False(Main.indexPanel.giftBtn14.activeSelf);
            run.Click("actGoldheroPanel/closeBtn");
            run.Click("ActPayMore");
            // The ended top-up event still lets earned rewards be claimed.
            Assert.True(run.UntilShows("cdTxt: [FF0000]活动已截止, 只能进行领奖操作"));
            run.Click("itemObject(Clone)/getBtn");
            Assert.True(run.Until(() => run.Sent("socket ActPayMore.reward {\"id\":1}")));
        }
    }

    [Fact]
    public void TopUpRewardsClaimARowAndLeadToTheRechargeScreen()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("ActPayMore");
            // Progress of 150 against a target of 100 makes the first row claimable. Claiming
            // swaps its button for the claimed text.
            Assert.True(run.UntilShows("countTxt: [00FF00]进度: 150/100"));
            ActFourItem first = Main.actFourPanel.scrollView.getChild(0).GetComponent<ActFourItem>();
            run.Click("itemObject(Clone)/getBtn");
            Assert.True(run.Until(() => first.getTxt.activeSelf && !first.getBtn.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket ActPayMore.reward {\"id\":1}")));
            run.Click("actFourPanel/closeBtn");
            // The hero bank reuses actFourPanel with its bank part shown, and it claims by day.
            run.Click("ActHeroBank");
            Assert.True(run.UntilShows("titleTxt: 01月01日 可领取(单充198元或以上可领取)"));
            Assert.True(Main.actFourPanel.bank.activeSelf);
            run.Click("itemObject(Clone)/getBtn");
            Assert.True(run.Until(() => run.Sent("socket ActHeroBank.reward {\"day\":2}")));
            run.Click("actFourPanel/rechargeBtn");
            Assert.True(Main.rechargePanel.gameObject.activeSelf);
            Assert.False(Main.actFourPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void MysteryMerchantAsksThenTheReplyCountReplacesTheRows()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("ActMall");
            // Two rows show their limits: one is still open at 2 of 3, and the other is used up at
            // 0 of 2.
            Assert.True(run.UntilShows("countTxt: [00FF00]限购: 2/3"));
            Assert.True(run.Shows("countTxt: [FF0000]限购: 0/2"));
            run.Click("itemObject(Clone)/exchangeBtn");
            Assert.True(run.Shows("本次兑换需要50[-]彩钻(只消耗彩钻)"));
            // After the 50-diamond ask is confirmed, the reply's count replaces the row's, so 2 of
            // 3 becomes 1 of 3.
            run.Click("okButton");
            Assert.True(run.UntilShows("countTxt: [00FF00]限购: 1/3"));
            Assert.True(run.Until(() => run.Sent("socket ActMall.exchange {\"id\":1}")));
        }
    }

    [Fact]
    public void GoldenHeroTabsShowEachHeroAndClaimTheReachedOne()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("ActGoldheroPanel");
            Assert.True(run.UntilShows("heronameTxtG3: 圣骑士"));
            run.Click("tabBtn2");
            // An unreached hero shows its target in red, disables the claim and leaves a blank
            // item name.
            Assert.True(run.Shows("targetTxt: 在[FFFF00]契约之门[-]中通过契约或兑换获得[ff8c26]暗影刺客[-][FF0000](未达成)"));
            Assert.True(run.Shows("actGoldheroPanel/getBtn (disabled)"));
            Assert.True(run.Shows("itemnameTxt3: "));
            run.Click("tabBtn1");
            run.Click("actGoldheroPanel/getBtn");
            Assert.True(run.Until(() => Main.actGoldheroPanel.getTxt.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket ActGoldenHero.reward {\"index\":1}")));
            // After the reached first hero is claimed, the claimed text shows and no blank item
            // name remains.
            Assert.False(run.Shows("itemnameTxt3: "));
        }
    }

    [Fact]
    public void SpecialSaleBuysAfterAskingAndShowsTheNextOffer()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("ActSpecialPanel");
            Assert.True(run.UntilShows("countTxt1: 100"));
            Assert.True(run.Shows("buyNumTxt: 已有12人购买"));
            run.Click("actSpecialPanel/buyBtn");
            // The sale asks for 80 diamonds. After confirming, the panel shows the next offer with
            // its own amount and buyer count.
            Assert.True(run.Shows("本次购买需要80彩钻(只消耗彩钻)"));
            run.Click("okButton");
            Assert.True(run.UntilShows("descTxt: 二阶龙石限时五折"));
            Assert.True(run.Shows("countTxt1: 300"));
            Assert.True(run.Shows("buyNumTxt: 已有3人购买"));
        }
    }

    [Fact]
    public void LoginDaysWelfareClaimsFreeAndPremiumRewardsOfReachedDays()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("ColorDiamonWelfarePanel");
            // On login day 3, rows for reached days can be claimed, while 3004's month claim is
            // disabled.
            Assert.True(run.UntilShows("daysTxt: 累计登录第[00FF00]3[FFFFFF]天"));
            Assert.True(run.Shows("1002/titleTxt: 累计登录2天"));
            Assert.True(run.Shows("3004/monthSignBtn (disabled)"));
            Assert.True(run.Shows("4099/titleTxt: 累计登录1天"));
            // Row 1003's month claim sends day 3 with type 2. Claiming 1002 then brings in a 4098
            // row for day 2.
            run.Click("1003/monthSignBtn");
            Assert.True(run.Until(() => run.Sent("socket ActManyGold.reward {\"day\":3,\"type\":2}")));
            run.Click("1002/monthSignBtn");
            Assert.True(run.Until(() => run.Shows("4098/titleTxt: 累计登录2天")));
            run.Click("goToRechargeBtn");
            Assert.True(Main.rechargePanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void CountdownHeroGiftOpensWhenTheCountdownEnds()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("FirstWelfarePanel");
            Assert.True(run.Shows("firstWelfarePanel/getBtn (disabled)"));
            Assert.True(run.Shows("descBoxTxt: [00e4ff]勇气之石[-]*5\\n[d200ff]一阶龙石[-]*2\\n"));
            Assert.Equal("multiple1", Main.firstWelfarePanel.numTime.GetChild(0).GetComponent<UISprite>().spriteName);
            // Moving local_time to reg_time plus 1440 * 60 = 86,400 and running 2.1 seconds lets
            // the panel see the countdown as ended, which enables getBtn.
            Data.role.local_time = Data.role.reg_time + 1440 * 60;
            EngineHost.Run(2.1f);
            run.Click("firstWelfarePanel/getBtn");
            Assert.True(run.Until(() => run.Sent("socket ActCountdown.reward")));
            // Claiming sends the reward request and closes the panel.
            Assert.False(Main.firstWelfarePanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void CountdownHeroGiftClaimsTwoDaysAfterRegistering()
    {
        using (GameRun run = new GameRun("data-countdown-over"))
        {
            run.Enter();
            run.Click("FirstWelfarePanel");
            // With data-countdown-over, the claim is enabled from the start, with no clock change.
            Assert.False(run.Shows("firstWelfarePanel/getBtn (disabled)"));
            run.Click("firstWelfarePanel/getBtn");
            Assert.True(run.Until(() => run.Sent("socket ActCountdown.reward")));
            Assert.False(Main.firstWelfarePanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void LimitedWeekCardClaimsItsRowAndLeadsOn()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LimitWelfarePanel");
            Assert.True(run.UntilShows("returnPercentTxt: 开服限时最低折扣，回报率高达1000%！"));
            Assert.True(run.Shows("item1/yellowCountTxt: x10000"));
            Assert.True(run.Shows("item2/grid/item(Clone)/countTxt: x50"));
            Assert.True(run.Shows("item3/grid/item(Clone)/countTxt: x5000"));
            // The buy button is hidden because these replies have bought the card. item1's claim
            // clears act_timelimit.
            Assert.False(Main.limitWelfarePanel.buyBtn.gameObject.activeSelf);
            run.Click("item1/getBtn");
            Assert.True(run.Until(() => run.Sent("socket ActTimeLimit.reward")));
            Assert.True(run.Until(() => Data.role.act_timelimit == 0));
            run.Click("item3/getBtn");
            // item3's button leads to the activity panel with its sixth tab on.
            Assert.True(Main.activityPanel.btn6.GetComponent<UIToggle>().value);
            // Reopening the panel directly asks for info again, which is the second getinfo.
            Main.showLimitwelfare();
            Assert.True(run.Until(() => System.Linq.Enumerable.Count(run.Server.Requests, r => r.StartsWith("socket ActTimeLimit.getinfo")) == 2));
            // After a 0.1-second run, the grid holds item2's two rewards, with the first at the
            // origin.
            EngineHost.Run(0.1f);
            Transform grid = Main.limitWelfarePanel.item2.grid.transform;
            Assert.Equal(2, grid.childCount);
            Assert.Equal(Vector3.zero, grid.GetChild(0).localPosition);
            run.Click("item2/getBtn");
            Assert.True(Main.rechargePanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void OffersNotBoughtKeepTheirClaimsShutAndTheWeekCardEndsWithItsCountdown()
    {
        using (GameRun run = new GameRun("offers-unbought"))
        {
            run.Enter();
            run.Click("LimitWelfarePanel");
            Assert.True(run.UntilShows("returnPercentTxt"));
            Assert.False(run.Shows("getBtn"));
            run.Click("limitWelfarePanel/buyBtn");
            Assert.True(run.UntilShows("充值未完成"));
            // Moving to 72 * 3600 = 259,200 seconds past registration ends the week card's window,
            // after which buying is disabled.
            Data.role.local_time = Data.role.reg_time + 72 * 3600;
            EngineHost.Run(2.1f);
            Assert.True(run.Shows("limitWelfarePanel/buyBtn (disabled)"));
            run.Click("limitWelfarePanel/closeBtn");
            run.Click("ColorDiamonWelfarePanel");
            // Without the card, row 1003's month claim is disabled. Its free button is listed with
            // no disabled suffix, and the card sprite is hidden.
            Assert.True(run.UntilShows("1003/monthSignBtn (disabled)"));
            Assert.True(run.Shows("button Index/colorDiamondPanel/list/grid/1003/freeSignBtn\n"));
            Assert.False(Main.colorDiamondPanel.cardSp.gameObject.activeSelf);
        }
    }

    [Fact]
    public void ShopRowsShowTheirDailyLimitsAndPacksGoToTheBilling()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // Mall data must be loaded before the recharge screen is opened.
            Assert.True(run.Until(() => Data.mall.Init));
            run.Click("RechargePanel");
            // Each shop row shows its daily limit, and one is already used up today.
            Assert.True(run.Shows("limitTxt: 今日已购满"), EngineHost.Look());
            Assert.True(run.Shows("limitTxt: 限购4次"));
            Assert.True(run.Shows("limitTxt: 限购1次"));
            run.Click("depositList/grid/itemObject(Clone)/useBtn");
            Assert.True(run.UntilShows("充值未完成"));
        }
    }

    [Fact]
    public void VipCardHeldClaimsItsDailyGift()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            Assert.True(run.Until(() => Data.mall.Init));
            run.Click("RechargePanel");
            Assert.True(run.Shows("card1/remainTxt: 剩余：[00ff00]5[-]天"));
            Assert.True(run.Shows("card1/buyBtn/descTxt: 领取"));
            Assert.False(run.Shows("card3/remainTxt"));
            run.Click("card1/buyBtn");
            // Claiming the held VIP card's daily gift replaces its button with the received label.
            Assert.True(run.Until(() => EngineHost.Find("card1/receivedTxt") != null));
            Assert.True(run.Until(() => run.Sent("socket Vip.dailyGift {\"id\":1}")));
            Assert.False(run.Shows("card1/buyBtn"));
        }
    }

    [Fact]
    public void LevelCatchUpIsBoughtAfterAskingAndItsButtonGoes()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // The catch-up button only shows once its info has arrived.
            Assert.True(run.Until(() => Data.activity.actCatchupInfo != null));
            Assert.True(Main.indexPanel.giftBtn10.activeSelf);
            run.Click("QuickRisePanel");
            Assert.True(run.Shows("btnGoToTxt: 直达40级"));
            run.Click("quickRisePanel/goToBtn");
            // Buying asks for 200 diamonds. Confirming closes the panel, hides the index button
            // and sets the level to 40.
            Assert.True(run.Shows("本次购买需要200彩钻(只消耗彩钻)"));
            run.Click("okButton");
            Assert.True(run.Until(() => !Main.quickRisePanel.gameObject.activeSelf));
            Assert.False(Main.indexPanel.giftBtn10.activeSelf);
            Assert.Equal(40, Data.role.level);
        }
    }
}
