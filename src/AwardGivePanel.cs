/*
 * Clears the grid and adds one clone of the hidden itemBox for each item parsed from the reward
 * string, then repositions. Any click on closeBtn hides the panel again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the items of a reward string; a click anywhere closes it.
/// </summary>
public class AwardGivePanel : BaseMonoBehaviour
{
    public UIGrid grid;
    public ItemBox itemBox;
    public UISprite descSp;
    public GameObject tipTxt;
    public GameObject closeBtn;

    void Awake()
    {
        itemBox.gameObject.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    public void show(string res, bool showNum)
    {
        gameObject.SetActive(true);
        TransformUtils.removeAllChilds(grid.gameObject, false);
        List<ItemInfo> list = ResInfo.str2itemList(res);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject box = NGUITools.AddChild(grid.gameObject, itemBox.gameObject);
            box.name = "item" + i;
            // showNum is passed straight through to every box. Boxes are named item0, item1 and so
            // on, in parse order.
            box.GetComponent<ItemBox>().show(list[i], showNum);
        }
        grid.Reposition();
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
}
