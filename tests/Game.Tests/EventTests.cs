/*
 * Covers the event panels reached from the index: the lucky draw with its wishes, tiers and
 * exploration, the witch challenge sweeps and buys, the meal rows, the ranking activity and the
 * card collection. Each test opens a panel through GameRun and waits for the replies to be drawn.
 * It then clicks and checks screen text, panel objects on IndexMain, role fields on DataManager
 * and the recorded requests. EngineHost.Run advances the engine where a timer must pass, and Press
 * and Release hold a control so its tooltip shows.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Events: the lucky draw and its exploration, the witch challenge, the meal, the ranking
/// activity and the card collection.
/// </summary>
public class EventTests
{
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    private static IndexMain Main
    {
        get { return BaseMonoBehaviour.main; }
    }

    [Fact]
    public void LuckyDrawShowsWishesTiersAndLogAndItsPaymentStaysUnpaid()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LuckCardPanel");
            Assert.True(run.UntilShows("wishItem3/contentTxt: 早日脱单"));
            Assert.True(run.Shows("package4Txt: 500人"));
            Assert.True(run.Shows("priceTxt: ¥ 6   抽签"));
            Assert.True(run.Shows("lastResTxt: 至少获得60"));
            Assert.True(run.Shows("tipTxt2: 阿花今日第二签抽到了大吉"));
            Assert.True(run.Shows("ticketNumTxt: 幸运券:3"));
            Assert.False(Main.luckPanel.endSign.activeSelf);
            // 180 of 500 draws fills the bar to 0.36. package1 is drawn white as a reached tier,
            // and package2 is greyed at 0.6.
            Assert.Equal(180 / 500f, Main.luckPanel.progress.fillAmount);
            Assert.Equal(new Color(1, 1, 1), Main.luckPanel.package1.GetComponent<UISprite>().color);
            Assert.Equal(new Color(0.6f, 0.6f, 0.6f), Main.luckPanel.package2.GetComponent<UISprite>().color);
            // Holding package3 shows its tier rule, and it is released before the next click.
            Assert.True(EngineHost.Press("package3"));
            Assert.True(run.Shows("抽签人数到达300人,所有参与抽奖的玩家可以在每天24:00获得50彩钻奖励"));
            EngineHost.Release("package3");
            run.Click("choseBtn");
            // Drawing goes through billing, which answers unpaid, so one second later no card
            // panel has opened.
            Assert.True(run.UntilShows("充值未完成"));
            EngineHost.Run(1f);
            Assert.False(Main.luckCardCardPanel.gameObject.activeSelf);
            run.Click("luckPanel/closeBtn");
            Assert.False(Main.luckPanel.gameObject.activeSelf);
            Assert.True(Main.indexPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void DrawnCardShowsItsThemeAndRewardsAndPostsAWish()
    {
        using (GameRun run = new GameRun("data-luckdraw"))
        {
            run.Enter();
            run.Click("LuckCardPanel");
            // The data-luckdraw replies carry a drawn card, so the card panel opens on entry with
            // its theme, its sprite and a second reward box.
            Assert.True(run.UntilShows("titileTxt: 爱情"));
            Assert.True(run.Shows("contentTxt: 有情人终成眷属"));
            Assert.Equal("ji", Main.luckCardCardPanel.jiSp.spriteName);
            Assert.True(Main.luckCardCardPanel.itemBox2.gameObject.activeSelf);
            Assert.True(run.Shows("priceTxt: ¥ 30   抽签"));
            Assert.True(run.Shows("tipTxt3: [00e4ff]勇者[-]今日第一签抽到了吉, 获得了60个钻石"), EngineHost.Look());
            // checkBox3 picks the wish type, sent as type 3. The new wish is then listed first.
            run.Click("checkBox3");
            run.Type("wishTxt", "愿天下有情人终成眷属");
            run.Click("writeBtn");
            Assert.True(run.UntilShows("wishItem1/contentTxt: 愿天下有情人终成眷属"));
            Assert.True(run.Until(() => run.Sent("socket LuckCard.wish {\"type\":3,\"text\":\"愿天下有情人终成眷属\"}")));
            Assert.True(run.Shows("wishItem6/contentTxt: 学业进步"));
            // The card panel closes by itself after the wish is posted.
            Assert.True(run.Until(() => !Main.luckCardCardPanel.gameObject.activeSelf));
        }
    }

    [Fact]
    public void DrawnCardCutShortByClosingShowsOnReopening()
    {
        using (GameRun run = new GameRun("luckdraw-late"))
        {
            run.Enter();
            run.Click("LuckCardPanel");
            Assert.True(run.UntilShows("priceTxt"));
            // With luckdraw-late, opening exploration disables the draw button. After closing and
            // reopening, the card panel must show within the limit given as Until's second
            // argument, and the button is enabled again.
            run.Click("exploreBtn");
            Assert.False(Main.luckPanel.choseBtn.GetComponent<UIButton>().isEnabled);
            run.Click("luckPanel/closeBtn");
            run.Click("LuckCardPanel");
            Assert.True(run.Until(() => Main.luckCardCardPanel.gameObject.activeSelf, 2));
            Assert.True(run.Shows("titileTxt: 爱情"));
            Assert.True(Main.luckPanel.choseBtn.GetComponent<UIButton>().isEnabled);
        }
    }

    [Fact]
    public void ExploreSpendsATicketOnceAndAsksDiamondsForTen()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LuckCardPanel");
            Assert.True(run.UntilShows("priceTxt"));
            run.Click("exploreBtn");
            // Exploration shows 1 of 3 tries used today, a ten-try price of 450 and three tickets
            // held.
            Assert.True(run.UntilShows("descTxt3: 今日探索次数:1/3"));
            Assert.True(run.Shows("descTxt1: 再抽8次必得"));
            Assert.True(run.Shows("priceTxt2: 450"));
            Assert.True(run.Shows("descTxt2: 拥有幸运券[00FF00]3张"));
            EngineHost.Run(0.5f);
            run.Click("onceBtn");
            Assert.True(run.Until(() => Main.luckCardExpAwardPanel.gameObject.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket LuckCard.search {\"type\":1}")));
            Assert.True(run.UntilShows("ItemBox2"));
            Assert.True(run.Shows("ticketNumTxt: 幸运券:1"));
            // The ten-try search only asks first, quoting 450 diamonds, so no type 2 search is
            // sent before confirming.
            run.Click("tenBtn");
            Assert.True(run.Shows("本次探险需要450彩钻(只消耗彩钻)"));
            Assert.False(run.Sent("socket LuckCard.search {\"type\":2}"));
        }
    }

    [Fact]
    public void WitchChallengeSweepsBuysWhatIsShortAndExchanges()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("MagicGirlPanel");
            Assert.True(run.UntilShows("titleTxt: 金币魔女"));
            Assert.True(run.Shows("endTimeTxt: 活动结束倒计时："));
            Assert.True(run.Shows("haveTxt2: [00FF00]4"));
            Assert.True(run.Shows("girlTxt1: 概率掉落【魔/法】字"));
            Assert.True(run.Shows("addNumBtn3 (disabled)"));
            Assert.False(Main.magicGirlPanel.endSign.activeSelf);
            Assert.True(Main.magicGirlPanel.magicGirlItem1.pillageBtn2.activeSelf);
            Assert.True(Main.magicGirlPanel.magicGirlItem2.challengeBtn1.activeSelf);
            // pillageBtn1 is a single sweep sent as batch 0. Its award panel holds three items and
            // names the word dropped.
            run.Click("magicGirlItem1/pillageBtn1");
            Assert.True(run.UntilShows("magicGirlAwardPanel/wordTxt: 获得字: 【法】x1"));
            Assert.True(run.Until(() => run.Sent("socket ActMagicalGirl.pillage {\"level\":1,\"batch\":0}")));
            Assert.Equal(3, Main.magicGirlAwardPanel.grid.transform.childCount);
            run.Click("magicGirlAwardPanel/okBtn");
            // The ten-sweep is eight tries short and offers them for 200. Confirming sends the buy
            // tagged from "3:1" and then the batch 1 sweep.
            run.Click("magicGirlItem1/pillageBtn2");
            Assert.True(run.Shows("需要[FF3BFF]200[-]彩钻(只消耗彩钻)购买[00FF00]8[-]魔女次数才能继续, 是否补足?"));
            run.Click("okButton");
            Assert.True(run.UntilShows("扫荡10次奖励"));
            Assert.True(run.Until(() => run.Sent("socket ActMagicalGirl.buy {\"level\":1,\"num\":8,\"from\":\"3:1\"}")));
            Assert.True(run.Until(() => run.Sent("socket ActMagicalGirl.pillage {\"level\":1,\"batch\":1}")));
            run.Click("magicGirlAwardPanel/okBtn");
            // Buying one try for level 2 from its own button goes through the buy panel priced 20.
            // That buy carries a different from field than the buy a sweep triggers.
            run.Click("addNumBtn2");
            Assert.True(run.Shows("magicGirlBuyPanel/priceTxt: 20"));
            run.Click("magicGirlBuyPanel/okBtn");
            Assert.True(run.Until(() => run.Sent("socket ActMagicalGirl.buy {\"level\":2,\"num\":1,\"from\":\"\"}")));
            // Exchanging uses up the held words, so the count turns red at 0 and the button is
            // disabled.
            run.Click("exchangeBtn");
            Assert.True(run.UntilShows("haveTxt1: [FF0000]0"));
            Assert.True(run.Shows("exchangeBtn (disabled)"));
        }
    }

    [Fact]
    public void MealShowsTodaysRowsAndAClaimBringsTheNextOnlineReward()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("MealPanel");
            Assert.True(run.UntilShows("meal5/timeTxt: 在线30/30分钟"));
            Assert.True(run.Shows("meal2/timeTxt: 11:00-14:00"));
            Assert.True(run.Shows("meal1/icons/icon2/countTxt: x1"));
            // Only the day's rows are drawn, so meal4, meal6 and meal7 are absent at first.
            Assert.False(run.Shows("meal4") || run.Shows("meal6") || run.Shows("meal7"));
            Assert.True(EngineHost.Press("meal5/icons/icon1/box"));
            Assert.True(run.Shows("金币[-]\\n通用货币。"));
            // Claiming meal5 at 30 of 30 online minutes removes its row and brings in meal6 at 30
            // of 60, which is not yet claimable.
            run.Click("meal5/getBtn");
            Assert.True(run.UntilShows("meal6/timeTxt: 在线30/60分钟"));
            Assert.True(run.Until(() => run.Sent("socket ActMeal.reward {\"id\":5}")));
            Assert.True(run.Shows("meal6/getBtn (disabled)"));
            Assert.False(run.Shows("meal5/"));
        }
    }

    [Fact]
    public void RankingActivityShowsMyRankDatesCountdownAndChests()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // actRank must be loaded before the ranking button is clicked.
            Assert.True(run.Until(() => Data.activity.actRank != null));
            run.Click("WonderfulRankPanel");
            Assert.True(run.Shows("rankTxt: 我的当前排名：5"));
            Assert.True(run.Shows("titleTxt: 战力排行"));
            // The end date is formatted from Unix seconds in local time with the same pattern the
            // panel shows, so the check holds in any time zone.
            string end = System.DateTimeOffset.FromUnixTimeSeconds(1736208000).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(run.Shows(" - " + end));
            Assert.True(run.Shows("box2/rankTxt: 第2-3名"));
            Assert.True(run.Shows("box3/icons/icon2/countTxt: x10000"));
            // Rank 5 lies outside box2's bracket of 2 to 3. The mark sits on box3, and box1 has
            // none.
            Assert.True(EngineHost.Find("box3/mySign").activeSelf);
            Assert.Null(EngineHost.Find("box1/mySign"));
            string countdown = Main.wonderfulRankPanel.cdTxt.text;
            Assert.StartsWith("倒计时：14", countdown);
            // After 2.1 seconds of engine time, the countdown text must have changed.
            EngineHost.Run(2.1f);
            Assert.NotEqual(countdown, Main.wonderfulRankPanel.cdTxt.text);
        }
    }

    [Fact]
    public void CardCollectBrowsesPreviewsAndSetsTheAvatar()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("CardCollectPanel");
            Assert.True(run.UntilShows("cardCollectPanel/titleTxt: 星之少女"));
            Assert.True(run.Shows("charaDescTxt: 来自星空的少女(本渠道特别版)"));
            Assert.True(run.Shows("dateTxt: 历史活动"));
            Assert.True(run.Shows("setAvatarBtn (disabled)"));
            run.Click("heroBox");
            // Tapping the hero starts a five-second preview that hides the not-owned mark. After
            // 6.1 seconds the tip returns to its idle text and the mark is back.
            Assert.True(run.Shows("tipTxt: (5秒后结束查看)"));
            Assert.False(Main.cardCollectPanel.unGetSign.activeSelf);
            EngineHost.Run(6.1f);
            Assert.True(run.Shows("tipTxt: (点击查看头像)"));
            Assert.True(Main.cardCollectPanel.unGetSign.activeSelf);
            run.Click("itemObject(Clone)");
            Assert.True(run.UntilShows("cardCollectPanel/titleTxt: 剑之公主"));
            Assert.True(run.Until(() => run.Sent("socket ActCollectCard.card {\"id\":51002}")));
            Assert.True(run.Shows("cardCollectPanel/endTimeTxt: [FFFF00]永久"));
            // The trailing newline matches the button name with no disabled suffix, so this waits
            // for setAvatarBtn to be enabled.
            Assert.True(run.UntilShows("cardCollectPanel/setAvatarBtn\n"));
            run.Click("setAvatarBtn");
            Assert.True(run.UntilShows("cancelAvatarBtn"));
            // Setting stores the card id as a string in role.mod and hides the set button.
            // Cancelling sends a request with no card id and brings the set button back.
            Assert.Equal("51002", Data.role.mod);
            Assert.False(Main.cardCollectPanel.setAvatarBtn.activeSelf);
            run.Click("cancelAvatarBtn");
            Assert.True(run.UntilShows("setAvatarBtn"));
            Assert.True(run.Until(() => run.Sent("socket ActCollectCard.avatar {\"cardid\":\"\"}")));
            run.Click("returnBtn");
            Assert.False(Main.cardCollectPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void CardCollectCheckInClaimsTodayAndTheDailyGiftAndCatchesUpAMissedDay()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("CardCollectPanel");
            Assert.True(run.UntilShows("104/titleTxt: 第3天奖励"));
            Assert.True(run.Shows("105/getBtn (disabled)"));
            Assert.True(EngineHost.Find("202/getTxt").activeSelf);
            // Row 103 is a missed day. Catching up asks for 20 diamonds, then sends day 2, after
            // which the day 3 reward title appears under 204.
            run.Click("103/signBtn");
            Assert.True(run.Shows("本次补签需要消耗20彩钻(优先消耗钻石)"));
            run.Click("okButton");
            Assert.True(run.Until(() => run.Sent("socket ActCollectCard.gift {\"id\":51001,\"day\":2}")));
            Assert.True(run.UntilShows("204/titleTxt: 第3天奖励"));
            // The daily login gift is claimed from row 101, and it is then listed under 201.
            run.Click("101/getBtn");
            Assert.True(run.UntilShows("201/titleTxt: 每日登录奖励"));
            Assert.True(run.Until(() => run.Sent("socket ActCollectCard.dailyGift {\"id\":51001}")));
            run.Click("104/getBtn");
            Assert.True(run.Until(() => run.Sent("socket ActCollectCard.gift {\"id\":51001,\"day\":0}")));
        }
    }

    [Fact]
    public void EndedEventsCloseTheDrawAndTheWitchButton()
    {
        using (GameRun run = new GameRun("events-ended"))
        {
            run.Enter();
            run.Click("LuckCardPanel");
            Assert.True(run.UntilShows("wishItem1/contentTxt"));
            Assert.False(Main.luckPanel.choseBtn.activeSelf);
            Assert.True(Main.luckPanel.endSign.activeSelf);
            run.Click("luckPanel/closeBtn");
            // mgirl_type is set by hand so the witch button shows. Opening the ended event resets
            // it to 0 and hides the button.
            Data.role.mgirl_type = 1;
            Assert.True(Main.indexPanel.giftBtn11.activeSelf);
            run.Click("MagicGirlPanel");
            Assert.True(run.UntilShows("endTimeTxt: 活动已结束：00:00:00"));
            Assert.True(Main.magicGirlPanel.endSign.activeSelf);
            Assert.False(Main.indexPanel.giftBtn11.activeSelf);
            Assert.Equal(0, Data.role.mgirl_type);
        }
    }
}
