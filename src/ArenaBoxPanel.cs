using UnityEngine;

/// <summary>
/// The points box: what opening the next box costs; OK opens it, and the reply carries the arena.
/// </summary>
public class ArenaBoxPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIButton okBtn;
    public UILabel costTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn.gameObject)
            Socket.Send(CMD.Arena_box, null);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Past the last row of the table every box costs as much as the last one.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
        int num = Mathf.Min(Data.arena.box_num + 1, Cache.ArenaBoxPayList.Count);
        ItemInfo req = ResInfo.str2item(((arena_box_pay)Cache.ArenaBoxPayList[num]).req);
        costTxt.text = "开启宝箱需要：" + ItemConstants.getColorNameByQuality(req) + "x" + req.num;
    }
}
