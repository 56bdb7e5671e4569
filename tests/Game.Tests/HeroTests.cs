/*
 * Covers the special weapon, awakening stones and their crafting, the card collection and quick
 * merge, using the same GameRun harness as the roster tests. Enter waits only for the collection
 * data's Init before returning. Several tests follow one screen across a server round trip: they
 * click, wait for the sent message, then read the counters the reply changed. The "gem-top" data
 * set puts heroes at their limits so the capped messages can be checked.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The heroes' special weapon, awakening stones, stone crafting, card collection and quick merge.
/// </summary>
public class HeroTests
{
    private static DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    /// <summary>
    /// Enters the main scene once the player's heroes, bag and collection have come.
    /// </summary>
    private static GameRun Enter(params string[] dataDirs)
    {
        GameRun run = new GameRun(dataDirs);
        run.Enter();
        // Only the collection's Init flag is awaited.
        Assert.True(run.Until(() => Data.collect.Init), "no player data");
        return run;
    }

    [Fact]
    public void SpecialWeaponAwakensAndLevelsUp()
    {
        using (GameRun run = Enter())
        {
            run.Click("HeroGemPanel");
            Assert.True(run.Shows("treasureSp/nameTxt: [ff8c26]圣光之剑[-]+1"));
            // Box 2 shows 5 owned against 3 needed in green; slot 3 has no hero in the lineup and
            // slot 6 waits on level 20.
            Assert.True(run.Shows("aItemBox2/countTxt: [00ff00]5/3[-]"));
            Assert.True(run.Shows("HeroGemItem3/heroNameTxt: 请前往上阵"));
            Assert.True(run.Shows("HeroGemItem6/heroNameTxt: Lv.20级开启"));
            // The add button on a material shows where it drops instead of buying it.
            run.Click("aItemBox1/addBtn");
            Assert.True(run.Shows("宝具之魂与宝具宝石：秘境第3层掉落"));
            // Awakening takes the weapon from +1 to +2 and sends Gem.wake for hero 7; box 2 then
            // reads 2 of 5 in red, since 5 - 3 = 2 are left and the next step needs 5.
            run.Click("awakeBtn");
            Assert.True(run.UntilShows("treasureSp/nameTxt: [ff8c26]圣光之剑[-]+2"));
            Assert.True(run.Until(() => run.Sent("socket Gem.wake {\"pid\":7}")));
            Assert.True(run.Shows("aItemBox2/countTxt: [ff0000]2/5[-]"));
            // Levelling moves the bonus from 10% to 20%; selecting slot 2 then shows the get
            // button with no weapon name.
            run.Click("upBtn");
            Assert.True(run.UntilShows("treasureSp/levelTxt: Lv.1"));
            Assert.True(run.Shows("levelUp/upTxt: 10% →[00ff00]20%↑[-]"));
            run.Click("HeroGemItem2/con");
            Assert.True(run.Shows("downBg/hasBtn"));
            Assert.False(run.Shows("treasureSp/nameTxt"));
        }
    }

    [Fact]
    public void SpecialWeaponTellsTheMastersQualityCapAndTheTopLevels()
    {
        using (GameRun run = Enter("gem-top"))
        {
            run.Click("HeroGemPanel");
            // The first hero's awakening is held back by the master's quality, and levelling stays
            // locked until awakening +2, so neither button shows.
            Assert.True(run.Shows("awakeSp/wakeTxt: 主角提升到下个品质后可继续觉醒"));
            Assert.True(run.Shows("levelSp/wakeTxt: 觉醒+2之后开启升级"));
            Assert.False(run.Shows("awake/awakeBtn"));
            Assert.False(run.Shows("levelUp/upBtn"));
            // The slot 2 hero is at the top for both awakening and level.
            run.Click("HeroGemItem2/con");
            Assert.True(run.Shows("awakeSp/wakeTxt: 宝具觉醒已达最高"));
            Assert.True(run.Shows("levelSp/wakeTxt: 宝具升级已达最高"));
            Assert.False(run.Shows("levelUp/upBtn"));
            run.Click("HeroGemItem3/con");
            Assert.True(run.Shows("downBg/hasBtn"));
            Assert.False(run.Shows("treasureSp/nameTxt"));
        }
    }

    [Fact]
    public void StoneScreenShowsTheSelectedHerosStones()
    {
        using (GameRun run = Enter())
        {
            run.Click("HeroStonePanel");
            // Stones belong to the selected hero; this hero has three, so there is no fourth.
            Assert.True(run.Shows("HeroStoneItem1/skillLabel: 技[ffff00]Lv.2[-]"));
            Assert.True(run.Shows("levelTxt: 天赋Lv.2"));
            Assert.True(run.Shows("stones/stone1/nameTxt: [00e4ff]勇气之石[-]"));
            Assert.False(run.Shows("stones/stone4"));
            // After choosing hero 2, stone 1 is no longer listed; closing returns to the main
            // index with no merge panel left open.
            run.Click("stones/stone2");
            run.Click("HeroStoneItem2/con");
            Assert.False(run.Shows("stones/stone1"));
            run.Click("heroStonePanel/closeBtn");
            Assert.True(run.Shows("indexPanel/nameTxt"));
            Assert.False(run.Shows("mergyPanel"));
        }
    }

    [Fact]
    public void StoneCraftingSendsTheMergeAndJumpsToTheFloor()
    {
        using (GameRun run = Enter())
        {
            run.Click("HeroStonePanel");
            run.Click("stones/stone1");
            HeroStoneMergyPanel panel = GameRun.Get<HeroStoneMergyPanel>();
            // Stone 1 needs 1 of 1, its materials 3 of 3 and 500 gold, so the merge button is on.
            Assert.True(run.Shows("countTxt: 需要数量 [00ff00]1 / 1[-]"));
            Assert.True(run.Shows("downCountTxt3: [00ff00]3 / 3[-]"));
            Assert.True(run.Shows("costTxt: 合成花费：500金币"));
            Assert.True(panel.okBtn.isEnabled);
            run.Click("mergyPanel/okBtn");
            // After the merge is sent the button turns off, because the materials fall to 0 of 3.
            Assert.True(run.Until(() => run.Sent("socket RoleWake.merge {\"id\":\"stone_atk2\"}") && !panel.okBtn.isEnabled));
            Assert.True(run.Shows("downCountTxt1: [ffffff]0 / 3[-]"));
            // The get button jumps to mystery floor 3: the floor id is set at once, before mystery
            // data loads, and both the merge and stone panels close.
            run.Click("mergyPanel/getBtn");
            Assert.Equal(3, Data.mystery.id);
            Assert.False(panel.gameObject.activeSelf);
            Assert.True(run.Until(() => Data.mystery.Init));
            Assert.False(BaseMonoBehaviour.main.heroStonePanel.gameObject.activeSelf);
            // Returning from the mystery goes to the main index, not back to the stone screen.
            run.Click("mysteryPanel/returnBtn");
            Assert.True(BaseMonoBehaviour.main.indexPanel.gameObject.activeSelf);
            Assert.False(BaseMonoBehaviour.main.heroStonePanel.gameObject.activeSelf);
            Assert.False(BaseMonoBehaviour.main.mysteryPanel.gameObject.activeSelf);
            run.Click("HeroStonePanel");
            run.Click("stones/stone3");
            // Stone 3 needs hero level 40; clicking a material or a stone box shows that item's
            // own craft cost, 500 or 5000 gold.
            Assert.True(run.Shows("limitTxt: 要求勇者等级 40"));
            run.Click("downItemBox1");
            Assert.True(run.Shows("costTxt: 合成花费：500金币"));
            run.Click("stoneItemBox1");
            Assert.True(run.Shows("costTxt: 合成花费：5000金币"));
            Assert.False(run.Shows("stoneItemBox2"));
            // Floor 8 is refused until the floor before it is cleared, and the panel stays open.
            run.Click("mergyPanel/getBtn");
            Assert.True(run.Shows("您无法进入秘境第8层，请通关上一层"));
            run.Click("downItemBox3");
            Assert.True(run.Shows("downBox/nameTxt: [00e4ff]坚壁之石[-]"));
            // The third material has no get source, so its get button is off.
            Assert.False(panel.getBtn.isEnabled);
            run.Click("stones/stone1");
            // Stone 1's floor 3 is open, so no refusal shows and the panel closes.
            run.Click("mergyPanel/getBtn");
            Assert.False(run.Shows("您无法进入秘境第3层"));
            Assert.False(panel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void CollectionMountsAndTakesOffCards()
    {
        using (GameRun run = Enter())
        {
            run.Click("CollectPanel");
            CollectItem entry = GameRun.Get<CollectPanel>().transform.FindChild("grid/collect1").GetComponent<CollectItem>();
            // The collect1 entry starts with its done mark hidden.
            Assert.False(entry.done.activeSelf);
            run.Click("heroGrid/card2");
            Assert.True(run.Shows("是否将[ff8c26]光明骑士卡[-]镶嵌到此处？"));
            run.Click("Dialog/okBtn");
            Assert.True(run.Until(() => entry.done.activeSelf));
            // Mounting card 2 sends Collect.set with type 1, id 1 and pos 2 and turns on the done
            // mark.
            Assert.True(run.Until(() => run.Sent("socket Collect.set {\"type\":1,\"id\":1,\"pos\":2}")));
            run.Click("heroGrid/card1");
            Assert.True(run.Shows("是否将[d200ff]圣骑士卡[-]卸载？"));
            run.Click("Dialog/okBtn");
            // Removing card 1 clears collect1's done mark; collect2's number badge then shows.
            Assert.True(run.Until(() => !entry.done.activeSelf));
            Assert.True(GameRun.Get<CollectPanel>().transform.FindChild("grid/collect2").GetComponent<CollectItem>().tipNum.gameObject.activeSelf);
        }
    }

    [Fact]
    public void QuickMergeSendsFiveCardsOfAGrade()
    {
        using (GameRun run = Enter())
        {
            run.Click("QuickPanel");
            // Grade C has 5 of 5 cards and grade B 1 of 5; the buttons stop at btn6.
            Assert.True(run.Shows("countTxt1: 需C级卡[00ff00]5/5[-]"));
            Assert.True(run.Shows("countTxt2: 需B级卡[ff0000]1/5[-]"));
            Assert.True(run.Shows("quickPanel/btn6"));
            Assert.False(run.Shows("quickPanel/btn7"));
            run.Click("quickPanel/btn1");
            Assert.True(run.UntilShows("countTxt2: 需B级卡[ff0000]2/5[-]"));
            // Merging five C cards makes one B (B goes from 1 to 2, C from 5 to 0); the message
            // lists the five card ids joined by commas.
            Assert.True(run.Until(() => run.Sent("socket RoleMerge.hero {\"data\":\"c1,c2,c3,c5,c6\"}")));
            Assert.True(run.Shows("countTxt1: 需C级卡[ff0000]0/5[-]"));
            // With no C cards left, a second merge shows the shortage message.
            run.Click("quickPanel/btn1");
            Assert.True(run.Shows("此种勇者卡数量不足"));
        }
    }
}
