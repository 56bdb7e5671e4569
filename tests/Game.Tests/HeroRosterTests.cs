/*
 * Drives the hero screens through a GameRun that enters the main scene, clicks named objects,
 * drags or holds them through EngineHost, and checks shown text, live DataManager state and the
 * socket messages sent. Each test builds its own run through Enter, which returns only once hero
 * data reports Init, so no check races the first load. The using block ends the run when the test
 * finishes. Data directories passed to Enter pick other fixture sets, such as one whose hero is at
 * the top level.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The heroes' lineup, dismissal, food, catalogue, skills, level bonus and awakening list.
/// </summary>
public class HeroRosterTests
{
    /// <summary>
    /// The same DataManager the panels draw from, so a check on it sees what the UI acted on.
    /// </summary>
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    /// <summary>
    /// Enters the main scene once the player's heroes have come.
    /// </summary>
    private static GameRun Enter(params string[] dataDirs)
    {
        // Only hero data is awaited here, which is all these tests need before opening hero
        // panels.
        GameRun run = new GameRun(dataDirs);
        run.Enter();
        // Until yields a bool, so a wait that never succeeds fails here with this message.
        Assert.True(run.Until(() => Data.hero.Init), "no heroes");
        return run;
    }

    [Fact]
    public void LineupFieldsADraggedHeroAndShowsEmptyAndLockedSlots()
    {
        using (GameRun run = Enter())
        {
            // With the default data, slot 1 holds a hero, slot 5 asks for a drag, slot 6 waits on
            // level 20 and slot 9 is not open at all.
            run.Click("HerosPanel");
            Assert.True(run.Shows("slot1/heroNameTxt: [ff8c26]光明骑士[-]"));
            Assert.True(run.Shows("slot5/heroNameTxt: 拖动勇者上阵"));
            Assert.True(run.Shows("slot6/heroNameTxt: Lv.20级开启"));
            Assert.True(run.Shows("slot9/heroNameTxt: 尚未开启"));
            // The drag onto locked slot 6 completes as a gesture, but hero 9 is not placed: the
            // next check finds it still in the list.
            Assert.True(EngineHost.Drag("hero9", "slot6/con"));
            Assert.True(run.Shows("heroList/grid/heroItem(Clone)/nameTxt: [00e4ff]森林射手[-]"));
            // Dropping the list item on occupied slot 1 swaps the heroes: hero 9 takes position 1
            // and the displaced hero moves back into the list.
            Assert.True(EngineHost.Drag("heroItem(Clone)", "slot1/con"));
            // The local position and the RoleTeam.sethero message are awaited separately because
            // their order is not fixed.
            Assert.True(run.Until(() => Data.hero.getHeroInfo(9).pos == 1));
            Assert.True(run.Until(() => run.Sent("socket RoleTeam.sethero {\"pos\":1,\"pid\":9}")));
            Assert.True(run.Shows("slot1/heroNameTxt: [00e4ff]森林射手[-]"));
            Assert.True(run.Shows("heroList/grid/heroItem(Clone)/nameTxt: [ff8c26]光明骑士[-]"));
            Assert.True(run.Shows("expPanel/nameTxt: [00e4ff]森林射手[-]"));
            // Closing the screen hides the slots and the experience panel together.
            run.Click("herosPanel/closeBtn");
            Assert.False(run.Shows("slot1"));
            Assert.False(run.Shows("expPanel"));
        }
    }

    [Fact]
    public void DismissalPreviewsTheReturnsThenSells()
    {
        using (GameRun run = Enter())
        {
            run.Click("HerosPanel");
            // Dragging a hero onto the dismiss area opens a confirmation listing what comes back:
            // one card of that hero, 5000 gold and 3 food.
            Assert.True(EngineHost.Drag("hero9", "fireOut"));
            Assert.True(run.UntilShows("firePanel/getTxt: [00e4ff]森林射手卡[-] X 1      [01e402]金币[-]X5000\\n\\n[01e402]面包[-] X 3"));
            Assert.True(run.Shows("firePanel/title: 是否确定要解雇[00e4ff]森林射手[-]"));
            run.Click("firePanel/okBtn");
            // The sell request carries the hero id and master 0; the bag count reads 8 both right
            // after it is sent and once the hero is gone.
            Assert.True(run.Until(() => run.Sent("socket RoleHero.sell {\"pid\":9,\"master\":0}")));
            Assert.True(run.Shows("bagNumTxt: 8"));
            Assert.True(run.Until(() => Data.hero.getHeroInfo(9) == null));
            Assert.False(run.Shows("heroList/grid/hero"));
            Assert.True(run.Shows("bagNumTxt: 8"));
        }
    }

    [Fact]
    public void HoldingFoodPilesItUpAndReleasingFeedsIt()
    {
        using (GameRun run = Enter())
        {
            run.Click("HerosPanel");
            // Holding the food for one second piles up every owned piece: owned drops to 0 while
            // the preview still reads 1700/5000.
            Assert.True(EngineHost.Press("food1"));
            EngineHost.Run(1);
            Assert.True(run.Shows("food1/hasTxt: 拥有：0个"));
            Assert.True(run.Shows("expPanel/expTxt: 经验：1700/5000"));
            Assert.True(EngineHost.Release("food1"));
            Assert.True(run.Until(() => Data.bag.getItemCount("food_1") == 0));
            // Release sends the piled count, here 5, in one RoleHero.addexp message for hero 7.
            Assert.True(run.Until(() => run.Sent("socket RoleHero.addexp {\"pid\":7,\"sysid\":\"food_1\",\"num\":5}")));
            Assert.True(run.Shows("expPanel/expTxt: 经验：1700/5000"));
            // With no food left, one frame of pressing is enough to show the shortage message.
            Assert.True(EngineHost.Press("food1"));
            EngineHost.Frame();
            Assert.True(run.Shows("您的食物数量不足"));
        }
    }

    [Fact]
    public void FoodPreviewCountsTheLastPartialStep()
    {
        using (GameRun run = Enter())
        {
            run.Click("HerosPanel");
            // Food 2 gives more than the level needs, so the preview reads 7700/5000 and shows a
            // total past the cap rather than stopping at it.
            Assert.True(EngineHost.Press("food2"));
            EngineHost.Run(1);
            Assert.True(run.Shows("food2/hasTxt: 拥有：0个"));
            Assert.True(run.Shows("expPanel/expTxt: 经验：7700/5000"));
        }
    }

    [Fact]
    public void CatalogueFiltersAndSortsAndOpensTheCard()
    {
        using (GameRun run = Enter())
        {
            run.Click("HeroShowListPanel");
            HeroShowList list = GameRun.Get<HeroShowListPanel>().heroList;
            // By default the catalogue lists 6 heroes, uid 1003 first, and one hero's name does
            // not appear.
            Assert.Equal(6, list.Length());
            Assert.Equal(1003, list.getChild(0).GetComponent<HeroListHeadItem>().info.uid);
            Assert.False(run.Shows("风暴领主"));
            // Each filter narrows the list left by the ones before: sort 1000 puts 1004 first,
            // quality 102 leaves 3, major 11 leaves 2 and kind 10002 leaves none.
            run.Click("newType/selectBtn2");
            run.Click("newType/Grid/selectListBtn1000");
            Assert.Equal(1004, list.getChild(0).GetComponent<HeroListHeadItem>().info.uid);
            run.Click("qualityType/selectBtn2");
            run.Click("qualityType/Grid/selectListBtn102");
            Assert.Equal(3, list.Length());
            run.Click("majorType/selectBtn2");
            run.Click("majorType/Grid/selectListBtn11");
            Assert.Equal(2, list.Length());
            run.Click("kindType/selectBtn2");
            run.Click("kindType/Grid/selectListBtn10002");
            Assert.Equal(0, list.Length());
            run.Click("kindType/selectBtn2");
            run.Click("kindType/Grid/selectListBtn10001");
            run.Click("newType/selectBtn2");
            run.Click("newType/Grid/selectListBtn1001");
            // The catalogue card shows skills at Lv.1, unlike the lineup card, where the hero's
            // own levels appear.
            run.Click("heroItem(Clone)");
            Assert.True(run.Shows("cardPanel/nameTxt: [ff8c26]雷霆战神[-]"));
            Assert.True(run.Shows("skill101/skillTxt: [f5d174]圣光斩 Lv.1[-]"));
        }
    }

    [Fact]
    public void HeroCardListsSkillsWithLevelsAndLocks()
    {
        using (GameRun run = Enter())
        {
            run.Click("HerosPanel");
            // Opening the slot 1 hero gives its real skill levels; the third skill is drawn in
            // grey, marked inactive and has its lock image on.
            run.Click("slot1/con");
            Assert.True(run.Shows("skill101/skillTxt: [f5d174]圣光斩 Lv.2[-]"));
            Assert.True(run.Shows("skill101/skillDescTxt: [e5e5e5]对一名敌人造成1540点伤害[-]"));
            Assert.True(run.Shows("skill102/skillTxt: [f5d174]守护之盾 Lv.2[-]"));
            Assert.True(run.Shows("skill104/skillTxt: [b1ab9b]神圣审判 Lv.2[-] (未激活)"));
            Assert.True(GameRun.Get<CardPanel>().skillList.getChild(2).GetComponent<CardSkillItem>().lockImg.activeSelf);
        }
    }

    [Fact]
    public void SkillUpgradePopupNamesTheLevelAndCloses()
    {
        using (GameRun run = Enter())
        {
            run.Click("HeroSkillSuccessPanel");
            Assert.True(run.Shows("currentTxt: 勇者所有技能提升到2级！"));
            // The level is shown twice, as text and as the number sprite "2s"; clicking the black
            // backdrop closes the popup.
            Assert.Equal("2s", GameRun.Get<HeroSkillSuccessPanel>().numSign.spriteName);
            run.Click("heroSkillSuccessPanel/black");
            Assert.False(run.Shows("currentTxt"));
        }
    }

    [Fact]
    public void LevelBonusShowsTheTierAndTheNext()
    {
        using (GameRun run = Enter())
        {
            run.Click("HeroExpWelfarePanel");
            // The bonus text names the current tier, heroes above level 20, then the next one at
            // level 30.
            Assert.True(run.Shows("descTxt1: 你的阵容中达到[FFFF00]20[-]级以上的勇者>[FFFF00]2名[-]"));
            Assert.True(run.Shows("descTxt3: 下阶要求: [FFFF00]30[-]级以上的勇者>[FFFF00]2名[-]"));
            Assert.True(run.Shows("heroExpWelfarePanel/cpiTxt: 1000"));
        }
    }

    [Fact]
    public void LevelBonusAtTheTopTier()
    {
        using (GameRun run = Enter("data-heroes-top"))
        {
            run.Click("HeroExpWelfarePanel");
            // At the top tier the next-requirement line is replaced by a message that the bonus is
            // at its highest.
            Assert.True(run.Shows("descTxt2: 加成如下: 所有阵上勇者基础属性提升[00FF00]10%[-]"));
            Assert.True(run.Shows("descTxt3: 勇者进食加成已达最高"));
        }
    }

    [Fact]
    public void LineupShowsAHeroAtTheTopLevel()
    {
        using (GameRun run = Enter("data-heroes-top"))
        {
            run.Click("HerosPanel");
            // A level 31 hero's experience line shows only the amount, 100, with no cap after it.
            Assert.True(run.Shows("heroList/grid/hero9/heroLv: 31"));
            Assert.True(EngineHost.Drag("hero9", "slot3/con"));
            Assert.True(run.Shows("expPanel/nameTxt: [00e4ff]森林射手[-]"));
            Assert.True(run.Shows("expPanel/expTxt: 经验：100"));
        }
    }

    [Fact]
    public void AwakenListRowsPickAHero()
    {
        using (GameRun run = Enter())
        {
            run.Click("HeroAwakeList");
            // Rows show each hero's awakening and level; clicking hero 8 makes it the selection.
            Assert.True(run.Shows("hero7/wakeTxt: 觉醒+3"));
            Assert.True(run.Shows("hero9/levelTxt: Lv.10"));
            run.Click("heroAwakeList/heroList/grid/hero8");
            Assert.True(run.Shows("selectTxt: [d200ff]圣骑士[-]"));
        }
    }
}
