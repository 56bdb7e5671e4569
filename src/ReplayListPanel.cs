/*
 * Each time the panel opens, it registers for Arena_getlog and requests it. The reply reloads
 * Data.arena.logList and rebuilds the scroll list with one item per replay, each named by its
 * combat id.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// The arena's replays: asks for the past fights when shown and lists them.
/// </summary>
public class ReplayListPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public ArenaReplayListScrollView list;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.Arena_getlog, onLogBack);
        Socket.Send(CMD.Arena_getlog, null);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Arena_getlog, onLogBack);
    }

    void onLogBack(JsonData msg)
    {
        Data.arena.initLogs(msg["data"]["list"]);
        // Old items are cleared so that a repeated reply does not double the list.
        list.removeItems();
        foreach (ArenaData.ReplayList info in Data.arena.logList)
            list.addItem(info).name = info.combatid;
        list.Reposition();
    }
}
