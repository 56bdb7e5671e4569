using UnityEngine;
using Xunit;

/// <summary>
/// The mystery realm: the dice board and its events, the floors, the auto-run and its report.
/// </summary>
public class MysteryTests
{
    private static MysteryPanel Panel
    {
        get { return BaseMonoBehaviour.main.mysteryPanel; }
    }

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
            Assert.True(run.UntilShows("diceBtn (disabled)"));
            Assert.True(run.Sent("socket Rich.play {\"id\":0}"));
            Assert.True(run.Until(() => Panel.digPanel.gameObject.activeSelf, 10));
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
            Assert.True(run.Until(() => Panel.digPanel.gameObject.activeSelf && Panel.digPanel.okBtn.isEnabled, 10));
            run.Click("digPanel/okBtn");
            Assert.False(run.Sent("socket Rich.event"));
            Assert.True(run.UntilShows("digPanel/talkTxt: 挖到了3块力量之石！", 5));
            Assert.True(run.Sent("socket Rich.event {\"params\":0}"));
            Assert.True(run.Shows("coinTxt: 20500"));
            Assert.True(run.Until(() => !Panel.digPanel.gameObject.activeSelf, 2));
        }
    }

    [Fact]
    public void FloorSelectListsTenFloorsInOrderAndKeepsLockedFloorsShut()
    {
        using (GameRun run = Open())
        {
            run.Click("freshBtn");
            Assert.True(run.Shows("floorItem0/floorTxt: 第1层"));
            Assert.True(run.Shows("floorItem9/floorTxt: 第10层"));
            Assert.True(run.Shows("floorItem1/titleTxt: [01e402]生命之石[-]每次 2~4"));
            Assert.True(run.Shows("floorItem3 (disabled)"));
            run.Click("selectPanel/leftBtn");
            Assert.True(run.UntilShows("已经到了世界的尽头了啊~", 2));
            run.Click("selectPanel/rightBtn");
            Assert.True(run.UntilShows("必须通关第3层，才能去下一层", 2));
            run.Click("floorItem1");
            Assert.True(run.Until(() => !Panel.selectPanel.gameObject.activeSelf));
            Assert.True(run.Sent("socket Rich.enter {\"id\":2}"));
        }
    }
}
