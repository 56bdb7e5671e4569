/*
 * Opens the panel and rebuilds it on every show. Old rows are cleared, then one label per
 * Data.arena.rankList entry is cloned from the hidden itemTxt template into the grid.
 */
using UnityEngine;

/// <summary>
/// The arena's rank list: a row a player, in the server's order.
/// </summary>
public class ArenaRankPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIGrid grid;
    public UILabel itemTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
        // The template stays hidden; only its clones are switched on.
        itemTxt.gameObject.SetActive(false);
    }

    public void show()
    {
        gameObject.SetActive(true);
        TransformUtils.removeAllChilds(grid.gameObject, false);
        foreach (ArenaData.PlayerInfo info in Data.arena.rankList)
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, itemTxt.gameObject);
            row.SetActive(true);
            // A row joins the rank, the hero name built from role_name and quality, the level and
            // the formatted cpi.
            row.GetComponent<UILabel>().text = "第" + info.rank + "名  " + HeroConstants.getHeroName(info.role_name, info.quality)
                + "  Lv." + info.level + "  战力：" + StringUtil.formatCount(info.cpi);
        }
        grid.Reposition();
    }
}
