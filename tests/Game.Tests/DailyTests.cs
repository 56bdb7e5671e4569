/*
 * Checks the daily activity panel and the check-in board by clicking through a GameRun and
 * inspecting panels, sent requests and role data on DataManager. Day reads a check-in cell
 * straight from the grid, so tests can look at its bu, today and gou markers without going through
 * screen text.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Daily activities and their chests, the daily check-in board.
/// </summary>
public class DailyTests
{
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    private static SignInItem Day(int day)
    {
        // Days are 1-based: day n is grid child n - 1, so Day(8) reads the eighth cell. Day 0, or
        // a day past the grid's child count, is out of range.
        return BaseMonoBehaviour.main.signInPanel.grid.transform.GetChild(day - 1).GetComponent<SignInItem>();
    }

    [Fact]
    public void DailyActivitiesShowSixRowsJumpAndOpenAChestAtItsPoints()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("DailyPanel");
            // At 45 of 100 points, box2 opens on a click. Box3 needs 60 points, so it only shows
            // what it needs and no box 3 request goes out.
            Assert.True(run.UntilShows("[00ff00]45/100[-]"));
            Assert.True(run.Shows("activeItem1/countTxt: 3/5"));
            Assert.True(run.Shows("activeItem2/countTxt: [ff0000]15级开启[-]"));
            Assert.True(run.Shows("activeItem4/endTxt: [FFFF00]下一轮: [00FF00]20:00[FFFF00]开启"));
            Assert.True(run.Shows("activeItem6/countTxt: 卡片：2/3"));
            DailyActiveScrollView list = BaseMonoBehaviour.main.dailyPanel.activeList;
            Assert.Equal(new[] { "item1", "item1", "item2" }, new[] { list.getChild(0).name, list.getChild(1).name, list.getChild(2).name });
            run.Click("box3");
            Assert.True(run.Shows("needTxt: 60活跃奖励:"));
            run.Click("box2");
            Assert.True(run.Until(() => BaseMonoBehaviour.main.dailyPanel.box2.isOpen));
            Assert.True(run.Until(() => run.Sent("socket ActActive.box {\"id\":2}")));
            Assert.False(run.Sent("socket ActActive.box {\"id\":3}"));
            // Going to an activity hides the daily panel, and backing out of the arena lands on
            // the index, not on the daily panel.
            run.Click("activeItem5/goBtn");
            Assert.True(BaseMonoBehaviour.main.arena2Panel.gameObject.activeSelf);
            Assert.False(BaseMonoBehaviour.main.dailyPanel.gameObject.activeSelf);
            run.Click("arena2Panel/backBtn");
            Assert.True(BaseMonoBehaviour.main.indexPanel.gameObject.activeSelf);
            Assert.False(BaseMonoBehaviour.main.dailyPanel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void CheckInMarksTodayAndShowsItsRewards()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("SignInPanel");
            Assert.True(run.Shows("day4/countTxt: x1000"));
            Assert.True(Day(3).bu.activeSelf);
            Assert.False(Day(9).bu.activeSelf);
            // In the default replies, day 8 is today and unsigned, day 3 can be made up and day 9
            // cannot.
            Assert.True(Day(8).today.activeSelf);
            Assert.False(Day(8).gou.activeSelf);
            run.Click("signBtn");
            Assert.True(run.Shows("signBtn (disabled)"));
            Assert.True(run.Until(() => Day(8).gou.activeSelf));
            // A normal sign-in sends point as the string "0" and raises role.signin to 1, while a
            // make-up sends its day number.
            Assert.True(run.Until(() => run.Sent("socket Sign.start {\"point\":\"0\"}")));
            Assert.Equal(1, Data.role.signin);
            Assert.True(run.Shows("panel/item/numTxt: x1000"));
            run.Click("panel/okBtn");
            Assert.False(BaseMonoBehaviour.main.signInPanel.gameObject.activeSelf);
            Assert.True(run.Shows("Index/indexPanel/nameTxt"));
        }
    }

    [Fact]
    public void MakeUpDayAsksForDiamondsAndShowsAllItsExtras()
    {
        using (GameRun run = new GameRun("data-makeup"))
        {
            run.Enter();
            run.Click("SignInPanel");
            SignInDetailPanel detail = BaseMonoBehaviour.main.signInPanel.panel;
            // show is called directly with day 8's info to check that this data gives that day no
            // second reward item.
            detail.show(Day(8).signInfo);
            Assert.False(detail.item2.gameObject.activeSelf);
            run.Click("day3/box");
            Assert.True(run.Shows("您确定要花费20彩钻(优先消耗钻石)补打卡吗?"));
            run.Click("okButton");
            Assert.True(run.Until(() => Day(3).gou.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket Sign.start {\"point\":3}")));
            Assert.False(Day(3).bu.activeSelf);
            // A made-up day leaves role.signin at 0, unlike signing today, while the detail
            // panel's fourth item shows.
            Assert.Equal(0, Data.role.signin);
            Assert.True(detail.item4.gameObject.activeSelf);
        }
    }
}
