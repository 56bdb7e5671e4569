/*
 * Drives the tavern's forge, breakdown and hero-hold screens through a GameRun. Each test clicks
 * named UI objects and then checks three things: the rendered label text, the socket messages
 * recorded as sent, and whether panels are active. The forge tests share OpenForge, which enters
 * the game, opens the tavern, waits for it to load and then opens the forge. Optional data
 * directory names passed to GameRun pick other starting data, such as a low-level player or a full
 * hold area. Each run is disposed by its using block.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Equipment forging and breakdown, and the tavern.
/// </summary>
public class MergeTests
{
    /// <summary>
    /// Read from the singleton on every access, so it always reflects the run currently open rather
    /// than an earlier one.
    /// </summary>
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    /// <summary>
    /// The tier must match the popup text that the chosen data opens on. The standard data opens on
    /// the default tier, while the low-level data passes its own. dataDirs is forwarded unchanged,
    /// so with none given GameRun uses its default data.
    /// </summary>
    private static GameRun OpenForge(string tier = "中级打造", params string[] dataDirs)
    {
        GameRun run = new GameRun(dataDirs);
        run.Enter();
        run.Click("TavernPanel");
        // The free-refresh label is the sign that the tavern panel has loaded; the forge button is
        // clicked only after it appears.
        Assert.True(run.UntilShows("本次免费"));
        run.Click("mergyBtn");
        Assert.True(run.UntilShows("label Index/mergePanel1/popTxt: " + tier));
        return run;
    }

    [Fact]
    public void ForgeShowsTierMaterialsLuckAndLogThenForgesWithAndWithoutDragonStone()
    {
        using (GameRun run = OpenForge())
        {
            // Before any forge, the standard data shows the third material at 3 of 4 and the
            // dragon stone at 0 of 1, both in red colour tags, and the red luck bar at 45 of 100.
            Assert.True(run.Shows("composeItem3/countTxt: [FF0000]3/4"));
            Assert.True(run.Shows("stoneTxt: [FF0000]0/1"));
            Assert.True(run.Shows("progressTxt: [ff0808]红色:45/100[-]"));
            Assert.True(run.Shows("tipTxt: [00ff00]风之子[-]打造出了"));
            run.Click("composeBtn");
            // Holding no dragon stone does not block the forge; a notice says this one is made
            // without a stone, and the compose still goes out.
            Assert.True(run.Shows("龙石数量不足，本次为无龙石打造"));
            Assert.True(run.Until(() => run.Shows("awardPanel/cpiTxt: 战力:1420")));
            // luckly is 1 even with no stone held, because the stone box starts ticked. Unticking
            // it through gouStoneBox below makes the next compose send 0. This forge raises the
            // luck bar from 45 to 60.
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.compose {\"type\":1,\"level\":2,\"luckly\":1}")));
            Assert.True(run.Shows("progressTxt: [ff0808]红色:60/100[-]"));
            Assert.True(BaseMonoBehaviour.main.mergePanel1.tipSign.gameObject.activeSelf);
            run.Click("awardPanel/closeBtn");
            run.Click("gouStoneBox");
            // The armour toggle changes type from 1 to 2, while level stays 2 because the tier is
            // unchanged.
            run.Click("armorToggle");
            run.Click("composeBtn");
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.compose {\"type\":2,\"level\":2,\"luckly\":0}")));
            // Choosing the lower tier through the popup updates the label at once.
            run.Type("popupList", "初级打造");
            Assert.True(run.Shows("popTxt: 初级打造"));
        }
    }

    [Fact]
    public void ForgeMaterialGuideAndDragonStoneExchange()
    {
        using (GameRun run = OpenForge())
        {
            run.Click("addBtn1");
            Assert.True(run.Shows("guidePanel/descTxt: 冒险副本掉落\\n商城购买"));
            run.Click("guidePanel/closeBtn");
            run.Click("exchangeBtn");
            Assert.True(run.Shows("stone1/costTxt: [d200ff]一阶龙石[-][00FF00]4/3[-]"));
            run.Click("stone1/exchangeBtn");
            Assert.True(run.UntilShows("stoneTxt: [00FF00]1/1"));
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.composeexchange {\"id\":1}")));
            Assert.True(run.Shows("stone1/costTxt: [d200ff]一阶龙石[-][FF0000]1/3[-]"));
        }
    }

    [Fact]
    public void ForgeBelowTheExchangeLevelListsOnlyTheFirstTierAndKeepsTheExchangeShut()
    {
        using (GameRun run = OpenForge("初级打造", "forge-low"))
        {
            // Below the exchange level, the popup holds only the first tier, and the exchange
            // button is disabled with a level notice.
            Assert.Equal(new[] { "初级打造" }, BaseMonoBehaviour.main.mergePanel1.popupList.items.ToArray());
            Assert.True(run.Shows("exchangeTxt: 10级开放"));
            Assert.True(run.Shows("button Index/mergePanel1/exchangeBtn (disabled)"));
        }
    }

    [Fact]
    public void BreakdownNeedsAPickThenPreviewsAndConfirms()
    {
        using (GameRun run = OpenForge())
        {
            Assert.True(run.Shows("countTxt1: (1)"));
            // Ticking gouBlueBox and running the automatic pick selects equipment by rule. That
            // sends type 0 with the value "1,3", and the preview lists one orange and one red
            // piece together with the materials they yield.
            run.Click("gouBlueBox");
            run.Click("autoBtn");
            Assert.True(run.UntilShows("将分解: [ff8026]橙色装备[-]x1,[ff0808]红色装备[-]x1"));
            // op 0 asks only for a preview; the same message with op 1 performs the breakdown, as
            // the manual path below shows.
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.decompose {\"type\":0,\"value\":\"1,3\",\"op\":0}")));
            Assert.True(run.Shows("获得: [01e402]精铁[-]x15,[00e4ff]皮革[-]x6,[d200ff]魔晶[-]x2"));
            run.Click("Dialog/cancelBtn");
            run.Click("decomposeBtn");
            // A manual breakdown with nothing selected stops at this prompt and sends nothing.
            Assert.True(run.Shows("请选择至少一个装备"));
            run.Click("grid/e5");
            run.Click("grid/e4");
            run.Click("decomposeBtn");
            Assert.True(run.UntilShows("将分解: "));
            // The manual pick sends type 1, with the clicked ids joined in click order, so
            // clicking e5 then e4 gives "e5,e4".
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.decompose {\"type\":1,\"value\":\"e5,e4\",\"op\":0}")));
            run.Click("Dialog/okBtn");
            // Confirming the dialog resends the identical selection with op 1.
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.decompose {\"type\":1,\"value\":\"e5,e4\",\"op\":1}")));
        }
    }

    [Fact]
    public void TavernExchangesHoldsBuysASlotAndRefreshes()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("TavernPanel");
            Assert.True(run.UntilShows("hero1/nameTxt: [d200ff]圣骑士[-]"));
            Assert.True(run.Shows("hero4/statusTxt: [ff0000]暂留中[-]"));
            // The hold timer may have ticked once since the data loaded, so both 02:00:00 and
            // 01:59:xx are accepted.
            Assert.Matches(@"KeepScroll1/timeTxt: (02:00:00|01:59:\d\d)", EngineHost.Look());
            Assert.True(run.Shows("soulTxt: 1800"));
            run.Click("hero1/heroBox");
            Assert.True(run.Shows("cardPanel/nameTxt: [d200ff]圣骑士[-]"));
            run.Click("cardPanel/closeBtn");
            run.Click("hero1/changeBtn");
            // The exchange price is 1200 souls against the 1800 held, which leaves 600 once the
            // server reply is applied.
            Assert.True(run.Shows("是否使用[01F0F3]1200[-]勇者之魂兑换[d200ff]圣骑士[-]？"));
            run.Click("Dialog/okBtn");
            Assert.True(run.UntilShows("hero1/statusTxt: [00ff00]已兑换[-]"));
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.exchangeHero {\"uid\":1001}")));
            Assert.True(run.Shows("soulTxt: 600"));
            run.Click("hero2/keepBtn");
            // Holding hero 2 starts a four-hour countdown in the second hold slot; the pattern
            // again allows one tick.
            Assert.True(run.Until(() => System.Text.RegularExpressions.Regex.IsMatch(EngineHost.Look(), @"KeepScroll2/timeTxt: (04:00:00|03:59:\d\d)")));
            run.Click("KeepScroll2");
            Assert.Matches(@"disTxt: 该勇者将在(04小时00分00|03小时59分\d\d)秒后消失", EngineHost.Look());
            run.Click("okPanel/okBtn");
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.exchangeNegotiate {\"id\":1}")));
            run.Click("KeepScroll3");
            // The third slot is not yet owned, so clicking it offers to buy it for 50. After
            // buyRoom is sent, the reply raises buyNum to 1.
            Assert.True(run.Shows("您要花费50彩钻(优先消耗钻石)购买暂留位么？"));
            run.Click("DiamondsDialog/okButton");
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.buyRoom")));
            Assert.True(run.Until(() => Data.recuit.buyNum == 1));
            run.Click("freshBtn");
            // The first refresh is free and leaves 0 of 2 free refreshes; the next one asks for
            // 10.
            Assert.True(run.UntilShows("countTxt: 本次免费：0/2"));
            run.Click("freshBtn");
            Assert.True(run.Shows("您要花费10彩钻(优先消耗钻石)刷新么？"));
        }
    }

    [Fact]
    public void TavernHoldAreaFullOnceEverySlotIsBought()
    {
        using (GameRun run = new GameRun("data-tavern-full"))
        {
            run.Enter();
            run.Click("TavernPanel");
            Assert.True(run.UntilShows("本次免费"));
            run.Click("KeepScroll3");
            // In this data every hold slot is already bought, so the third slot shows the full
            // notice instead of a purchase offer.
            Assert.True(run.Shows("暂留区已达到最大数量。"));
        }
    }
}
