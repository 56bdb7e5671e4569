/*
 * Drives the arena and ladder screens through GameRun from login, and checks the shown text
 * against DataManager fields and the socket messages each action sends. Each test builds its own
 * GameRun in a using block and calls Enter first. Ladder tests go through OpenLadder, which leaves
 * the tier-change notice open, so most of them click black to dismiss it first. Assertions wait
 * with Until or UntilShows wherever a result can come frames after the click.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena (challengers, sub-panels, replays) and the ladder (members and cards, the tier-change
/// notice, the daily rewards, the card events, the rank list).
/// </summary>
public class ArenaTests
{
    /// <summary>
    /// Shortcut to the DataManager singleton, whose arena and ladder fields are compared with what
    /// the panels show.
    /// </summary>
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    /// <summary>
    /// The root object whose arena2Panel and arenaPanel the tests read directly.
    /// </summary>
    private static IndexMain Main
    {
        get { return BaseMonoBehaviour.main; }
    }

    [Fact]
    public void ArenaShowsChallengersAndAFightBringsTheChangedRankDialog()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("Arena2Panel");
            // The other arena fields are read only after the challenge count has appeared.
            Assert.True(run.UntilShows("剩余挑战次数：2/5"));
            Assert.True(run.Shows("luckTxt: 今日幸运尾数：7"));
            Assert.True(run.Shows("prizeTxt: [00ff00]本次挑战免费[-]"));
            Assert.True(run.Shows("titleTxt: 青铜竞技场"));
            Assert.True(run.Shows("tipTxt: 战力值>60000的前10名玩家次日可进入下级竞技场"));
            Assert.True(run.Shows("selfPlayer/rankTxt: 第12名"));
            Assert.True(run.Shows("player5/nameTxt: [00e4ff]流浪者[-]"));
            Assert.True(run.Shows("scoreTxt: 积分：1200"));
            // Fighting player2 sends Arena.fight with that player's id 20002 and rank 8. A dialog
            // reports that the target's rank changed. The panel then shows a count of 0/5, a cost
            // of 10 diamonds in place of the free line, and the player's own rank down from 12 to
            // 13.
            run.Click("player2/fightBtn");
            Assert.True(run.UntilShows("您挑战的目标名次已变"));
            Assert.True(run.Until(() => run.Sent("socket Arena.fight {\"id\":\"20002\",\"rank\":8}")));
            Assert.True(run.Shows("countTxt: 剩余挑战次数：0/5"));
            Assert.True(run.Shows("prizeTxt: 本次挑战需要：[ff8c26]彩钻[-]x10"));
            Assert.True(run.Shows("selfPlayer/rankTxt: 第13名"));
            run.Click("Dialog/okBtn");
            Assert.False(run.Shows("您挑战的目标名次已变"));
            // refresh is still 0 before the refresh button is used; the new list has player4's
            // fight button hidden and a different player1.
            Assert.Equal(0, Data.arena.refresh);
            run.Click("refreshBtn");
            Assert.True(run.Until(() => !Main.arena2Panel.player4.fightBtn.activeSelf));
            Assert.True(run.Shows("player1/nameTxt: [d200ff]白鸽[-]"));
            // backBtn closes the arena and returns to the index panel.
            run.Click("arena2Panel/backBtn");
            Assert.False(Main.arena2Panel.gameObject.activeSelf);
            Assert.True(run.Shows("indexPanel/nameTxt: 勇者"));
        }
    }

    [Fact]
    public void ArenaSubPanelsShowRewardBoxRankAndBrackets()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("Arena2Panel");
            Assert.True(run.UntilShows("awardCdTxt: 可领取奖励"));
            // boxBtn opens the daily reward for rank 15. After the claim, okBtn turns disabled,
            // Arena.reward is sent and rewardInfo.done becomes 1.
            run.Click("boxBtn");
            Assert.True(run.Shows("awardPanel/rankTxt: 第15名"));
            Assert.True(run.Shows("awardPanel/resTxt: [ff8c26]彩钻[-]x20 [01e402]金币[-]x1000"));
            run.Click("awardPanel/okBtn");
            Assert.True(run.Until(() => !Main.arena2Panel.awardPanel.okBtn.isEnabled));
            Assert.True(run.Until(() => run.Sent("socket Arena.reward")));
            Assert.Equal(1, Data.arena.rewardInfo.done);
            // The expected countdown runs from the login time, given in Unix seconds and read as
            // local time, to 21:00 of that local day. A login at 08:30:00 would give 12:30:00.
            System.DateTime login = System.DateTimeOffset.FromUnixTimeSeconds(1735689600).LocalDateTime;
            Assert.True(run.Until(() => run.ShowsCountdown("awardCdTxt: {t}", (login.Date.AddHours(21) - login).ToString(@"hh\:mm\:ss"))));
            run.Click("awardPanel/closeBtn");
            // The score box costs 100 points, so the score goes from 1200 to 1100 and box_num
            // becomes 1.
            run.Click("scoreBtn");
            Assert.True(run.Shows("boxPanel/costTxt: 开启宝箱需要：[00e4ff]积分[-]x100"));
            run.Click("boxPanel/okBtn");
            Assert.True(run.UntilShows("scoreTxt: 积分：1100"));
            Assert.Equal(1, Data.arena.box_num);
            // The rank list's first row shows the top player's name, level and power.
            run.Click("rankBtn");
            Assert.True(run.UntilShows("第1名  [ff0808]剑圣[-]  Lv.45  战力：98000"));
            run.Click("rankPanel/closeBtn");
            // btn2, btn4 and btn5 each open another arena's reward table, shown by its first
            // bracket. btn2's table has no 11-50 row.
            run.Click("btn2");
            Assert.True(run.Shows("rankShowPanel/titleTxt: 白银竞技场"));
            Assert.True(run.Shows("第1-10名  [ff8c26]彩钻[-]x150 [01e402]金币[-]x8000"));
            Assert.False(run.Shows("第11-50名"));
            run.Click("rankShowPanel/closeBtn");
            run.Click("btn4");
            Assert.True(run.Shows("rankShowPanel/titleTxt: 铂金竞技场"));
            Assert.True(run.Shows("第1-10名  [ff8c26]彩钻[-]x250 [01e402]金币[-]x12000"));
            run.Click("rankShowPanel/closeBtn");
            run.Click("btn5");
            Assert.True(run.Shows("第1-10名  [ff8c26]彩钻[-]x300 [01e402]金币[-]x15000"));
        }
    }

    [Fact]
    public void ReplayListShowsPastFightsAndAsksForAReplay()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("Arena2Panel");
            Assert.True(run.UntilShows("今日幸运尾数"));
            // listBtn opens the replay list, whose rows are named after the replay ids, such as
            // c9001 and c9002.
            run.Click("listBtn");
            Assert.True(run.UntilShows("c9001/nameTxt: (狼)[00e4ff]沙漠之狐[-]"));
            ArenaReplayListScrollItem won = EngineHost.Find("c9001").GetComponent<ArenaReplayListScrollItem>();
            // The won row shows winmark, upmark and rank 2, while the lost row shows losemark with
            // its upSign hidden.
            Assert.Equal("winmark", won.winImg.spriteName);
            Assert.Equal("upmark", won.upSign.spriteName);
            Assert.Equal("2", won.rankTxt.text);
            ArenaReplayListScrollItem lost = EngineHost.Find("c9002").GetComponent<ArenaReplayListScrollItem>();
            Assert.Equal("losemark", lost.winImg.spriteName);
            Assert.False(lost.upSign.gameObject.activeSelf);
            Assert.True(run.Shows("c9002/nameTxt: [ff8c26]风之子[-]"));
            // A row's replayBtn asks for that fight's log by the row's id.
            run.Click("c9001/replayBtn");
            Assert.True(run.Until(() => run.Sent("socket Arena.combatlog {\"id\":\"c9001\"}")));
        }
    }

    /// <summary>
    /// Logs in and opens the ladder from the main menu, up to the tier-change notice.
    /// </summary>
    private static void OpenLadder(GameRun run)
    {
        run.Enter();
        run.Click("ArenaPanel");
        // The message argument is evaluated only after UntilShows has returned. On a failure it
        // therefore holds the screen as it stood when the wait ended.
        Assert.True(run.UntilShows("arenaPanel/cardTxt: 卡片：祝福卡x1"), EngineHost.Look());
    }

    [Fact]
    public void LadderCardGoesToTheChosenMemberThenNoneAreLeft()
    {
        using (GameRun run = new GameRun())
        {
            OpenLadder(run);
            // black dismisses the tier-change notice that OpenLadder leaves open.
            run.Click("black");
            Assert.True(run.Shows("arenaPanel/titleTxt: 白银组"));
            Assert.True(run.Shows("arenaPanel/rankTxt: 第4名"));
            Assert.True(run.Shows("20002/nameTxt: [d200ff]月影[-]"));
            // useBtn marks only the chosen member's selectBox and opens the card panel naming that
            // member, with deadTxt at 1.
            run.Click("20002/useBtn");
            Assert.True(EngineHost.Find("20002").GetComponent<ArenaPlayerItem>().selectBox.activeSelf);
            Assert.False(EngineHost.Find("20001").GetComponent<ArenaPlayerItem>().selectBox.activeSelf);
            Assert.True(run.Shows("cardPanel/disTxt: 是否确定将当前拥有的[00ff00]祝福卡[-]使用给"));
            Assert.True(run.Shows("cardPanel/heroNameTxt: [d200ff]月影[-]"));
            Assert.True(run.Shows("cardPanel/deadTxt: 1"));
            // Confirming sends Ladder.card with the member's id and evid 0, and the card count
            // drops to 0. A later useBtn only shows the no-more-cards notice and leaves the panel
            // closed.
            run.Click("cardPanel/okBtn");
            Assert.True(run.UntilShows("arenaPanel/cardTxt: 卡片：0"));
            Assert.True(run.Until(() => run.Sent("socket Ladder.card {\"id\":\"20002\",\"evid\":0}")));
            run.Click("20001/useBtn");
            Assert.True(run.Shows("您已经没有更多卡片"));
            Assert.False(Main.arenaPanel.cardPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void LadderNoticeNamesTheNewTierOnPromotionAndDemotion()
    {
        using (GameRun run = new GameRun())
        {
            OpenLadder(run);
            Assert.True(run.Shows("resultPanel/msgTxt: 您在昨天的晋级战中排名第3，成功晋级到了白银组！"));
            run.Click("black");
            Assert.False(Main.arenaPanel.resultPanel.gameObject.activeSelf);
            // Setting last_id and calling show() again rebuilds the notice. A value of 3 gives the
            // demotion wording for the same rank and group, and 2 leaves the panel hidden.
            Data.ladder.last_id = 3;
            Main.arenaPanel.resultPanel.show();
            Assert.True(run.Shows("resultPanel/msgTxt: 您在昨天的晋级战中排名第3，无奈降级到了白银组！"));
            run.Click("black");
            Data.ladder.last_id = 2;
            Main.arenaPanel.resultPanel.show();
            Assert.False(Main.arenaPanel.resultPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void LadderRewardsShowYesterdaysBracketsAndClaimOnce()
    {
        using (GameRun run = new GameRun())
        {
            OpenLadder(run);
            run.Click("black");
            run.Click("awardBtn");
            // The brackets are read from the list's AwardScrollItem rows in order. The first row
            // carries the 1icon image, and the yellow box marks the bracket holding rank 3.
            AwardScrollItem[] rows = Main.arenaPanel.rewardPanel.list.GetComponentsInChildren<AwardScrollItem>();
            Assert.Equal(new[] { "第1名", "第2-3名", "第4-10名" }, rows.Select(r => r.rankTxt.text));
            Assert.Equal("1icon", rows[0].rankImg.spriteName);
            Assert.True(rows.Single(r => r.yellowBox.activeSelf).rankTxt.text == "第2-3名");
            Assert.True(run.Shows("rewardPanel/rankTxt: 第3名"));
            // Claiming sends Ladder.reward, sets ladder.reward to 1 and hides okBtn.
            run.Click("rewardPanel/okBtn");
            Assert.True(run.Until(() => run.Sent("socket Ladder.reward")));
            Assert.Equal(1, Data.ladder.reward);
            Assert.False(Main.arenaPanel.rewardPanel.okBtn.gameObject.activeSelf);
            run.Click("rewardPanel/returnBtn");
            // On reopening, getTxt shows and okBtn stays hidden. The rows are read again because
            // the list now holds other brackets, with 第2-10名 marked and rank 4 shown.
            run.Click("awardBtn");
            Assert.True(Main.arenaPanel.rewardPanel.getTxt.gameObject.activeSelf);
            Assert.False(Main.arenaPanel.rewardPanel.okBtn.gameObject.activeSelf);
            rows = Main.arenaPanel.rewardPanel.list.GetComponentsInChildren<AwardScrollItem>();
            Assert.Equal("第2-10名", rows.Single(r => r.yellowBox.activeSelf).rankTxt.text);
            Assert.True(run.Shows("rewardPanel/rankTxt: 第4名"));
        }
    }

    [Fact]
    public void LadderCardEventsListOpenOnesAndAnAnsweredOneLeaves()
    {
        using (GameRun run = new GameRun())
        {
            OpenLadder(run);
            run.Click("black");
            // Open card events are listed by their evid, as event7 and event8; event6 has no row.
            Assert.True(run.Shows("event7/cardTxt: 对你使用了[ff0000]诅咒卡[-]"));
            Assert.True(run.Shows("event8/nameTxt: [01e402]过客[-]"));
            Assert.Null(EngineHost.Find("event6"));
            // Answering opens the card panel naming the member who played that card, and cancel
            // leaves event8 in place.
            run.Click("event8/answerBtn");
            Assert.True(run.Shows("cardPanel/heroNameTxt: [01e402]过客[-]"));
            run.Click("cardPanel/cancelBtn");
            run.Click("event7/answerBtn");
            Assert.True(run.Shows("cardPanel/heroNameTxt: [d200ff]月影[-]"));
            // Confirming on event7 removes its row and sends Ladder.card with member 20002 and
            // evid 7, while event8 stays.
            run.Click("cardPanel/okBtn");
            Assert.True(run.Until(() => EngineHost.Find("event7") == null));
            Assert.True(run.Until(() => run.Sent("socket Ladder.card {\"id\":\"20002\",\"evid\":7}")));
            Assert.NotNull(EngineHost.Find("event8"));
        }
    }

    [Fact]
    public void LadderRankListShowsRulesMedalsAndOwnRow()
    {
        using (GameRun run = new GameRun())
        {
            OpenLadder(run);
            run.Click("black");
            // The rank list shows the group's promotion rule and one row per member, four here.
            run.Click("rankBtn");
            Assert.True(run.UntilShows("rankListPanel/tipTxt: 白银组前3名晋级，后3名降级，胜场相同按[00ff00]伤害总量[-]排名"));
            RankListScrollItem[] rows = Main.arenaPanel.rankListPanel.list.GetComponentsInChildren<RankListScrollItem>();
            Assert.Equal(4, rows.Length);
            // Medals go to the top three rows, the first with the rank1 sprite. The fourth row
            // hides its medal and shows its rank as text.
            Assert.Equal("rank1", rows[0].rankImg.spriteName);
            Assert.True(rows[2].rankImg.gameObject.activeSelf);
            Assert.False(rows[3].rankImg.gameObject.activeSelf);
            Assert.Equal("4", rows[3].rankTxt.text);
            // Only the player's own row, the fourth at rank 4, has the yellow box, and the total
            // damage line shows 350000.
            Assert.Equal(new[] { false, false, false, true }, rows.Select(r => r.yellowBox.activeSelf));
            Assert.True(run.Shows("hurtTxt: 累计伤害：350000"));
        }
    }
}
