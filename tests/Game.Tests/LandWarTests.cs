using UnityEngine;
using Xunit;

/// <summary>
/// The land war: the battlefield of one land and its popups, from the main screen's menu.
/// </summary>
public class LandWarTests
{
    private static LandWarData LandWar
    {
        get { return UnitySingleton<DataManager>.Instance.landWar; }
    }

    private static GameRun EnterLand(params string[] data)
    {
        GameRun run = new GameRun(data);
        run.Enter();
        run.Click("LandWarPanel");
        Assert.True(run.UntilShows("落日矿山"), "no land\n" + EngineHost.Look());
        return run;
    }

    [Fact]
    public void BattlefieldShowsTheLandAndAFightAndClearsTheCooldown()
    {
        using (GameRun run = EnterLand())
        {
            Assert.True(run.Shows("LandWarPanel/leftMineralTxt: 采矿 35%"));
            Assert.True(run.Shows("LandWarPanel/rightRankTxt: [00ff00]我方骑士团(第2)[-]"));
            Assert.True(run.Shows("LandWarPanel/endTimeTxt: 结束时间：00:30:00"));
            Assert.True(run.Shows("mineralList8/ownerTxt: ☆LX☆勇者"));
            Assert.False(run.Shows("mineralList6/"));
            run.Click("mineralList7");
            Assert.True(run.UntilShows("(战斗胜利)"));
            Assert.True(run.Sent("socket UnionWar.fire {\"pos\":1}"));
            Assert.True(run.UntilShows("mineralList7/hurtTxt: [ff0000]勇者攻击-80[-]"));
            Assert.True(run.Shows("warCdTxt: 冷却时间：01:00"));
            run.Click("black");
            run.Click("warCdBtn");
            Assert.True(run.Shows("本次清除CD需要20彩钻(优先消耗钻石)"));
            run.Click("okButton");
            Assert.True(run.Until(() => LandWar.landInfo.fire_cd == 0 && run.Sent("socket UnionWar.clearcd")));
            Assert.True(run.Shows("warCdTxt: 冷却时间：00:00"));
            LandWar.landInfo.fire_cd = UnitySingleton<DataManager>.Instance.role.local_time - 5;
            EngineHost.Run(1.1f);
            Assert.False(run.Shows("warCdBtn"));
            Assert.True(run.UntilShows("您所在骑士团可占领地已达上限", 7));
            Assert.True(run.Shows("☆KT☆狂涛的雷霆占领了1号矿"));
            Assert.True(run.Shows("leftMineralTxt: 采矿 36%"));
            run.Click("LandWarPanel/closeBtn");
            Assert.True(run.Until(() => run.Sent("socket UnionWar.leaveland") && run.Shows("Index/indexPanel/nameTxt")));
            run.Click("LandWarPanel");
            Assert.True(run.UntilShows("mineralList7/hpTxt: 耐力 500/500"));
        }
    }
}
