/*
 * Covers the summon screen: free and paid draws, the diamond-short path, the gifts, the limited
 * hero exchange, and the order in which a batch's heroes are revealed. Open enters the game, opens
 * the summon panel and waits for its point count. The Light constant is the burst label of the top
 * hero that the standard and single-hero data both produce, and Revealed tells whether a result
 * item's name is showing yet. Tests assert on labels, sent Tavern.* messages and DataManager
 * counters.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The summon screen: draws, gifts, the limited-time hero exchange and the recruit result.
/// </summary>
public class SummonTests
{
    private static GameRun Open(params string[] data)
    {
        GameRun run = new GameRun(data);
        run.Enter();
        run.Click("CallPanel");
        // The two point counts cover the data sets used here. Because || waits for 12 first, data
        // with 0 points waits out that attempt before matching the second.
        Assert.True(run.UntilShows("callPanel/pointTxt: 12个") || run.UntilShows("callPanel/pointTxt: 0个"), EngineHost.Look());
        return run;
    }

    private const string Light = "superLight/hero/nameTxt: [ff8c26]暗影刺客[-]";

    /// <summary>
    /// Items are created hidden and revealed in turn, so an active name label marks an item as
    /// revealed.
    /// </summary>
    private static bool Revealed(RecuitShowHeroItem item)
    {
        return item.nameTxt.gameObject.activeSelf;
    }

    [Fact]
    public void FreeDiamondDrawGoesStraightThenDrawsAskTheirPrice()
    {
        using (GameRun run = Open())
        {
            Assert.True(run.Shows("callPanel/cdTxt: 免费：[00ff00]1[-]次"));
            Assert.True(run.Shows("callPanel/freeTxt: 免费：[00ff00]3[-]次"));
            run.Click("goldBtn1");
            // A free draw is left, so the first diamond draw skips the price dialog and starts the
            // roughly two-hour cooldown; only the seconds' tens digit is matched.
            Assert.False(run.Shows("DiamondsDialog/msgTxt"));
            Assert.True(run.UntilShows("callPanel/cdTxt: 距下次免费01:59:5"));
            Assert.True(run.Until(() => run.Sent("socket Tavern.start {\"type\":2,\"batch\":0}")));
            run.Click("goldBtn1");
            // With the free draw used, one draw costs 30. Ten draws cost 270 rather than 300, and
            // confirming the ten raises num_2_10 to 1.
            Assert.True(run.Shows("王者契约1次花费30彩钻(优先消耗钻石)"), EngineHost.Look());
            run.Click("cancelBtn");
            run.Click("goldBtn2");
            Assert.True(run.Shows("王者契约10次花费270彩钻(优先消耗钻石)"));
            run.Click("okButton");
            Assert.True(run.Until(() => UnitySingleton<DataManager>.Instance.call.num_2_10 == 1));
            run.Click("coinBtn2");
            // The coin batch sends type 1 with batch 1, and the point count falls from 12 to 11.
            Assert.True(run.Until(() => run.Sent("socket Tavern.start {\"type\":1,\"batch\":1}")));
            Assert.True(run.UntilShows("callPanel/pointTxt: 11个"));
        }
    }

    [Fact]
    public void DiamondShortDrawOffersRecharge()
    {
        using (GameRun run = Open("summon-poor"))
        {
            run.Click("goldBtn2");
            // With too few diamonds for ten draws, the dialog offers recharge; OK closes the
            // summon panel for the recharge panel, and no draw is sent.
            Assert.True(run.Shows("您的彩钻不足了呢(┬＿┬)充值彩钻就可以继续开心地召唤勇者啦~"));
            run.Click("okBtn");
            Assert.False(BaseMonoBehaviour.main.callPanel.gameObject.activeSelf);
            Assert.True(BaseMonoBehaviour.main.rechargePanel.gameObject.activeSelf);
            Assert.False(run.Sent("socket Tavern.start"));
        }
    }

    [Fact]
    public void GiftsClaimOnlyWhenReady()
    {
        using (GameRun run = Open())
        {
            CallPanel panel = BaseMonoBehaviour.main.callPanel;
            Assert.True(panel.dailyBtn.isEnabled);
            Assert.False(panel.weekendBtn.isEnabled);
            Assert.False(panel.chargeBtn.isEnabled);
            Assert.True(panel.toChargeBtn.activeSelf);
            Assert.False(panel.allBtn.gameObject.activeSelf);
            // Only the daily gift is ready. The weekend and charge gifts are disabled with a link
            // to recharge, and the everyone gift stays hidden at 14 of 15.
            Assert.True(run.Shows("callPanel/allDescTxt: 当前14/15"));
            run.Click("dailyBtn");
            Assert.True(run.Until(() => run.Sent("socket Tavern.gift {\"type\":\"daily\"}")));
            Assert.True(run.UntilShows("awardGivePanel/grid/item0/countTxt: x2"));
            Assert.True(run.Shows("item0/nameTxt: [00e4ff]召唤卷轴[-]"));
            Assert.False(panel.dailyBtn.gameObject.activeSelf);
            // After claiming, the daily button is hidden and the claimed label under the daily
            // text is shown.
            Assert.True(panel.dailyTxt.transform.Find("getTxt").gameObject.activeSelf);
        }
    }

    [Fact]
    public void ExchangeListShowsCountsAndTimeAndExchanges()
    {
        using (GameRun run = Open())
        {
            CallPanel panel = BaseMonoBehaviour.main.callPanel;
            Assert.True(run.UntilShows("newHero1/limitTxt: 已兑换1次"));
            Assert.True(run.Shows("newHero1/nameTxt: [d200ff]冰霜法师[-]"));
            Assert.True(run.Shows("newHero2/priceTxt: 300"));
            // The second hero is listed at 300 but cannot be exchanged, and the third slot is
            // hidden.
            Assert.False(panel.newHero2.exchangeBtn.isEnabled);
            Assert.False(panel.newHero3.gameObject.activeSelf);
            // The countdown label is matched against a template whose {t} holds the time, starting
            // from 16:00:00.
            Assert.True(run.ShowsCountdown("actTimeTxt: 活动倒计时:[FF0000] {t}结束", "16:00:00"));
            Assert.True(panel.tipNum.gameObject.activeSelf);
            run.Click("newHero1/exchangeBtn");
            Assert.True(run.Until(() => run.Sent("socket Tavern.exchange {\"sysid\":1006}")));
            Assert.True(run.UntilShows("newHero1/limitTxt: 已兑换2次"));
            Assert.True(run.Shows("showPanel/hero/nameTxt: [d200ff]冰霜法师[-]"));
            // The second exchange reaches this hero's limit, so its button is disabled afterwards.
            Assert.False(panel.newHero1.exchangeBtn.isEnabled);
            // The everyone gift opens once the all-server count reaches 15, here passing it.
            Assert.True(panel.allBtn.gameObject.activeSelf && panel.allBtn.isEnabled);
        }
    }

    [Fact]
    public void BatchRevealsOneByOneEachTopHeroAfterTheLastLightThenCountsTheSouls()
    {
        using (GameRun run = Open())
        {
            run.Click("goldBtn2");
            run.Click("okButton");
            // This data's ten-draw result holds four heroes in the grid.
            Assert.True(run.Until(() => BaseMonoBehaviour.main.callPanel.showPanel.grid.transform.childCount == 4));
            RecuitShowHeroItem[] items = BaseMonoBehaviour.main.callPanel.showPanel.grid.GetComponentsInChildren<RecuitShowHeroItem>();
            // The first item is shown at once, and the next waits behind the burst for the first
            // top hero.
            Assert.True(Revealed(items[0]) && !Revealed(items[1]));
            Assert.True(run.UntilShows(Light));
            // Only the revealed top hero is marked NEW.
            Assert.True(Revealed(items[1]) && items[1].newTxt.gameObject.activeSelf && !items[0].newTxt.gameObject.activeSelf);
            Assert.False(Revealed(items[2]));
            Assert.True(run.UntilShows("superLight/hero/nameTxt: [ff8c26]雷霆战神[-]"));
            // The third item, also a top hero, waits for its own burst; the fourth has no burst
            // and is revealed after it.
            Assert.True(Revealed(items[2]) && !Revealed(items[3]));
            Assert.True(run.Until(() => Revealed(items[3])));
            Assert.False(run.Shows("superLight/hero/nameTxt"));
            // When the reveal finishes, the soul total gained is counted up to 100.
            Assert.True(run.UntilShows("showPanel/summonTxt: 100"));
        }
    }

    [Fact]
    public void ClickShowsAllAtOnceAndThenCloses()
    {
        using (GameRun run = Open())
        {
            RecuitShowPanel show = BaseMonoBehaviour.main.callPanel.showPanel;
            run.Click("coinBtn2");
            Assert.True(run.Until(() => show.gameObject.activeSelf));
            run.Click("black");
            // A click on the backdrop reveals every item within one frame, skipping the bursts.
            EngineHost.Frame();
            RecuitShowHeroItem[] items = show.grid.GetComponentsInChildren<RecuitShowHeroItem>();
            Assert.Equal(4, items.Length);
            Assert.True(Revealed(items[1]) && Revealed(items[2]) && Revealed(items[3]));
            run.Click("black");
            run.Click("black");
            // Two more clicks close the result panel, and after four seconds the soul total reads
            // 260.
            Assert.False(show.gameObject.activeSelf);
            EngineHost.Run(4f);
            Assert.True(run.Shows("callPanel/summonSoulTxt: 260"));
        }
    }

    [Fact]
    public void SingleTopHeroBurstsOnce()
    {
        using (GameRun run = Open("summon-one"))
        {
            run.Click("goldBtn1");
            Assert.True(run.UntilShows(Light));
            Assert.True(run.Shows("showPanel/hero/newTxt: NEW"), EngineHost.Look());
            // The burst lasts 2.5 seconds and plays once.
            EngineHost.Run(3f);
            Assert.False(run.Shows(Light));
        }
    }
}
