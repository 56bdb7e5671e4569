/*
 * Covers the nation war map and a city's battlefield, following the same GameRun pattern as the
 * nation tests: click by object path, then check labels, panel states, data fields and sent
 * requests. SentCount turns the yes-or-no Sent into a count, so a test can tell a single request
 * from a repeat. EnterCity brings a run onto the battlefield of city 2 for the tests that start
 * there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The nation war: the city markers of the war map, and a city's battlefield.
/// </summary>
public class LeagueWarTests
{
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    private static IndexMain Main
    {
        get { return BaseMonoBehaviour.main; }
    }

    /// <summary>
    /// Counts every recorded request that starts with the given text, compared ordinally, so
    /// "socket League.combatWar" counts each attack whatever its body; it returns 0 when Sent finds
    /// none.
    /// </summary>
    private static int SentCount(GameRun run, string request)
    {
        return run.Sent(request) ? run.Server.Requests.Count(r => r.StartsWith(request, System.StringComparison.Ordinal)) : 0;
    }

    /// <summary>
    /// Opens the war map from the main menu and enters the fight of the city Qingshi (id 2).
    /// </summary>
    private static void EnterCity(GameRun run)
    {
        run.Enter();
        run.Click("LeagueWarPanel");
        // The markers exist only after the war info has come back, so the wait is on the object
        // city2.
        Assert.True(run.Until(() => EngineHost.Find("city2") != null), EngineHost.Look());
        run.Click("city2/clickSign");
        run.Click("warOkPanel/okBtn");
        Assert.True(run.Until(() => Main.leagueWarPanel.battle.gameObject.activeSelf));
    }

    [Fact]
    public void CityMarkersShowTheFightsAndEnterACity()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LeagueWarPanel");
            Assert.True(run.Until(() => EngineHost.Find("city3") != null));
            LeagueCityPoint capital = EngineHost.Find("city1").GetComponent<LeagueCityPoint>();
            Assert.Equal("capital1", capital.pointSign.spriteName);
            // The capital's clickSign is hidden, so the capital cannot be entered.
            Assert.False(capital.clickSign.activeSelf);
            LeagueCityPoint city = EngineHost.Find("city2").GetComponent<LeagueCityPoint>();
            Assert.Equal("citymark2fight", city.pointSign.spriteName);
            Assert.True(city.fightSign.activeSelf);
            run.Click("city2/clickSign");
            Assert.True(run.Shows("warOkPanel/tipTxt: 是否进入青石城的战场？"));
            run.Click("warOkPanel/cancelBtn");
            Assert.False(Main.leagueWarPanel.warOkPanel.gameObject.activeSelf);
            run.Click("city2/clickSign");
            run.Click("warOkPanel/okBtn");
            Assert.True(run.UntilShows("warItem/cityTxt: 青石城"));
            // Exactly one enterWar was sent, because the cancelled dialog sent nothing.
            Assert.Equal(1, SentCount(run, "socket League.enterWar {\"id\":2}"));
            run.Click("battle/returnBtn");
            Assert.True(run.Until(() => !Main.leagueWarPanel.battle.gameObject.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket League.leavewar {\"id\":2}")));
            // Returning sends leavewar and fetches the war info again; this is the second
            // getWarInfo after the one sent when the map opened.
            Assert.True(run.Until(() => SentCount(run, "socket League.getWarInfo") == 2));
        }
    }

    /// <summary>
    /// The leaguewar-auto data has auto play on, so a marker click shows the stop-auto tip and
    /// opens no dialog.
    /// </summary>
    [Fact]
    public void CityMarkerIsRefusedWhileAutoIsOn()
    {
        using (GameRun run = new GameRun("leaguewar-auto"))
        {
            run.Enter();
            run.Click("LeagueWarPanel");
            Assert.True(run.Until(() => EngineHost.Find("city2") != null));
            run.Click("city2/clickSign");
            Assert.True(run.Shows("需要先停止挂机才能手动操作"));
            Assert.False(Main.leagueWarPanel.warOkPanel.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Before the first attack, the score and skill buttons refuse with tips.
    /// </summary>
    [Fact]
    public void BattlefieldAttacksInspiresBuysFlagsAndShowsTheTopFive()
    {
        using (GameRun run = new GameRun())
        {
            EnterCity(run);
            Assert.True(run.Shows("rankAvatar1/nameTxt: [00e4ff]沙漠之狐[-]"));
            Assert.True(run.Shows("rankAvatar2/scoreTxt: 380积分"));
            Assert.True(run.Shows("rankAvatar3/leagueTxt: [ff3c3c]蜀[-]"));
            Assert.False(Main.leagueWarPanel.battle.rankAvatar4.gameObject.activeSelf);
            Assert.True(run.Shows("gradeTxt: 百夫长"));
            Assert.True(run.Shows("needTxt: 到下个军阶还需功勋1800"));
            Assert.True(run.Shows("restTxt: 国战次数：1"));
            Assert.True(run.Shows("WarPlayer20011/heroNameTxt: [00e4ff]沙漠之狐[-]"));
            run.Click("battle/scoreBtn");
            Assert.True(run.Shows("抢夺时间未到"));
            run.Click("battle/skillBtn");
            Assert.True(run.Shows("现在还不能放必杀"));

            run.Click("battle/atkBtn");
            Assert.True(run.UntilShows("国战积分+10"));
            Assert.True(run.Until(() => run.Sent("socket League.combatWar {\"id\":2}")));
            Assert.True(run.Shows("restTxt: 国战次数：0"));
            Assert.True(run.Shows("winPanel/resTxt: 获得 [01e402]金币[-]x200 [d200ff]功勋[-]x10"));
            // The attack pays 10 merit, so the remaining need drops from 1800 to 1790. The attack
            // count falls from 1 to 0, so a second attack is refused.
            Assert.True(run.Shows("needTxt: 到下个军阶还需功勋1790"));
            Assert.True(run.UntilShows("warItem/attackTxt: [ff3c3c]进攻方[-]击杀：14"));
            Assert.True(run.Shows("WarPlayer20002/heroNameTxt: [ff8c26]风之子[-]"));
            Assert.True(run.Shows("showTxt: 大家一起冲，拿下这座城！"));
            run.Click("battle/atkBtn");
            Assert.True(run.Shows("您的攻击次数已用完"));

            run.Click("battle/skillBtn");
            Assert.True(run.UntilShows("国战积分+30"));
            Assert.True(run.Until(() => run.Sent("socket League.superWar {\"id\":2}")));
            Assert.True(run.Shows("skillTxt: 0/5"));

            run.Click("battle/aliveBtn");
            Assert.True(run.Shows("鼓舞需要花费20彩钻(优先消耗钻石)"));
            run.Click("okButton");
            Assert.True(run.UntilShows("moraleTxt: 当前士气120,伤害+10%"));

            run.Click("battle/buyFlagBtn");
            Assert.True(run.Shows("购买5个[D800FF]战斗旗帜[FFFFFF]需要花费50彩钻(优先消耗钻石)今日还可购买[FFFF00]2 [FFFFFF]次"));
            run.Click("okButton");
            Assert.True(run.UntilShows("flagNumTxt: [D800FF]战斗旗帜:[FFFFFF]  5"));
            // Buying flags leaves life_num at 1, and the next attack sends a second combatWar.
            Assert.Equal(1, Data.leagueWar.life_num);
            run.Click("battle/atkBtn");
            Assert.True(run.Until(() => SentCount(run, "socket League.combatWar") == 2));
        }
    }

    [Fact]
    public void BattlefieldPlacesAPlayerInAnyFreePlace()
    {
        using (GameRun run = new GameRun())
        {
            EnterCity(run);
            WarPlayerItem last = Main.leagueWarPanel.battle.leftShow[3];
            // Each entry places the one attacker again at random; the last place is one of four.
            for (int i = 1; i < 40 && !last.gameObject.activeSelf; i++)
            {
                // Each pass waits until cityInfo no longer equals the value read before the click,
                // so the next click starts only after that placement. There are up to 40
                // placements in all; if each one picks uniformly among four places, every one
                // misses the last place about once in 100,000 runs.
                LeagueWarData.CityInfo before = Data.leagueWar.cityInfo;
                run.Click("city2/clickSign");
                run.Click("warOkPanel/okBtn");
                Assert.True(run.Until(() => Data.leagueWar.cityInfo != before));
            }
            Assert.True(last.gameObject.activeSelf);
        }
    }
}
