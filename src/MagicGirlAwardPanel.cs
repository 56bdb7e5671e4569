/*
 * Shows the result of a witch fight: one row per reward string in info.resList, plus a line naming
 * each dropped character with its count.
 */
using UnityEngine;

/// <summary>
/// What a witch challenge or sweep gave: its rewards and the characters that dropped.
/// </summary>
public class MagicGirlAwardPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel wordTxt;
    public UIGrid grid;
    public EmailContentItem item;
    public GameObject okBtn;

    public void Awake()
    {
        item.gameObject.SetActive(false);
        UIEventListener.Get(okBtn).onClick = go => gameObject.SetActive(false);
    }

    public void show(MagicGirlPanel.FightBackInfo info)
    {
        gameObject.SetActive(true);
        // batch 1 selects the ten-sweep title, and any other value selects the single-challenge
        // title.
        titleTxt.text = info.batch == 1 ? "扫荡10次奖励" : "挑战奖励";
        TransformUtils.removeAllChilds(grid.gameObject, false);
        foreach (string res in info.resList)
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, item.gameObject);
            row.SetActive(true);
            row.GetComponent<EmailContentItem>().show(ResInfo.str2item(res));
        }
        grid.Reposition();
        string words = string.Empty;
        foreach (System.Collections.DictionaryEntry entry in info.itemList)
        {
            // Each key is looked up in charsList for the character to show. A key whose value is 2
            // adds that character followed by "x2 ".
            words += string.Format("【{0}】x{1} ", Data.activity.actMagicGirl.charsList[entry.Key.ToString()], entry.Value);
        }
        // An empty words string means no character dropped, so the nothing-gained line is shown.
        wordTxt.text = words.Length > 0 ? "获得字: " + words : "本次未获得字";
    }
}
