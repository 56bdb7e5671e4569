/*
 * Drives the nation screens end to end. Each test starts a GameRun, which is disposed when its
 * using block ends, enters the game and clicks panels by object path. It then checks shown labels,
 * requests sent to the server and fields of the data singleton. Shows looks at the screen as it is
 * now, while Until and UntilShows poll until a server reply has been handled, so checks that
 * follow a click waiting on the server use them. Main and Data read shared static objects and only
 * mean something inside a live run. A string given to GameRun selects another data set or a folder
 * of answers.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The nation: joining, the overview and its edit, honours and their rewards, deputies, the
/// goddesses, the boss ladder, the prayer, the members and the log.
/// </summary>
public class LeagueTests
{
    /// <summary>
    /// Reads a static field that the main scene fills, so it is only usable after Enter has loaded
    /// that scene.
    /// </summary>
    private static IndexMain Main
    {
        get { return BaseMonoBehaviour.main; }
    }

    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    /// <summary>
    /// Waits for the king's label, which appears only once the nation data has arrived; a failure
    /// message carries the text of EngineHost.Look().
    /// </summary>
    private static void OpenNation(GameRun run)
    {
        run.Enter();
        run.Click("LeaguePanel");
        Assert.True(run.UntilShows("info/kingTxt: 国王：勇者"), "no nation\n" + EngineHost.Look());
    }

    /// <summary>
    /// The test cancels the direct join, then joins at random. The sent requests show that the
    /// cancelled join never went out and that the random join is sent as id 0, while league_id 2
    /// comes from the server's answer.
    /// </summary>
    [Fact]
    public void JoinAtRandomWelcomesAndADirectJoinAsksFirst()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LeagueSelectPanel");
            Assert.True(run.Shows("leagueSelectPanel/itembox2/countTxt: x5000"));
            run.Click("leagueSelectPanel/btn3");
            Assert.True(run.Shows("是否放弃占卜，直接加入吴国？"));
            run.Click("cancelBtn");
            run.Click("leagueSelectPanel/autoBtn");
            Assert.True(run.UntilShows("success/descTxt: 欢迎加入蜀国"));
            Assert.True(run.Until(() => run.Sent("socket League.join {\"id\":0}")));
            Assert.False(run.Sent("socket League.join {\"id\":3}"));
            Assert.Equal(2, Data.role.league_id);
            Assert.True(run.Shows("success/item3/nameTxt: [00e4ff]幸运券[-]"));
            run.Click("success/okBtn");
            Assert.True(run.UntilShows("info/nameTxt: 魏国"));
            Assert.False(Main.leagueSelectPanel.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// After a random join the player backs out to the main menu. A confirmed direct join to nation
    /// 1 is then sent with that id and opens the overview without showing the success panel.
    /// </summary>
    [Fact]
    public void ADirectJoinAfterARandomOneGoesToTheNation()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LeagueSelectPanel");
            run.Click("leagueSelectPanel/autoBtn");
            Assert.True(run.UntilShows("success/descTxt: 欢迎加入蜀国"));
            run.Click("success/backBtn");
            run.Click("leaguePanel/backBtn");
            run.Click("LeagueSelectPanel");
            run.Click("leagueSelectPanel/btn1");
            run.Click("okBtn");
            Assert.True(run.UntilShows("info/nameTxt: 魏国"));
            Assert.True(run.Until(() => run.Sent("socket League.join {\"id\":1}")));
            Assert.False(Main.leagueSelectPanel.success.gameObject.activeSelf);
        }
    }

    [Fact]
    public void OverviewShowsTheNationItsBadgesAndTheWarLevel()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            LeagueInfoPanel info = Main.leaguePanel.info;
            Assert.True(run.Shows("info/qqTxt: QQ群：123456789"));
            Assert.True(run.Shows("info/descTxt: 北方强国，兵精粮足。"));
            Assert.True(run.Shows("info/leagueWarTimeTxt: 每天20:00-21:00进行"));
            Assert.Equal("Country1", info.logo.spriteName);
            // editBtn shows because the player, 勇者, is the king named in the label that OpenNation
            // waits for.
            Assert.True(info.editBtn.activeSelf);
            Assert.True(info.tip1.gameObject.activeSelf && info.tip4.gameObject.activeSelf);
            Assert.False(info.tip5.gameObject.activeSelf);
            // The default data has the role at level 12 (checked in the login tests), below the 15
            // the war needs, so btn5 only shows the red level tip.
            run.Click("info/btn5");
            Assert.True(run.Shows("[FF0000]15级开启国战"));
            run.Click("leaguePanel/backBtn");
            Assert.False(Main.leaguePanel.gameObject.activeSelf);
            Assert.True(run.Shows("indexPanel/nameTxt: 勇者"));
        }
    }

    /// <summary>
    /// At level 15 the war map replaces the nation, and its return button leads to the main screen
    /// rather than back to the nation.
    /// </summary>
    [Fact]
    public void WarButtonAtLevel15OpensTheWarMapInPlaceOfTheNation()
    {
        using (GameRun run = new GameRun("data-level15"))
        {
            OpenNation(run);
            run.Click("info/btn5");
            Assert.True(Main.leagueWarPanel.gameObject.activeSelf);
            Assert.False(Main.leaguePanel.gameObject.activeSelf);
            run.Click("leagueWarPanel/returnBtn");
            Assert.True(Main.indexPanel.gameObject.activeSelf);
            Assert.False(Main.leaguePanel.gameObject.activeSelf);
            Assert.False(Main.leagueWarPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void OwnerEditsTheNationAndPicksAWechatGroup()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            run.Click("info/editBtn");
            Assert.True(run.Shows("editPanel/descTxt = 北方强国，兵精粮足。"));
            // Picking the first list entry changes only the contact type; the number stays as it
            // was loaded.
            run.Click("qqGroup/selectBtn");
            run.Click("selectListBtn1");
            Assert.True(run.Shows("editPanel/typeTxt: 微信群"));
            run.Type("editPanel/nameTxt", "大魏");
            run.Type("editPanel/shortTxt", "魏");
            run.Click("editPanel/saveBtn");
            Assert.True(run.Until(() => !Main.leaguePanel.info.editPanel.gameObject.activeSelf));
            // The modify request carries every field, including the untouched description and
            // contact.
            Assert.True(run.Until(() => run.Sent("socket League.modify {\"title\":\"大魏\",\"short_name\":\"魏\",\"info\":\"北方强国，兵精粮足。\",\"type\":\"微信群\",\"contact\":\"123456789\"}")));
        }
    }

    [Fact]
    public void HonoursShowTheSeatsTheRankAndTheRefreshCountdown()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            run.Click("info/btn1");
            Assert.True(run.UntilShows("honorPanel/rankTxt: (第2名)"));
            Assert.True(run.Shows("honorPanel/nameTxt1: [ff8c26]勇者[-]"));
            Assert.True(run.Shows("honorPanel/nameTxt2: [ff8c26]小红[-]"));
            Assert.True(run.Shows("honorPanel/nameTxt3: 【虚位以待】"));
            Assert.True(run.Shows("honorPanel/grid1/itemObj(Clone): [00e4ff]老王[-]"));
            Assert.Equal(8, Main.leaguePanel.info.honorPanel.grid4.transform.childCount);
            Assert.False(Main.leaguePanel.info.honorPanel.addBtn1.activeSelf);
            // The countdown is flush_time minus the role's local clock. The range expects 18000
            // seconds (five hours) and lets up to ten seconds pass before this line runs.
            int left = Data.league.flush_time - Data.role.local_time;
            Assert.InRange(left, 17990, 18000);
            Assert.Equal(StringUtil.timeFormat(left, true, true), Main.leaguePanel.info.honorPanel.cdTxt.text);
            // Sending OnPress with true to seat 3's sign shows that seat's rule tip: contribution
            // ranks 2 to 5.
            Main.leaguePanel.info.honorPanel.sign3.SendMessage("OnPress", true);
            Assert.True(run.Shows("大将军：国家贡献第2至5名"));
        }
    }

    /// <summary>
    /// Only the first reward row, the citizens' one, has yellowBox lit. okBtn claims the reward,
    /// the panel closes once the reply is handled, and league_gift drops to 0.
    /// </summary>
    [Fact]
    public void PositionRewardsAreListedAndOwnIsClaimed()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            run.Click("info/btn1");
            Assert.True(run.UntilShows("honorPanel/rankTxt: (第2名)"));
            run.Click("honorPanel/boxBtn");
            Assert.True(run.Shows("awardPanel/grid/itemObj(Clone)/rankTxt: 国民奖励"));
            Transform first = Main.leaguePanel.info.honorPanel.awardPanel.grid.transform.GetChild(0);
            Assert.True(first.GetComponent<LeagueHonorAwardItem>().yellowBox.activeSelf);
            Assert.False(Main.leaguePanel.info.honorPanel.awardPanel.grid.transform.GetChild(1).GetComponent<LeagueHonorAwardItem>().yellowBox.activeSelf);
            run.Click("awardPanel/okBtn");
            Assert.True(run.Until(() => !Main.leaguePanel.info.honorPanel.awardPanel.gameObject.activeSelf));
            Assert.Equal(0, Data.role.league_gift);
        }
    }

    /// <summary>
    /// The left deputy choice is disabled because 小红 holds that seat. A friend picked for the right
    /// seat is sent in one setManager request together with the kept left name.
    /// </summary>
    [Fact]
    public void TheKingAppointsAFriendToTheEmptyDeputySeat()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            run.Click("info/btn1");
            Assert.True(run.UntilShows("honorPanel/rankTxt: (第2名)"));
            run.Click("honorPanel/addBtn2");
            Assert.True(run.Shows("setPanel/selectBtn1 (disabled)"));
            run.Click("setPanel/selectBtn2");
            Assert.True(run.UntilShows("fiendPanel/grid/friend10004: 阿强"));
            run.Click("friend10004");
            Assert.True(run.Shows("setPanel/nameTxt2: 阿强"));
            run.Click("setPanel/saveBtn");
            Assert.True(run.Until(() => !Main.leaguePanel.info.honorPanel.setPanel.gameObject.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket League.setManager {\"left\":\"小红\",\"right\":\"阿强\"}")));
        }
    }

    /// <summary>
    /// The run reads answers from an empty temporary folder, so the first honours list shows 小红 in
    /// seat 2 as the sample data has it. The test then writes a changed list into the folder and
    /// reopens the honours, which fetches the list again.
    /// </summary>
    [Fact]
    public void ADeputysSeatLeftEmptyByTheRefreshCanBeFilled()
    {
        string refreshed = Path.Combine(Path.GetTempPath(), "cardgame-positions-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(refreshed, "socket"));
        try
        {
            using (GameRun run = new GameRun(refreshed))
            {
                OpenNation(run);
                run.Click("info/btn1");
                Assert.True(run.UntilShows("honorPanel/nameTxt2: [ff8c26]小红[-]"));
                run.Click("honorPanel/addBtn2");
                Assert.True(run.Shows("setPanel/selectBtn1 (disabled)"));
                run.Click("setPanel/cancelBtn");
                run.Click("honorPanel/returnBtn");
                // string.Replace changes every "pos":2 to "pos":5, which moves 小红 out of seat 2.
                string positions = File.ReadAllText(Path.Combine(StandInServer.SampleData, "socket", "League.getPosList.json"));
                File.WriteAllText(Path.Combine(refreshed, "socket", "League.getPosList.json"), positions.Replace("\"pos\":2", "\"pos\":5"));
                run.Click("info/btn1");
                Assert.True(run.UntilShows("honorPanel/nameTxt2: 【虚位以待】"));
                // With the seat now free, addBtn1 opens a set panel whose first choice is enabled
                // and has no name.
                run.Click("honorPanel/addBtn1");
                Assert.False(run.Shows("setPanel/selectBtn1 (disabled)"));
                Assert.False(run.Shows("setPanel/nameTxt1"));
            }
        }
        finally
        {
            // Runs in the finally block, so the folder and its file are removed even when an
            // assertion throws.
            Directory.Delete(refreshed, true);
        }
    }

    [Fact]
    public void GoddessTakesCoinsAndDiamondsUntilHerTopLevel()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            run.Click("info/btn4");
            Assert.True(run.UntilShows("godnessPanel/descTxt: 全体成员攻击提升2%"));
            Assert.True(run.Shows("godnessPanel/coinBtn2/rushTxt: 贡献10万金币"));
            Assert.True(run.Shows("godnessPanel/restTxt: 今日个人可贡献金币：20万 女神可接受总金币：500万"));
            run.Click("coinBtn1");
            // The first coin donation raises her to Lv.2 and takes 1万 off both limits: the
            // personal limit goes from 20万 to 19万 and the total from 500万 to 499万.
            Assert.True(run.UntilShows("godnessPanel/levelTxt: Lv.2"));
            Assert.True(run.Shows("godnessPanel/restTxt: 今日个人可贡献金币：19万 女神可接受总金币：499万"));
            Assert.Equal(0, Data.role.league_donate);
            run.Click("goldBtn1");
            Assert.True(run.Shows("本次贡献需要消耗100彩钻(只消耗彩钻)"));
            // Only okButton sends the diamond donation, as type 3 for goddess 1.
            run.Click("okButton");
            Assert.True(run.Until(() => run.Sent("socket League.donate {\"id\":1,\"type\":3}")));
            EngineHost.Run(0.1f);
            run.Click("goddess_6");
            Assert.True(run.Shows("godnessPanel/levelTxt: Lv.3"));
            run.Click("coinBtn1");
            Assert.True(run.Shows("[FF0000]女神等级已达到最高"));
            // The request is written only up to the id, so under the prefix match this rules out a
            // donation to goddess 6 of any type.
            Assert.False(run.Sent("socket League.donate {\"id\":6"));
        }
    }

    /// <summary>
    /// leftBtn steps back to a beaten boss, whose attack button is disabled and whose win sign is
    /// lit. Stepping right and attacking uses up the day's challenge (league_boss goes to 0), moves
    /// the ladder on to 魔王 and names the player as today's best.
    /// </summary>
    [Fact]
    public void BossLadderIsBrowsedAndTheCurrentBossChallenged()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            run.Click("info/btn3");
            LeagueHunterPanel hunter = Main.leaguePanel.info.hunterPanel;
            Assert.True(run.Shows("hunterPanel/nameTxt: 黑风寨主"));
            Assert.True(run.Shows("hunterPanel/rushTxt: 今日最高进度：[FF9933]小红[-]突破第1关"));
            Assert.True(run.Shows("hunterPanel/addTxt: 我国所有成员本关获得攻击 5%与生命 10%加成"));
            Assert.True(hunter.autoBtn.activeSelf);
            run.Click("hunterPanel/leftBtn");
            Assert.True(run.Shows("hunterPanel/nameTxt: 山贼头目"));
            Assert.False(hunter.attackBtn.isEnabled);
            Assert.True(hunter.winSign.activeSelf);
            run.Click("hunterPanel/rightBtn");
            run.Click("hunterPanel/attackBtn");
            Assert.Equal(0, Data.role.league_boss);
            Assert.True(run.UntilShows("hunterPanel/nameTxt: 魔王"));
            Assert.True(run.Shows("hunterPanel/rushTxt: 今日最高进度：[FF9933]勇者[-]突破第2关"));
        }
    }

    /// <summary>
    /// With data-league-auto, one click fights on, shows the award pop-up and stops at the last
    /// boss. The test waits for the black overlay and the pop-up to disappear before checking
    /// boss_id 3 and an enabled attack button.
    /// </summary>
    [Fact]
    public void AutoChallengeWinsOnToTheLastBoss()
    {
        using (GameRun run = new GameRun("data-league-auto"))
        {
            OpenNation(run);
            run.Click("info/btn3");
            run.Click("hunterPanel/autoBtn");
            Assert.True(run.UntilShows("awardGivePanel"), EngineHost.Look());
            Assert.True(run.UntilShows("hunterPanel/nameTxt: 魔王"));
            LeagueHunterPanel hunter = Main.leaguePanel.info.hunterPanel;
            Assert.True(run.Until(() => !hunter.black.activeSelf && !Main.awardGivePanel.gameObject.activeSelf));
            Assert.Equal(3, Data.league.boss_id);
            Assert.True(hunter.attackBtn.isEnabled);
        }
    }

    /// <summary>
    /// After the one free prayer, the count label changes to the next price of 20 medals, and
    /// league_pray is 0.
    /// </summary>
    [Fact]
    public void PrayerIsFreeThenCostsMedals()
    {
        using (GameRun run = new GameRun())
        {
            OpenNation(run);
            run.Click("info/btn2");
            Assert.True(run.Shows("welfarePanel/countTxt: 今日免费次数：1次"));
            Assert.True(run.Shows("welfarePanel/itembox2/nameTxt: [00e4ff]国家贡献[-]"));
            run.Click("welfarePanel/okBtn");
            Assert.True(run.UntilShows("welfarePanel/countTxt: 下次祈祷消耗国家勋章：[00ff00]20[-]"));
            Assert.True(run.Shows("welfarePanel/showTxt: 暴击奖励 x2"));
            Assert.Equal(0, Data.role.league_pray);
        }
    }

    /// <summary>
    /// Opens the member list straight from the main menu. OnClick is sent to the second row's look
    /// button, which requests uid 10003 and opens that player's profile at Lv.20.
    /// </summary>
    [Fact]
    public void MembersAreListedAndAProfileOpens()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LeagueMemberPanel");
            Assert.True(run.UntilShows("timeTxt: [cccccc]3天前[-]"));
            Assert.True(run.Shows("itemObject(Clone)/posTxt: 宰相"));
            Assert.True(run.Shows("itemObject(Clone)/totalTxt: 15万"));
            Assert.True(run.Shows("itemObject(Clone)/donateTxt: [ff0000]今日无贡献[-]"));
            Assert.True(run.Shows("itemObject(Clone)/timeTxt: 在线"));
            Transform second = Main.leagueMemberPanel.list.grid.transform.GetChild(1);
            second.GetComponent<LeagueMemberScrollItem>().look.SendMessage("OnClick");
            Assert.True(run.UntilShows("playerInfoPanel/levelTxt: Lv.20"));
            Assert.True(run.Until(() => run.Sent("socket Role.info {\"uid\":\"10003\"}")));
        }
    }

    /// <summary>
    /// Each log line is a month-day time, three spaces, then the message.
    /// </summary>
    [Fact]
    public void TheLogListsTimeAndMessage()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("LeagueMessagePanel");
            Assert.True(run.UntilShows("showTxt: 01-01 08:30   小红向智慧女神贡献了10万金币"));
            Assert.True(run.Shows("showTxt: 01-01 07:00   阿强加入了国家"));
        }
    }
}
