/*
 * Looks up the arena_rank_reward row whose arena_id is the player's arena and whose
 * start_rank..end_rank range holds the rank, and shows its res as text. The OK button sends
 * Arena_reward; any other click only closes the panel.
 */
using UnityEngine;

/// <summary>
/// The arena's daily reward: yesterday's rank in the player's arena and its reward, and the claim.
/// </summary>
public class Award2Panel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIButton okBtn;
    public UILabel rankTxt;
    public UILabel resTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn.gameObject)
            Socket.Send(CMD.Arena_reward, null);
        else
            gameObject.SetActive(false);
    }

    public void show()
    {
        gameObject.SetActive(true);
        int rank = Data.arena.rewardInfo.rank;
        // Rank 0 is shown as unranked; it still matches any row whose range includes 0.
        rankTxt.text = rank == 0 ? "未上榜" : "第" + rank + "名";
        resTxt.text = "";
        foreach (arena_rank_reward info in Cache.ArenaRankRewardList.Values)
        {
            // If several rows match, the last one in the dictionary's order wins. If none match,
            // the text stays empty.
            if (info.arena_id == Data.arena.id && rank >= info.start_rank && rank <= info.end_rank)
                resTxt.text = ResInfo.str2text(info.res);
        }
        // The claim button is enabled only when getCanReward allows it.
        okBtn.isEnabled = Data.arena.getCanReward();
    }
}
