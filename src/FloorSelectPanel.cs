/*
 * Pages through dungeon floors ten at a time on a grid of ten fixed children named floorItem0 to
 * floorItem9. show picks the block of ten ids holding a count from Cache.DungeonList. The left and
 * right buttons step that count by ten, within a limit set by Data.mystery.maxid. Clicking a floor
 * sends a Rich_enter request. The panel closes on the Rich_enter reply, when the current floor is
 * picked, or on the back button.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class FloorSelectPanel : BaseMonoBehaviour {
    public GameObject backBtn;
    public UILabel title;
    public UIGrid grid;
    public UIButton leftBtn;
    public UIButton rightBtn;
    /// <summary>
    /// Count from the last show that found floors; the paging buttons step from it.
    /// </summary>
    private int nowCount;
    public void Awake() {
        for (int i = 0; i < 10; i ++) {
            GameObject item = grid.transform.FindChild("floorItem" + i).gameObject;
            UIEventListener.Get(item).onClick = onItemClick;
        }
        UIEventListener.Get(leftBtn.gameObject).onClick = onClick;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClick;
        UIEventListener.Get(backBtn).onClick = onClick;

    }

    public void OnEnable() {
        if (Socket != null) {
            Socket.addCallBack(CMD.Rich_enter, callback);
        }
    }

    public void OnDisable() {
        if (Socket != null) {
            Socket.removeCallBack(CMD.Rich_enter, callback);
        }
    }
    void listCallback(JsonData msg) {
    }



    void callback(JsonData msg) {
        gameObject.SetActive(false);
    }

    void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == leftBtn.gameObject) {
            if (nowCount <= 0) {
                Tip.show ("[00ff00]已经到底了啊~[-]", 20);
                return;
            }
            show(nowCount - 10);
        } else if (go == rightBtn.gameObject) {

            // ablei is the end of the page holding floor maxid + 1, and nowi is the end of the
            // next page. E.g. maxid 12 gives 20; nowCount 5 gives 20, allowed, showing 11 to 20;
            // nowCount 15 gives 30 and is refused.
            int ablei = (Mathf.FloorToInt((Data.mystery.maxid + 1) / 10f) + 1) * 10;
            int nowi = (Mathf.FloorToInt(nowCount / 10f) + 2) * 10;
            if (nowi > ablei) {
                Tip.show ("[00ff00]必须通关第" + (Data.mystery.maxid + 1) + "层，才能去下一层[-]", 20);
                return;
            }
            show(nowCount + 10);
        } else {
            gameObject.SetActive(false);
        }
    }

    void onItemClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        FloorItem item = go.GetComponent<FloorItem>();
        // Picking the floor already entered only closes the panel and sends no request.
        if (item.sinfo.id == Data.mystery.id) {
            gameObject.SetActive(false);
            return;
        }
        if (item.sinfo.id > Data.mystery.maxid + 1) {
            Tip.show ("[00ff00]必须通关第" + (Data.mystery.maxid + 1) + "层，才能进去[-]", 20);
            return;
        }
        JsonData data = new JsonData();
        data["id"] = item.sinfo.id;
        Socket.Send(CMD.Rich_enter, data);
    }

    public void show(int count) {
        gameObject.SetActive(true);
        // Rounds to the end of the page: count 23 gives n 30 and ids 21 to 30. Missing ids are
        // skipped, so result stays in id order.
        int n = (Mathf.FloorToInt(count / 10f) + 1) * 10;
        Hashtable list = Cache.DungeonList;

        ArrayList result = new ArrayList();
        for (int id = n - 9; id <= n; id ++) {
            if (list.ContainsKey(id)) {
                result.Add(list[id]);
            }
        }
        int len = result.Count;
        if (len == 0) {
            Tip.show ("[00ff00]已经到了世界的尽头了啊~[-]", 20);
            return;
        }
        // Updated only when the page has floors, so an empty page leaves paging where it was.
        nowCount = count;
        
        if (len > 0) {
            for (int i = 0; i < 10; i ++) {
                GameObject item = grid.transform.FindChild("floorItem" + i).gameObject;
                FloorItem floorItem = item.GetComponent<FloorItem>();
                // Slots past the found floors are hidden, so a short page shows fewer entries.
                if (i >= len) {
                    item.SetActive(false);
                } else {
                    item.SetActive(true);
                    dungeon info = (dungeon)result[i];
                    floorItem.show(info);
                }
            }
            grid.Reposition();
        }
        
    }



}
