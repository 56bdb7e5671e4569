/*
 * Drives the game through GameRun from login into the adventure screens, and checks both the shown
 * text and the objects behind it. Each test builds its own GameRun in a using block and calls
 * Enter first. It then alternates clicks with waits on a condition (Until, UntilShows) wherever a
 * result can come frames after the click. Data and Main are short reads of the DataManager
 * singleton and the main index object, whose fields the assertions inspect directly.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The adventure: the world map and its stage select, the dungeon type, the chest, monster and
/// maze events, and the test battle.
/// </summary>
public class AdventureTests
{
    /// <summary>
    /// Shortcut to the DataManager singleton, whose adventure and role fields the tests poll and
    /// compare with the screens.
    /// </summary>
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    /// <summary>
    /// The root object whose panels (worldPanel, chestPanel, fightPanel and the rest) the tests
    /// reach into.
    /// </summary>
    private static IndexMain Main
    {
        get { return BaseMonoBehaviour.main; }
    }

    /// <summary>
    /// Tells whether a stage item's star number star is lit, judged by the active state of the
    /// child named star under star1, star2 or star3. Any value other than 1 or 2 picks star3, so
    /// Lit(item, 0) reads star3 as well.
    /// </summary>
    private static bool Lit(WorldItem item, int star)
    {
        GameObject go = star == 1 ? item.star1 : star == 2 ? item.star2 : item.star3;
        return go.transform.FindChild("star").gameObject.activeSelf;
    }

    [Fact]
    public void WorldMapShowsAreaStagesStarsAndEntersAStage()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // Waits for Data.adventure.Init before opening the map; every later check on areas and
            // stages reads that data.
            Assert.True(run.Until(() => Data.adventure.Init));
            run.Click("WorldPanel");
            Assert.True(run.Shows("bg1/m1/levelTxt: (Lv.1 ~ Lv.10)"));
            // Only area m1 is on the map with this data, unlike the data-second-area run below,
            // where bg1/m2 can be clicked.
            Assert.False(run.Shows("bg1/m2"));
            run.Click("bg1/m1");
            Assert.True(run.Shows("worldItem0/title: 迷雾森林 Lv.1"));
            // worldItem2 is listed but its button is disabled, while worldItem0 (Lv.1) and
            // worldItem1 (Lv.5) can be entered.
            Assert.True(run.Shows("button Index/selectPanel/grid/worldItem2 (disabled)"));
            WorldItem first = Main.worldPanel.selectPanel.grid.transform.FindChild("worldItem0").GetComponent<WorldItem>();
            WorldItem second = Main.worldPanel.selectPanel.grid.transform.FindChild("worldItem1").GetComponent<WorldItem>();
            // Polls until the second stage's star2 is dark. It then expects star1 lit on that
            // stage, all three stars on the first stage, and the aSign mark on the first item
            // only.
            Assert.True(run.Until(() => !Lit(second, 2)));
            Assert.True(Lit(second, 1) && Lit(first, 3));
            Assert.True(first.aSign.activeSelf && !second.aSign.activeSelf);
            // With this area not yet cleared, both arrows refuse: leftBtn with the
            // must-clear-this-area notice, rightBtn with the already-the-first-area notice.
            run.Click("selectPanel/leftBtn");
            Assert.True(run.Shows("必须通关本区域才能切换到下一区域"));
            run.Click("selectPanel/rightBtn");
            Assert.True(run.Shows("当前区域已经是最开始的区域了"));
            run.Click("worldItem1");
            Assert.True(run.UntilShows("adventrue/titleTxt: 精灵湖畔 Lv.5"));
            // Entering worldItem1 sends RoleExplore.start with id 2 and stores 2 in
            // Data.adventure.id, so item index 1 maps to stage id 2 here.
            Assert.True(run.Until(() => run.Sent("socket RoleExplore.start {\"id\":2}")));
            Assert.Equal(2, Data.adventure.id);
            // The world panel closes behind the adventure screen, while the index panel still
            // shows the hero's name.
            Assert.False(Main.worldPanel.gameObject.activeSelf);
            Assert.True(run.Shows("indexPanel/nameTxt: 勇者"));
        }
    }

    [Fact]
    public void SecondAreaStarsPassOverStagesOfOtherAreas()
    {
        // The named data set lets the second area, bg1/m2, be opened, and its first stage is
        // checked for its own stars.
        using (GameRun run = new GameRun("data-second-area"))
        {
            run.Enter();
            Assert.True(run.Until(() => Data.adventure.Init));
            run.Click("WorldPanel");
            run.Click("bg1/m2");
            Assert.True(run.Shows("worldItem0/title: 荒野古道 Lv.10"));
            WorldItem first = Main.worldPanel.selectPanel.grid.transform.FindChild("worldItem0").GetComponent<WorldItem>();
            // On this stage only star2's child ends up active; star1 and star3 stay dark.
            Assert.True(run.Until(() => !Lit(first, 1)));
            Assert.True(Lit(first, 2) && !Lit(first, 3));
        }
    }

    /// <summary>
    /// Shared steps up to the second stage's adventure screen, for the tests that start there.
    /// </summary>
    private static void EnterSecondStage(GameRun run)
    {
        run.Enter();
        Assert.True(run.Until(() => Data.adventure.Init));
        run.Click("WorldPanel");
        run.Click("bg1/m1");
        run.Click("worldItem1");
        Assert.True(run.UntilShows("adventrue/titleTxt: 精灵湖畔 Lv.5"));
    }

    [Fact]
    public void AdventureDifficultyDropDownPicksNightmareThenNormal()
    {
        using (GameRun run = new GameRun())
        {
            EnterSecondStage(run);
            AdventrueGroup group = Main.adventrue.adventrueGroup;
            // selectBtn opens the list (grid) together with the dark overlay black. Picking an
            // entry sets the selected sprite and closes both.
            run.Click("adventrueGroup/selectBtn");
            Assert.True(group.grid.gameObject.activeSelf && group.black.activeSelf);
            run.Click("selectListBtn1");
            // selectListBtn1 gives the emeng sprite and selectListBtn0 the nomal sprite, names
            // spelled as the sprites have them.
            Assert.Equal("emeng", group.selected.spriteName);
            Assert.False(group.grid.gameObject.activeSelf || group.black.activeSelf);
            run.Click("adventrueGroup/selectBtn");
            run.Click("selectListBtn0");
            Assert.Equal("nomal", group.selected.spriteName);
            run.Click("adventrueGroup/selectBtn");
            // On reopening, the last pick, selectListBtn0, is the one marked true, and a click on
            // the overlay closes the list without a pick.
            Assert.True(run.Shows("selectListBtn0 = true"));
            run.Click("adventrueGroup/black");
            Assert.False(group.grid.gameObject.activeSelf);
        }
    }

    [Fact]
    public void ChestEventTellsItsTextAndTheTappedChestOpensThenCloses()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // The opening line, the hero's name in white and the tap hint are all present as soon
            // as the panel opens.
            run.Click("ChestPanel");
            Assert.True(run.Shows("chestPanel/talkTxt: 草丛里藏着一个宝箱，打开看看吧！"));
            Assert.True(run.Shows("chestPanel/nameTxt: [FFFFFF]勇者[-]"));
            Assert.True(run.Shows("chestPanel/descTxt: 点击宝箱打开"));
            // The tap is made only once the arrow shows, that is, once the opening line has been
            // typed out.
            Assert.True(run.Until(() => Main.chestPanel.arrow.activeSelf));
            // The tap hides the arrow at once; it comes back once the reply's text is typed, which
            // may be within the tap's frame.
            Assert.True(EngineHost.Click("chestPanel/bigChest"));
            Assert.False(Main.chestPanel.arrow.activeSelf);
            // The talk line is replaced by the reply, and event 0 has been sent by the time that
            // reply shows.
            Assert.True(run.UntilShows("chestPanel/talkTxt: 宝箱打开了，里面是闪闪发光的彩钻！", 1));
            Assert.True(run.Sent("socket RoleExplore.event {\"index\":0}"));
            // Then the big chest animation plays, the hint line is gone, and the whole panel
            // closes by itself shortly afterwards.
            Assert.True(run.Until(() => Main.chestPanel.bigChest.isPlaying, 0.2f));
            Assert.False(run.Shows("chestPanel/descTxt"));
            Assert.True(run.Until(() => !Main.chestPanel.gameObject.activeSelf, 1.5f));
        }
    }

    [Fact]
    public void MonsterEventPlaysItsLinesWithPossibleRewardsThenSendsTheEvent()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // Waits for role.cpi to hold 10000 before opening, so the panel opens with that value
            // in place for the risk line asserted below.
            Assert.True(run.Until(() => Data.role.cpi == 10000));
            run.Click("MonsterAttackPanel");
            // okBtn is still disabled when the panel opens, before its opening line has finished
            // typing.
            Assert.True(run.Shows("monsterAttackPanel/okBtn (disabled)"));
            Assert.True(run.Shows("descTxt: 风险评估：[ff0000]危险"));
            Assert.True(run.Shows("itemDescTxt: 可能获得物品："));
            // Two possible rewards fill itemTxt1 and itemTxt2, and the third icon slot stays
            // hidden.
            Assert.True(run.Shows("bg/itemTxt1: [ff8c26]彩钻[-] x20"));
            Assert.True(run.Shows("bg/itemTxt2: [01e402]金币[-] x500"));
            Assert.False(Main.monsterAttackPanel.transform.FindChild("bg/smallIcon3").gameObject.activeSelf);
            Assert.True(run.UntilShows("monsterAttackPanel/talkTxt: 站住！想过去就留下买路钱！", 1));
            Assert.True(run.Shows("monsterAttackPanel/nameTxt: [01e402]哥布林[-]"));
            Assert.True(run.Shows("monsterAttackPanel/btnTxt: 确定"));
            // The first okBtn click only moves to the second line and relabels the button from 确定
            // to 开战, sending nothing. The second click closes the panel and then sends event 0.
            run.Click("monsterAttackPanel/okBtn");
            Assert.True(run.Shows("monsterAttackPanel/talkTxt: 那就手底下见真章吧！"));
            Assert.True(run.Shows("monsterAttackPanel/btnTxt: 开战"));
            Assert.False(run.Sent("socket RoleExplore.event"));
            run.Click("monsterAttackPanel/okBtn");
            Assert.False(Main.monsterAttackPanel.gameObject.activeSelf);
            Assert.True(run.Until(() => run.Sent("socket RoleExplore.event {\"index\":0}")));
        }
    }

    [Fact]
    public void MonsterEventWithoutLinesShowsTheNoticeAndSendsTheEvent()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            ((main_event)CacheData.Instance.MainEventList[2]).event_des = "";
            // With event_des of MainEventList entry 2 emptied just before, the panel has no lines
            // to play. It enables okBtn and shows the fallback notice, and a single click ends the
            // event.
            run.Click("MonsterAttackPanel");
            Assert.True(run.Until(() => Main.monsterAttackPanel.okBtn.isEnabled, 1));
            Assert.True(run.Shows("monsterAttackPanel/talkTxt:  请联系下策划！"));
            run.Click("monsterAttackPanel/okBtn");
            Assert.False(Main.monsterAttackPanel.gameObject.activeSelf);
            Assert.True(run.Until(() => run.Sent("socket RoleExplore.event {\"index\":0}")));
        }
    }

    [Fact]
    public void MazeMonsterTalksThenTheMazeRunsOn()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            // Same cpi wait as in the monster event, before the risk line is read.
            Assert.True(run.Until(() => Data.role.cpi == 10000));
            run.Click("MazeMonsterPanel");
            Assert.True(run.Shows("mazeMonsterPanel/descTxt: 风险评估：[ff0000]危险"));
            Assert.True(run.UntilShows("mazeMonsterPanel/talkTxt: 迷宫深处不容外人踏足！", 1));
            Assert.True(run.Shows("mazeMonsterPanel/nameTxt: [01e402]骷髅守卫[-]"));
            // Each okBtn click steps the talk: first the monster's line, then the hero's reply
            // with the button relabelled 前进. The next click closes the panel, and the maze move
            // sends row 1, col 1.
            run.Click("mazeMonsterPanel/okBtn");
            Assert.True(run.Shows("mazeMonsterPanel/talkTxt: 我只是路过而已。"));
            Assert.True(run.Shows("mazeMonsterPanel/nameTxt: [FFFFFF]勇者[-]"));
            Assert.True(run.Shows("mazeMonsterPanel/btnTxt: 前进"));
            run.Click("mazeMonsterPanel/okBtn");
            Assert.False(Main.mazeMonsterPanel.gameObject.activeSelf);
            Assert.True(run.Until(() => run.Sent("socket Maze.run {\"row\":1,\"col\":1}")));
        }
    }

    /// <summary>
    /// Counts the living avatars among six consecutive ids of addedMonsters. Alive(panel, 1) reads
    /// ids 1 to 6 and Alive(panel, 101) reads ids 101 to 106, the two armies.
    /// </summary>
    private static int Alive(FightPanel panel, int firstId)
    {
        int alive = 0;
        for (int id = firstId; id < firstId + 6; id++)
            alive += ((SuperAvatar)panel.addedMonsters[id]).dead ? 0 : 1;
        return alive;
    }

    [Fact]
    public void TestBattleArmiesAttackInTurnUntilOneSideIsGone()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("FightPanel");
            FightPanel panel = Main.fightPanel;
            // Both armies start at full health, checked on avatar 1 and avatar 106.
            Assert.True(run.Shows("BattleAvatar1/hpTxt: 100/100"));
            Assert.True(run.Shows("BattleAvatar106/hpTxt: 100/100"));
            run.Click("fightPanel/testBtn");
            // The battle runs until one army has no one alive, and the other side must still have
            // survivors.
            Assert.True(run.Until(() => Alive(panel, 1) == 0 || Alive(panel, 101) == 0, 300));
            int left = Alive(panel, 1), right = Alive(panel, 101);
            Assert.True(left + right > 0);
            // Running EngineHost.Run(5) further must change neither count, so the fighting has
            // stopped once a side is gone.
            EngineHost.Run(5);
            Assert.Equal(left, Alive(panel, 1));
            Assert.Equal(right, Alive(panel, 101));
            // The last check names the wiped-out side's avatars, whose hp text must no longer be
            // shown.
            Assert.False(run.Shows((left == 0 ? "BattleAvatar1" : "BattleAvatar10") + "/hpTxt"));
        }
    }
}
