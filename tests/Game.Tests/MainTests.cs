/*
 * Covers the main screen and settings, plus what all screens share: the diamond dialog, change
 * pushes from the server, error tips, reconnecting and the award pop-up. Each test enters the game
 * through a GameRun and drives it by clicking object paths. Role reads the live role data for
 * checks made after the server has answered.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main scene, the main screen, the settings screens, and what every screen shares.
/// </summary>
public class MainTests
{
    private static RoleData Role
    {
        get { return UnitySingleton<DataManager>.Instance.role; }
    }

    [Fact]
    public void MainScreenMenuOpensSettingsAndCloseComesBack()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            Assert.True(run.Shows("label Index/indexPanel/nameTxt: 勇者"));
            // Opening settings hides the main screen's name label, and smallCloseBtn brings it
            // back.
            run.Click("SettingPanel");
            Assert.True(BaseMonoBehaviour.main.settingPanel.gameObject.activeSelf);
            Assert.False(run.Shows("indexPanel/nameTxt"));
            run.Click("smallCloseBtn");
            Assert.False(BaseMonoBehaviour.main.settingPanel.gameObject.activeSelf);
            Assert.True(run.Shows("label Index/indexPanel/nameTxt: 勇者"));
        }
    }

    [Fact]
    public void SettingsSwitchSoundAndScreenMessagesAndQuitToLogin()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("SettingPanel");
            // Clicking music, voice and screen once each mutes music and effects, saves sfx as 0
            // in UserInfo.txt and hides screen messages. A second screen click shows the messages
            // again without touching the sound.
            run.Click("musicBtn");
            run.Click("voiceBtn");
            run.Click("screenBtn");
            Assert.True(SoundManager.musicMuted);
            Assert.True(SoundManager.sfxMuted);
            Assert.Equal(0, ES2.Load<int>("UserInfo.txt?tag=sfx"));
            Assert.False(BaseMonoBehaviour.main.adventrue.screenMsg.activeSelf);
            run.Click("screenBtn");
            Assert.True(BaseMonoBehaviour.main.adventrue.screenMsg.activeSelf);
            Assert.True(SoundManager.sfxMuted);
            run.Click("quitBtn");
            Assert.True(run.Until(() => run.Scene == "Login"));
        }
    }

    [Fact]
    public void RenameIsFreeOnceThenAsksForDiamonds()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("SettingPanel");
            run.Click("nameBtn");
            // freeTxt shows while the first rename is still free.
            Assert.True(GameRun.Get<SettingNamePanel>().freeTxt.gameObject.activeSelf);
            run.Type("nameTxt", "Anna");
            run.Click("saveBtn");
            Assert.True(run.UntilShows("修改成功, 将退回到登录界面"));
            Assert.True(run.Until(() => run.Sent("socket Role.rename {\"name\":\"Anna\"}")));
            Assert.Equal("Anna", Role.role_name);
            // After the free rename, saving again only opens the 100-diamond question, and
            // reopening the panel shows that price instead of free.
            run.Click("cancelBtn");
            run.Type("nameTxt", "Berta");
            run.Click("saveBtn");
            Assert.True(run.Shows("本次改名需要100彩钻(只消耗彩钻)"));
            run.Click("cancelBtn");
            run.Click("closeBtn");
            run.Click("nameBtn");
            Assert.True(run.Shows("本次需要100"));
            run.Click("saveBtn");
            Assert.True(run.Shows("本次改名需要100彩钻(只消耗彩钻)"));
        }
    }

    [Fact]
    public void ChangeCountryAfterTheDiamondsDialog()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("SettingPanel");
            // The change asks for payment of 200 first. After okButton the change request goes out
            // with id 2, league_id becomes 2, and okBtn returns to the login scene.
            run.Click("leagueBtn");
            Assert.True(run.UntilShows("赤炎  国"));
            run.Click("orangeBtn1");
            Assert.True(run.Shows("本次更改国家需要200彩钻(只消耗彩钻)"));
            run.Click("okButton");
            Assert.True(run.UntilShows("修改成功, 将退回到登录界面"));
            Assert.True(run.Until(() => run.Sent("socket League.change {\"id\":2}")));
            Assert.Equal(2, Role.league_id);
            run.Click("okBtn");
            Assert.True(run.Until(() => run.Scene == "Login"));
        }
    }

    [Fact]
    public void DiamondsDialogAsksNoMoreOnceTicked()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            bool answered = false;
            // The third argument says whether the player has asked not to be asked again. Ticking
            // checkBtn makes the callback's check true, which records the tip for this dialog
            // kind.
            DiamondsDialog.show("提示", "花费100彩钻", UnitySingleton<DataManager>.Instance.checkDiamondsTip(DiamondsTip.RoleChangeLeague), (yes, check) =>
            {
                answered = yes;
                if (check)
                    UnitySingleton<DataManager>.Instance.addDiamondsTip(DiamondsTip.RoleChangeLeague);
            });
            Assert.True(run.Shows("花费100彩钻"));
            run.Click("checkBtn");
            run.Click("okButton");
            Assert.True(answered);
            answered = false;
            // checkDiamondsTip is now true, so show answers yes at once and draws no dialog.
            DiamondsDialog.show("提示", "再花费100彩钻", UnitySingleton<DataManager>.Instance.checkDiamondsTip(DiamondsTip.RoleChangeLeague), (yes, check) => answered = yes);
            Assert.True(answered);
            Assert.False(run.Shows("再花费100彩钻"));
        }
    }

    [Fact]
    public void SignatureIsSaved()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("SettingPanel");
            run.Click("signBtn");
            // The signature field opens with the current text, not empty.
            Assert.NotEqual("", GameRun.Get<SettingSetSignPanel>().nameTxt.value);
            run.Type("nameTxt", "勇往直前");
            run.Click("saveBtn");
            Assert.True(run.UntilShows("设置成功！"));
            Assert.Equal("勇往直前", Role.sign);
        }
    }

    [Fact]
    public void ChangePushUpdatesTheRoleAndItsBoundLabel()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("SettingPanel");
            run.Click("headBtn");
            Assert.True(run.Shows("当前头像：圣骑士"));
            // Picking head 1002 sets mod to "1002", and the head label follows the role.
            run.Click("head1002");
            Assert.True(run.UntilShows("当前头像：森林射手"));
            Assert.Equal("1002", Role.mod);
        }
    }

    [Fact]
    public void ServerErrorsShowAsTips()
    {
        // data-errors answers each save with an error shown as a coloured tip; the three saves
        // fail on diamonds, an illegal signature and gold.
        using (GameRun run = new GameRun("data-errors"))
        {
            run.Enter();
            run.Click("SettingPanel");
            run.Click("nameBtn");
            run.Click("saveBtn");
            Assert.True(run.UntilShows("[ff8c26]彩钻[-] 数量不足"));
            run.Click("closeBtn");
            run.Click("signBtn");
            run.Click("saveBtn");
            Assert.True(run.UntilShows("[FF3333]签名含有非法字符[-]"));
            run.Click("headBtn");
            run.Click("head1002");
            Assert.True(run.UntilShows("[FF3333]金币不足[-]"));
        }
    }

    [Fact]
    public void ChangeTakesRoleFieldsBagCountsAndHeroes()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            DataManager data = UnitySingleton<DataManager>.Instance;
            // onChange takes the change object. Role gold sent as the string "480" is stored as
            // the number 480, and the bound gold label follows. Bag counts are set per item.
            // Heroes are keyed by pid, and the hero's uid field ends up in mod.
            data.onChange(LitJson.JsonMapper.ToObject("{\"change\":{\"role\":{\"gold\":\"480\"},\"bag\":{\"coin\":5},"
                + "\"hero\":{\"7\":{\"pid\":7,\"uid\":1001,\"level\":3,\"pos\":1}}}}"));
            Assert.Equal(480, data.role.gold);
            Assert.True(run.Shows("label Index/indexPanel/goldTxt: 480"));
            Assert.Equal(5, data.bag.getItemCount("coin"));
            Assert.Equal("1001", data.hero.getHeroInfo(7).mod);
            // A second change sets coin to 0, kept as a zero count, and updates hero 7 in place to
            // level 4.
            data.onChange(LitJson.JsonMapper.ToObject("{\"change\":{\"bag\":{\"coin\":0},\"hero\":{\"7\":{\"pid\":7,\"uid\":1001,\"level\":4,\"pos\":1}}}}"));
            Assert.Equal(0, data.bag.getItemCount("coin"));
            Assert.Equal(4, data.hero.getHeroInfo(7).level);
        }
    }

    [Fact]
    public void DroppedLinkAsksAndReconnects()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // Stopping the server drops the socket, and the next request, saving the signature,
            // shows the dropped-link dialog. With the server back, okBtn logs in again with loginr
            // and resends the sign request.
            run.StopServer();
            Assert.True(run.Until(() => !UnitySingleton<GameSocket>.Instance.Connected));
            run.Click("SettingPanel");
            run.Click("signBtn");
            run.Click("saveBtn");
            Assert.True(run.Shows("掉线了"));
            Assert.True(run.Shows("抢救一下"));
            run.Server.Start();
            run.Click("okBtn");
            Assert.True(run.Until(() => run.Sent("socket Role.loginr") && run.Sent("socket Role.sign")));
        }
    }

    [Fact]
    public void AwardPopUpShowsTheRewardItems()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // show takes semicolon-separated item:count pairs; gold appears under the diamond name
            // as x100, and coin as x5000.
            BaseMonoBehaviour.main.awardGivePanel.show("gold:100;coin:5000", true);
            EngineHost.Frame();
            Assert.True(run.Shows("[ff8c26]彩钻[-]"));
            Assert.True(run.Shows("x100"));
            Assert.True(run.Shows("x5000"));
            run.Click("awardGivePanel/closeBtn");
            Assert.False(BaseMonoBehaviour.main.awardGivePanel.gameObject.activeSelf);
        }
    }
}
