/*
 * Exercises the mystery realm: dice rolls on the board, and the dig, fight and story events a roll
 * lands on. It also covers floor selection, and the auto-run with its report and VIP gate. Open
 * enters the game, opens the realm and waits for a given text, which defaults to the first floor's
 * name. It passes the current screen dump as the failure message, so a failed wait shows what was
 * on screen. Tests then assert on sent Rich.* socket messages and on the active state of the
 * Panel's sub-panels.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The mystery realm: the dice board and its events, the floors, the auto-run and its report.
/// </summary>
public class MysteryTests
{
    /// <summary>
    /// Read fresh on each access so that it points at the current run's panel.
    /// </summary>
    private static MysteryPanel Panel
    {
        get { return BaseMonoBehaviour.main.mysteryPanel; }
    }

    /// <summary>
    /// With no data name the default GameRun data is used. The cleared-floor data opens on the
    /// boss-defeat dialog instead of the floor name, so its test passes that text as shows.
    /// </summary>
    private static GameRun Open(string data = null, string shows = "mysteryPanel/nameTxt: 幽暗森林")
    {
        GameRun run = data == null ? new GameRun() : new GameRun(data);
        run.Enter();
        run.Click("MysteryPanel");
        Assert.True(run.UntilShows(shows), EngineHost.Look());
        return run;
    }

    [Fact]
    public void DiceBoardRollsWalksToTheCellsEventAndBuysARoll()
    {
        using (GameRun run = Open())
        {
            Assert.True(run.Shows("descTxt1: [01e402]力量之石[-]\\n数量：1~3"));
            Assert.True(run.Shows("mysteryPanel/goldTxt: 10"));
            Assert.True(run.Shows("mysteryPanel/percentTxt: 进度：0%"));
            run.Click("diceBtn");
            // The dice button stays disabled while the roll plays out. It is enabled again once
            // the walk ends in the dig event, with progress moved from 0% to 18%.
            Assert.True(run.UntilShows("diceBtn (disabled)"));
            // The free roll sends id 0; the bought roll below sends id 1 after its 10-diamond
            // confirmation.
            Assert.True(run.Until(() => run.Sent("socket Rich.play {\"id\":0}")));
            Assert.True(run.Until(() => Panel.digPanel.gameObject.activeSelf));
            Assert.True(run.Shows("mysteryPanel/percentTxt: 进度：18%"));
            Assert.False(run.Shows("diceBtn (disabled)"));
            run.Click("goldBtn");
            Assert.True(run.Shows("dicePanel/descTxt: 花费10彩钻购买一次骰子并投出？"));
            run.Click("dicePanel/okBtn");
            Assert.True(run.Until(() => run.Sent("socket Rich.play {\"id\":1}")));
        }
    }

    [Fact]
    public void ClearedFloorAsksToGoOnToTheNextFloor()
    {
        // The cleared data opens on the boss-defeat dialog. Accepting it enters floor id 2, the
        // same message that picking the second floor item sends below.
        using (GameRun run = Open("data-realm-cleared", "msgTxt: 您已经顺利把幽暗森林的BOSS干掉了"))
        {
            run.Click("Dialog/okBtn");
            Assert.True(run.Until(() => run.Sent("socket Rich.enter {\"id\":2}")));
        }
    }

    [Fact]
    public void DigSwingsTheHoeThenTellsWhatWasFound()
    {
        using (GameRun run = Open())
        {
            run.Click("diceBtn");
            // Both conditions are waited for, because the OK button becomes usable only after the
            // dig panel has finished appearing.
            Assert.True(run.Until(() => Panel.digPanel.gameObject.activeSelf && Panel.digPanel.okBtn.isEnabled));
            run.Click("digPanel/okBtn");
            // Right after the click nothing has been sent; the event goes out only once the hoe
            // swing has played.
            Assert.False(run.Sent("socket Rich.event"));
            Assert.True(run.Until(() => run.Sent("socket Rich.event {\"params\":0}")));
            // The find message must appear within half a second of the event reply, and the coin
            // total is updated with it.
            Assert.True(run.UntilShows("digPanel/talkTxt: 挖到了3块力量之石！", 0.5f));
            Assert.True(run.Shows("coinTxt: 20500"));
            // The dig panel closes by itself within two seconds, without another click.
            Assert.True(run.Until(() => !Panel.digPanel.gameObject.activeSelf, 2));
        }
    }

    [Fact]
    public void FloorSelectListsTenFloorsInOrderAndKeepsLockedFloorsShut()
    {
        using (GameRun run = Open())
        {
            run.Click("freshBtn");
            // Ten floors are listed, numbered 1 to 10 by item index 0 to 9, so item n shows floor
            // n+1.
            Assert.True(run.Shows("floorItem0/floorTxt: 第1层"));
            Assert.True(run.Shows("floorItem9/floorTxt: 第10层"));
            Assert.True(run.Shows("floorItem1/titleTxt: [01e402]生命之石[-]每次 2~4"));
            // Floor 4 is locked, because floor 3 has not been cleared.
            Assert.True(run.Shows("floorItem3 (disabled)"));
            run.Click("selectPanel/leftBtn");
            // Paging left from the first page gives an edge-of-world notice, and paging right past
            // the locked floor names the floor that must be cleared.
            Assert.True(run.UntilShows("已经到了世界的尽头了啊~", 2));
            run.Click("selectPanel/rightBtn");
            Assert.True(run.UntilShows("必须通关第3层，才能去下一层", 2));
            // Picking the second floor closes the selector and sends enter with id 2.
            run.Click("floorItem1");
            Assert.True(run.Until(() => !Panel.selectPanel.gameObject.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket Rich.enter {\"id\":2}")));
        }
    }

    [Fact]
    public void AutoRunWalksStepByStepThenContinuesResetsOrStops()
    {
        // The VIP data is needed, because without it the auto button shows the VIP warning instead
        // of the rule panel.
        using (GameRun run = Open("data-vip"))
        {
            run.Click("autoBtn");
            run.Click("autoRulePanel/ruleOkBtn");
            Assert.True(run.Until(() => run.Sent("socket Rich.autoplay")));
            // The auto-run reports its awards, then a report saying the next floor has been
            // reached, position 1 and the items gained.
            Assert.True(run.UntilShows("awardGivePanel"));
            Assert.True(run.UntilShows("descTxt: 勇者您已经到了下一层了"));
            Assert.True(run.Shows("positionNumTxt: 1"));
            Assert.True(run.Shows("ItemBox1/nameTxt: [01e402]力量之石[-]"));
            run.Click("continueBtn");
            // Continue enters floor 2 and hides the report. The later wait for the report to
            // return shows that the auto-run carries on by itself on the new floor.
            Assert.True(run.Until(() => run.Sent("socket Rich.enter {\"id\":2}") && !Panel.autoReportPanel.gameObject.activeSelf));
            Assert.True(run.Until(() => Panel.autoReportPanel.gameObject.activeSelf));
            run.Click("resetBtn");
            // Reset, once the dice are used up, ends with a no-dice notice and leaves the auto
            // panel closed.
            Assert.True(run.UntilShows("没有骰子了"));
            Assert.False(Panel.autoPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AutoRunWithoutTheVipCardWarnsAndLeadsToRecharge()
    {
        using (GameRun run = Open())
        {
            run.Click("autoBtn");
            Assert.True(run.Shows("desc1Txt: 需要成为[D9B300]萌神周卡会员[FFFFFF]才可以使用此功能哦"));
            // Without the weekly card nothing is sent; the warning's look button swaps the realm
            // panel for the recharge panel.
            Assert.False(run.Sent("socket Rich.autoplay"));
            run.Click("vipWarningPanel/lookBtn");
            Assert.False(Panel.gameObject.activeSelf);
            Assert.True(BaseMonoBehaviour.main.rechargePanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void FightDialogueRatesTheRiskThenStartsTheFight()
    {
        using (GameRun run = Open())
        {
            run.Click("RightBtn");
            Assert.True(run.UntilShows("monsterPanel/talkTxt: 站住！想过去先问问我的斧头！"));
            Assert.True(run.Shows("monsterPanel/descTxt: 风险评估：[ff0000]危险"));
            Assert.True(run.Shows("monsterPanel/nameTxt: [01e402]巨魔[-]"));
            run.Click("monsterPanel/okBtn");
            // The first OK only advances the dialogue and relabels the button to start the fight;
            // no event is sent until the second OK.
            Assert.True(run.Shows("monsterPanel/talkTxt: 那就来吧！"));
            Assert.True(run.Shows("monsterPanel/btnTxt: 开  战"));
            Assert.False(run.Sent("socket Rich.event"));
            run.Click("monsterPanel/okBtn");
            Assert.True(run.Until(() => run.Sent("socket Rich.event {\"params\":0}")));
            // The fight event is sent with params 0 and the monster panel is hidden.
            Assert.False(Panel.monsterPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void StoryDialogueStepsThroughItsLinesThenGoesOn()
    {
        using (GameRun run = Open())
        {
            run.Click("leftBtn");
            Assert.True(run.UntilShows("talkPanel/talkTxt: 勇者，前面的森林里住着一只巨魔。"));
            run.Click("talkPanel/okBtn");
            // The story has two lines, and each OK steps one; the button text changes to depart on
            // the last line, and only the OK after that sends the event.
            Assert.True(run.Shows("talkPanel/nameTxt: [FFFFFF]勇者[-]"));
            run.Click("talkPanel/okBtn");
            Assert.True(run.Shows("talkPanel/btnTxt: 出  发"));
            Assert.False(run.Sent("socket Rich.event"));
            run.Click("talkPanel/okBtn");
            Assert.True(run.Until(() => run.Sent("socket Rich.event {\"params\":0}")));
            Assert.False(BaseMonoBehaviour.main.talkPanel.gameObject.activeSelf);
        }
    }
}
