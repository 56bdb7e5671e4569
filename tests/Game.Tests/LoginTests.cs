/*
 * Covers the login scene up to entering the game: debug and SDK login, the queue, the server list,
 * the notice board, role creation and the config sync on entering. Tests either type into the
 * login form themselves or use run.Login and run.Enter to get past it. They then check labels,
 * requests and scene names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Login, the queue, the server list, the notice board, role creation and entering the game.
/// </summary>
public class LoginTests
{
    [Fact]
    public void DebugLoginNeedsUserAndChannel()
    {
        using (GameRun run = new GameRun())
        {
            // The debug form exists only once debugObj has been created, so the test waits for it.
            Assert.True(run.Until(() => EngineHost.Find("debugObj") != null));
            run.Type("username", "bob");
            run.Type("password", "");
            // An empty password counts as a missing channel, so nothing at all is sent over http.
            run.Click("debugBtn");
            Assert.True(run.Shows("用户名或渠道为空！"));
            Assert.False(run.Sent("http"));
        }
    }

    [Fact]
    public void SdkLoginWhenDebugIsOff()
    {
        using (GameRun run = new GameRun())
        {
            // With GameDebug off, typing a name logs in through the SDK, which fetches the server
            // list for that name by GET or POST.
            GlobalTools.GameDebug = false;
            run.Type("username", "carol");
            Assert.True(run.Until(() => run.Sent("http GET /Tool_Version/getServers/pf/braleza/name/carol") || run.Sent("http POST /Tool_Version/getServers/pf/braleza/name/carol")));
            Assert.True(BralezaSDK.isLogin);
            Assert.Equal("carol", UnitySingleton<GameManager>.Instance.loginMsg.userName);
            Assert.True(run.UntilShows("勇者之地"));
        }
    }

    [Fact]
    public void QueueShowsHowManyAreAhead()
    {
        using (GameRun run = new GameRun("queue"))
        {
            Assert.True(run.Until(() => EngineHost.Find("debugObj") != null));
            run.Type("username", "bob");
            run.Type("password", "braleza");
            run.Click("debugBtn");
            // The queue data set puts 120 players ahead and keeps the waiting panel up.
            Assert.True(run.UntilShows("前面人数: 120"));
            Assert.NotNull(GameRun.Get<WaitingPanel>());
        }
    }

    [Fact]
    public void ServerListChoiceAndEntry()
    {
        using (GameRun run = new GameRun())
        {
            run.Login();
            Assert.True(run.Shows("勇者之地"));
            run.Click("selectBtn");
            Assert.True(run.Shows("星辰之海"));
            // The first server in the full list is under maintenance and only shows a tip.
            // Choosing the player's own server enables goBtn and sets GamePort to the local
            // server's socket port.
            run.Click("allList/grid/serverItem(Clone)");
            Assert.True(run.Shows("服务器维护中，请稍后再来"));
            run.Click("selfList/grid/serverItem(Clone)");
            Assert.True(run.Until(() => GameRun.Get<ServerSelectPanel>().goBtn.isEnabled));
            Assert.Equal(run.Server.SocketPort, GlobalTools.GamePort);
            run.Click("goBtn");
            // Entering sends getUid for bob, then the logins request, and loads the Index scene
            // with uid 10001.
            Assert.True(run.Until(() => run.Sent("socket Role.getUid {\"uid\":\"bob\"}") && run.Sent("socket Role.logins")));
            Assert.True(run.Until(() => run.Scene == "Index"));
            Assert.Equal("10001", UnitySingleton<DataManager>.Instance.role.uid);
        }
    }

    [Fact]
    public void NoticeBoardShowsTheNotices()
    {
        using (GameRun run = new GameRun())
        {
            run.Login();
            Assert.True(run.Until(() => GameRun.Get<NoticePanel>() != null));
            NoticePanel notice = GameRun.Get<NoticePanel>();
            Assert.True(run.Shows("更新时间"));
            run.Click("btn1");
            Assert.Contains("[ffff00]版本", notice.noticeItem.titleTxt.text);
            run.Click("closeBtn");
            // The panel is removed only after a frame, so one frame runs before the test checks
            // that it is gone.
            EngineHost.Frame();
            Assert.Null(GameRun.Get<NoticePanel>());
        }
    }

    [Fact]
    public void NewPlayerSeesTheMovieThenCreatesTheRole()
    {
        using (GameRun run = new GameRun("data-new"))
        {
            run.Login();
            run.Click("goBtn");
            // For a new player the movie plays before the create panel appears, and it is hidden
            // once the panel shows.
            Assert.True(run.Until(() => GameRun.Get<LoginMain>().movie.gameObject.activeSelf));
            Assert.Null(GameRun.Get<CreatePanel>());
            Assert.True(run.Until(() => GameRun.Get<CreatePanel>() != null));
            Assert.False(GameRun.Get<LoginMain>().movie.gameObject.activeSelf);
            run.Type("nameInput", "Anna");
            run.Click("okBtn");
            Assert.True(run.Until(() => run.Scene == "Index"));
            Assert.Equal("Anna", UnitySingleton<DataManager>.Instance.role.role_name);
        }
    }

    [Fact]
    public void EnteringSyncsTheConfigTables()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // Entering fetches the config tables over http; the checks read one value from each of
            // several tables.
            Assert.True(run.Until(() => run.Sent("http GET /Tool_Cache/config")));
            Assert.Equal(12, UnitySingleton<DataManager>.Instance.role.level);
            hero_info hero = (hero_info)CacheData.Instance.HeroList[1001];
            Assert.Equal("圣骑士", hero.name);
            Assert.Equal(5, CacheData.Instance.LoadingTipsList.Count);
            Assert.Equal(2, CacheData.Instance.getCollectInfoByChapter(1).Count);
        }
    }
}
