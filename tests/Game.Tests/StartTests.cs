/*
 * Checks start-up from the DownLoad scene: the boot settings, the one-time splash before the debug
 * login, and the preloading scene's progress and tip. It also covers the back key quitting, and
 * the debug scene clearing the saved user. Each test builds a fresh GameRun with default data and
 * drives scenes through Login, clicks and EngineHost frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Start-up, the splash, the loading scene, the back key and the debug scene.
/// </summary>
public class StartTests
{
    [Fact]
    public void BootsThroughDownLoadWithTheSettingsToLogin()
    {
        using (GameRun run = new GameRun())
        {
            // The boot settings load debug mode, a local game address and port, and the DownLoad
            // connection name, and they create the language before any scene is used.
            Assert.True(GlobalTools.GameDebug);
            Assert.Equal("127.0.0.1", GlobalTools.GameIP);
            Assert.Equal(17081, GlobalTools.GamePort);
            Assert.Equal("DownLoad", SoundManager.connection);
            Assert.NotNull(UnitySingleton<GameManager>.Instance.Language);
        }
    }

    [Fact]
    public void SplashShowsOnceThenTheDebugLogin()
    {
        // isShow is static and survives between tests in the same process, so it is reset for the
        // splash to show again.
        BanquanPanel.isShow = false;
        using (GameRun run = new GameRun())
        {
            EngineHost.Frame();
            BanquanPanel splash = GameRun.Get<LoginMain>().banquanPanel;
            Assert.True(splash.gameObject.activeSelf);
            Assert.True(run.Until(() => !splash.gameObject.activeSelf, 2));
            Assert.NotNull(EngineHost.Find("debugObj"));
            bool called = false;
            // Once the splash has shown, show calls its callback at once and stays hidden.
            splash.show(() => called = true);
            Assert.True(called);
            Assert.False(splash.gameObject.activeSelf);
        }
    }

    [Fact]
    public void PreloadingCountsUpAndShowsALoadingTip()
    {
        using (GameRun run = new GameRun())
        {
            run.Login();
            run.Click("goBtn");
            Assert.True(run.Until(() => run.Scene == "PreLoading"));
            PreLoading loading = GameRun.Get<PreLoading>();
            Assert.True(run.Until(() => loading.perTxt.text == "50 %", 3));
            // The tip shown must be one of the loading-tips table's messages, whichever one was
            // picked.
            Assert.Contains(loading.showInfoTxt.text, CacheData.Instance.LoadingTipsList.Values.Cast<loading_tips>().Select(tip => tip.msg));
            Assert.True(run.Until(() => run.Scene == "Index"));
        }
    }

    [Fact]
    public void BackKeyLeavesTheGame()
    {
        using (GameRun run = new GameRun())
        {
            // Key returns true when the key is accepted; the quit takes effect only after the next
            // frame runs.
            Assert.True(EngineHost.Key("Escape"));
            EngineHost.Frame();
            Assert.True(EngineHost.Quit);
        }
    }

    [Fact]
    public void DebugSceneClearsTheSavedUserAndGoesBackToInit()
    {
        using (GameRun run = new GameRun())
        {
            run.Login();
            Assert.True(ES2.Exists("UserInfo.txt?tag=username"));
            run.Click("Login/testBtn");
            Assert.True(run.Until(() => run.Scene == "Debug"));
            run.Click("clearBtn");
            // Clearing removes the whole saved file, not just the username tag that login wrote.
            Assert.False(ES2.Exists("UserInfo.txt"));
            run.Click("backBtn");
            Assert.True(run.Until(() => run.Scene == "DownLoad"));
        }
    }
}
