/*
 * show titles the panel with the arena's name and lists that arena's arena_rank_reward rows sorted
 * by start_rank. Each row gives its rank range and its reward text.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The daily rank rewards of one arena: its name and a row a rank bracket.
/// </summary>
public class RankAwardShowPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UILabel titleTxt;
    public UIGrid grid;
    public UILabel itemTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
        itemTxt.gameObject.SetActive(false);
    }

    public void show(int arenaId)
    {
        gameObject.SetActive(true);
        titleTxt.text = ((arena_info)Cache.ArenaInfoList[arenaId]).name;
        TransformUtils.removeAllChilds(grid.gameObject, false);
        foreach (arena_rank_reward info in Cache.ArenaRankRewardList.Values.Cast<arena_rank_reward>()
            .Where(r => r.arena_id == arenaId).OrderBy(r => r.start_rank))
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, itemTxt.gameObject);
            row.SetActive(true);
            // A single-rank bracket shows one number, and a wider one shows its range: 1 to 1
            // gives one rank, while 4 to 10 gives "4-10".
            row.GetComponent<UILabel>().text = (info.start_rank == info.end_rank ? "第" + info.start_rank + "名" : "第" + info.start_rank + "-" + info.end_rank + "名")
                + "  " + ResInfo.str2text(info.res);
        }
        grid.Reposition();
    }
}
