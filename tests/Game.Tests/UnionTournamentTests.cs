/*
 * Tests the union tournament panel: the bracket with its teams, connector lines and countdown, and
 * replay requests. It also covers an officer editing and submitting the roster, the ended state, a
 * member being refused, and liking the final and claiming rewards. Open enters the game, opens the
 * panel and waits for the roster's submission-time label, which the standard data shows. The
 * ended-data test does not use Open, because that label is absent there. Tests read the panel
 * directly through Panel and check sent Arena and UnionRace messages.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The union tournament: bracket, replays, countdown, roster, like and rewards.
/// </summary>
public class UnionTournamentTests
{
    private static KnightDuelPanel Panel
    {
        get { return BaseMonoBehaviour.main.knightDuelPanel; }
    }

    private static void Open(GameRun run)
    {
        run.Enter();
        run.Click("KnightDuelPanel");
        // The submission time shown doubles as the signal that the panel's data has arrived.
        Assert.True(run.UntilShows("12:30已提交"));
    }

    [Fact]
    public void BracketShowsTeamsReplaysAndCountdownThenCloseGoesToTheUnion()
    {
        using (GameRun run = new GameRun())
        {
            Open(run);
            Assert.True(run.Shows("bg/KnightBtn1/nameTxt: [00ff00]勇者之盟"));
            Assert.True(run.Shows("bg/KnightBtn28/nameTxt: [ffffff]碧海"));
            Assert.True(run.Shows("bg/vs6Txt: 白鹭[ffff00] vs [-]烈阳"));
            Assert.True(run.Shows("bg/KnightBtn102/nameTxt: [00ff00]勇者之盟"));
            // Only the connector lines of the path the data advances are active, so line4 is on
            // and line3 is off.
            Assert.True(Panel.transform.Find("bg/upLine/line4").gameObject.activeSelf);
            Assert.False(Panel.transform.Find("bg/upLine/line3").gameObject.activeSelf);
            // The countdown text is a duration followed by a suffix; stripping the suffix lets
            // TimeSpan parse it. The range allows up to two seconds elapsed from 12300 seconds,
            // which is 3:25:00.
            TimeSpan left = TimeSpan.Parse(Panel.cdTxt.text.Replace("后比武开始", ""));
            Assert.InRange(left.TotalSeconds, 12298, 12300);
            EngineHost.Run(2f);
            TimeSpan later = TimeSpan.Parse(Panel.cdTxt.text.Replace("后比武开始", ""));
            // Two seconds of engine time must move the countdown by 1 to 3 seconds, allowing for
            // frame rounding.
            Assert.InRange((left - later).TotalSeconds, 1, 3);
            run.Click("r105");
            Assert.True(run.Until(() => run.Sent("socket Arena.combatlog {\"id\":\"r105\"}")));
            // Closing returns to the union panel rather than the main screen; a second step from
            // there reaches the main screen.
            run.Click("knightDuelPanel/closeBtn");
            Assert.True(BaseMonoBehaviour.main.knightPanel.gameObject.activeSelf);
            Assert.False(Panel.gameObject.activeSelf);
            run.Click("knightPanel/returnBtn");
            Assert.True(run.Shows("label Index/indexPanel/nameTxt: 勇者"));
        }
    }

    [Fact]
    public void OfficerPicksByClassUpToItsLimitAndSubmits()
    {
        using (GameRun run = new GameRun())
        {
            Open(run);
            run.Click("changeBtn");
            Assert.True(run.UntilShows("当前已选择  [00ff00]6/15[-]"));
            run.Click("btn5");
            run.Click("itemObject(Clone)");
            // Picking under class tab btn5 leaves the count at 6, so that class is already at its
            // limit; picking under btn1 raises it to 7.
            Assert.True(run.Shows("当前已选择  [00ff00]6/15[-]"));
            run.Click("btn1");
            run.Click("itemObject(Clone)");
            Assert.True(run.Shows("当前已选择  [00ff00]7/15[-]"));
            run.Click("okBtn");
            Assert.True(run.UntilShows("14:05已提交"));
            // Submitting sends the seven ids, each followed by a comma including the last, updates
            // the submission time and closes the member panel.
            Assert.True(run.Until(() => run.Sent("socket UnionRace.save {\"uids\":\"10003,10004,10005,10001,10002,10008,10009,\"}")));
            Assert.True(run.Shows("MemberBtn7/nameTxt: [01e402]夜枭[-]"));
            Assert.Null(EngineHost.Find("KnightDuelMemberPanel"));
            run.Click("onceBtn");
            // The one-key fill updates the time again and fills slots up to the tenth.
            Assert.True(run.UntilShows("一键成功！"));
            Assert.True(run.Shows("14:06已提交"));
            Assert.True(run.Shows("MemberBtn10/nameTxt: [01e402]白羽[-]"));
        }
    }

    [Fact]
    public void AnEndedTournamentWithoutRosterShowsEmptySlotsAndNoLike()
    {
        using (GameRun run = new GameRun("union-ended"))
        {
            run.Enter();
            run.Click("KnightDuelPanel");
            Assert.True(run.UntilShows("cdTxt: 比武已结束"));
            Assert.True(run.Shows("stateTxt: [ffff00]未提交[-]"));
            // With no roster, bracket slots show empty or undecided, member slots show unset, and
            // neither the like buttons nor the reward light appear.
            Assert.True(run.Shows("bg/KnightBtn28/nameTxt: 空"));
            Assert.True(run.Shows("bg/KnightBtn101/nameTxt: 待定"));
            Assert.True(run.Shows("MemberBtn1/nameTxt: 未设置"));
            Assert.False(Panel.good1Btn.activeSelf || Panel.good2Btn.activeSelf || Panel.roundLight.activeSelf);
        }
    }

    [Fact]
    public void MemberBelowOfficerMayNotChangeTheRoster()
    {
        using (GameRun run = new GameRun("data-member"))
        {
            Open(run);
            run.Click("changeBtn");
            // A member below officer gets a refusal and the member panel never opens.
            Assert.True(run.Shows("您没有权限修改名单"));
            Assert.Null(EngineHost.Find("KnightDuelMemberPanel"));
        }
    }

    [Fact]
    public void LikeTheFinalOnceAndClaimAReward()
    {
        using (GameRun run = new GameRun())
        {
            Open(run);
            Assert.False(Panel.good2Btn.activeSelf);
            run.Click("good1Btn");
            // Liking one finalist greys both like buttons, so only one like is allowed, and lights
            // the reward box.
            Assert.True(run.Until(() => Panel.good1Btn.GetComponent<UISprite>().isGray));
            Assert.True(run.Until(() => run.Sent("socket UnionRace.agree")));
            Assert.True(Panel.good2Btn.GetComponent<UISprite>().isGray);
            Assert.True(Panel.roundLight.activeSelf);
            run.Click("boxBtn");
            // Opening the box clears the light.
            Assert.False(Panel.roundLight.activeSelf);
            Assert.True(run.UntilShows("award2/unionTxt: [YZ]勇者之盟"));
            Assert.True(run.Shows("award1/nameTxt: 冠军奖励"));
            Assert.True(run.Shows("award1/itemGrid/item0/nameTxt"));
            // Reward 3 is already claimed and disabled.
            Assert.True(run.Shows("button Index/knightDuelPanel/KnightDuelAwardPanel/grid/award3/getBtn3 (disabled)"));
            Assert.True(run.Shows("award3/getBtn3/getTxt: 已领取"));
            run.Click("getBtn2");
            Assert.True(run.UntilShows("award2/getBtn2/getTxt: 已领取"));
            // Claiming reward 2 marks it claimed, sends its id and shows the items received, which
            // leaves gold at 600.
            Assert.True(run.Until(() => run.Sent("socket UnionRace.reward {\"id\":2}")));
            Assert.True(run.Shows("awardGivePanel/grid/item1/nameTxt"));
            Assert.Equal(600, UnitySingleton<DataManager>.Instance.role.gold);
        }
    }
}
