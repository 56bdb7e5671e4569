/*
 * Draws a horizontal strip of dungeon event tiles from Data.mystery.eventList, spaced gap units
 * apart and starting at the player's position. show rebuilds up to seven tiles from
 * Data.mystery.position. moveEvent appends the tiles coming into view and slides the whole strip
 * left by the steps taken. It then destroys the tiles pushed off the left and calls back. Partway
 * through the move, showMapEvent slides in a marker for what waits at the new position. After each
 * show and move, the first tile, where the hero stands, has its decorations hidden.
 */
using UnityEngine;
using System.Collections;

public class MiniMap : BaseMonoBehaviour {
    public GameObject Event;
    public GameObject mapEvent;
    /// <summary>
    /// Starting local position of mapEvent; showMapEvent always tweens from here, so repeated moves
    /// do not drift.
    /// </summary>
    private Vector2 mapEventInit;
    private const int gap = 85;
    private const int showCount = 7;
    /// <summary>
    /// Tile objects in left-to-right order; addEvent places each tile at its index times gap.
    /// </summary>
    private ArrayList eventList;
    public UISprite eventSign;
    public BaseAvatar eventAvatar;
    public BaseAvatar showAvatar;
    public void Awake() {
        TransformUtils.removeAllChilds(gameObject, false);
        eventList = new ArrayList();
        mapEventInit = mapEvent.transform.localPosition;
        
    }

    void OnEnable() {
    }

    void OnDisable() {
        
    }

    public void show() {
        showAvatar.show(Data.hero.master.mod);
        showAvatar.State = BaseAvatar.Action.stand;

        ArrayList list = Data.mystery.eventList;
        int listLen = list.Count;
        // Clears both the children and the list so indices and x positions restart at zero.
        TransformUtils.removeAllChilds(gameObject, false);
        eventList.Clear ();
        // Stops at the end of the event list, so fewer than seven tiles appear near the end.
        for (int i = Data.mystery.position; i < Data.mystery.position + showCount; i ++) {
            if (i < listLen) {
                dungeon_event info = ((dungeon_event)list[i]);
                addEvent (info, i);
            } else {
                break;
            }
        }

        // 隐藏mapItem的构件
        GameObject itemBack = (GameObject)eventList[0];//item 脚下显示
        GameObject itemStone = itemBack.transform.FindChild("stone").gameObject;//小石头（普通格子）
        GameObject itemSpecial = itemBack.transform.FindChild("special").gameObject;//bossMark
        GameObject itembarricade = itemBack.transform.FindChild("barricade").gameObject;//宝箱格子下背景
        UISprite itemIcon = itemBack.transform.FindChild("specialIcon").gameObject.GetComponent<UISprite>();//宝箱的图标header0001
        // The first tile is the hero's square, so its decorations are turned off, including a
        // stone addEvent may have shown.
        itemStone.SetActive (false);
        itemSpecial.SetActive (false);
        itembarricade.SetActive (false);
        itemIcon.gameObject.SetActive (false);
    }

    public void moveEvent(int count , System.Action callback) {

        showAvatar.State = BaseAvatar.Action.walk;

        ArrayList list = Data.mystery.eventList;
        int listLen = list.Count;
        // Adds the tiles coming into view; with oldposition 3 and count 2 these are indices 10 and
        // 11, placed after the existing tiles.
        for (int i = Data.mystery.oldposition + showCount; i < Data.mystery.oldposition + showCount + count; i ++) {
            if (i < listLen) {
                dungeon_event info = ((dungeon_event)list[i]);
                addEvent (info, i);
            } else {
                break;
            }
        }

        mapEvent.gameObject.SetActive(false);
        int len = eventList.Count;
        ArrayList checkList = new ArrayList();
        // Each step takes 0.3 seconds, so the marker starts with the last step: count 3 waits 0.6
        // seconds, and count 1 shows it at once.
        Invoke("showMapEvent", 0.3f * (count - 1));
        for (int i = 0; i < len; i ++) {
            GameObject node = (GameObject)eventList[i];//tween Position to 移动小地图
            TweenPosition tween = node.GetComponent<TweenPosition>();
            Vector3 initPos = node.transform.localPosition;
            tween.duration = 0.3f * count;//移动单一个格子是0.3秒
            tween.from = initPos;
            tween.delay = 0f;
            tween.to = new Vector2(initPos.x - count * gap , initPos.y );

            tween.ResetToBeginning();
            tween.PlayForward();


            // All tweens share one duration, so the first tile's finish marks the end of the move.
            // The handler runs later, after the loop has filled checkList.
            if (i == 0) {
                EventDelegate.Add(tween.onFinished, () => {
                    for (int j = 0; j < checkList.Count; j ++) {
                        GameObject node2 = (GameObject)checkList[j];
                        eventList.Remove(node2);
                        Destroy(node2);
                    }
                    
                    //重置上方格子背景的状态
                    GameObject itemBack = (GameObject)eventList[0];//item 脚下显示
                    GameObject itemStone = itemBack.transform.FindChild("stone").gameObject;//小石头（普通格子）
                    GameObject itemSpecial = itemBack.transform.FindChild("special").gameObject;//bossMark
                    GameObject itembarricade = itemBack.transform.FindChild("barricade").gameObject;//宝箱格子下背景
                    UISprite itemIcon = itemBack.transform.FindChild("specialIcon").gameObject.GetComponent<UISprite>();//宝箱的图标header0001
                    // The new first tile is where the hero now stands, so its decorations are
                    // hidden before the callback.
                    itemStone.SetActive (false);
                    itemSpecial.SetActive (false);
                    itembarricade.SetActive (false);
                    itemIcon.gameObject.SetActive (false);

                        eventAvatar.State = BaseAvatar.Action.stand;
                        showAvatar.State = BaseAvatar.Action.stand;
                        callback();
                }, true);

            }

            // Tiles ending a full gap or more left of the origin drop off. E.g. count 2 moves the
            // tile at 85 to -85 and the one at 170 to 0, so tiles 0 and 1 go and the old third
            // tile becomes first.
            if (tween.to.x <= -gap) {
                checkList.Add(node);
            }

        }

    }

    private void addEvent(dungeon_event info, int pos) {
        GameObject item = NGUITools.AddChild (gameObject, Event);
        // The slot index is the current list length, so tiles line up in the order they are added.
        int i = eventList.Count;
        GameObject itemStone = item.transform.FindChild("stone").gameObject;//小石头（普通格子）
        GameObject itemSpecial = item.transform.FindChild("special").gameObject;//bossMark
        GameObject itembarricade = item.transform.FindChild("barricade").gameObject;//宝箱格子下背景
        UISprite itemIcon = item.transform.FindChild("specialIcon").gameObject.GetComponent<UISprite>();//宝箱的图标header0001
        itemIcon.MakePixelPerfect();
        // Set from the real id before the override below, so the hero's square can still show a
        // stone until show or moveEvent hides it.
        itemStone.SetActive(info.id == 1);
        itembarricade.SetActive (Data.mystery.checkBlock(pos));
        int id = info.id;
        // The hero's own square is drawn as empty, without icon or barricade, whatever its event.
        if (pos == Data.mystery.position) {
            id = 0;
        }
        // Id 1 is a stone tile named stone plus the item, 2 shows the boss mark, and any other
        // nonzero id shows the event's own icon.
        switch (id) {
            case 0:
            itemSpecial.SetActive(false);
            itemIcon.gameObject.SetActive(false);
            itembarricade.SetActive (false);
            break;
        case 1:
            UISprite itemSprite = itemStone.GetComponent<UISprite>();
            itemSprite.spriteName = "stone" + info.item;
            break;
            case 2:
            itemSpecial.SetActive(true);
            itemIcon.gameObject.SetActive(true);
            itemIcon.spriteName = "bossMark";
            break;
        default:
            itemSpecial.SetActive(true);
            itemIcon.gameObject.SetActive(true);
            itemIcon.spriteName = info.icon;
            break;
        }
        
        item.transform.localPosition = new Vector2(gap * i, 0);
        eventList.Add(item);
    }

    /// <summary>
    /// 最后一个动画完成后
    /// </summary>
    private void showMapEvent() {
        mapEvent.SetActive(true);
        // Slides the marker from its saved start to x 150 over 0.4 seconds.
        TweenPosition tween = mapEvent.GetComponent<TweenPosition>();
        Vector3 initPos = mapEventInit;
        tween.duration = 0.4f;
        tween.from = initPos;
        tween.to = new Vector2(150, initPos.y);
        tween.ResetToBeginning();
        tween.PlayForward();
       
        // Reads the event at Data.mystery.position as it stands when this timer fires.
        dungeon_event info = (dungeon_event)Data.mystery.eventList[Data.mystery.position];

        EventDelegate.Add(tween.onFinished, () => {
            // An empty square gets a tip once the marker has arrived.
            if (info.id == 0) {
                Tip.show ("好像有什么似的，\n然而却什么也没发现。", 20);
            }
        }, true);



        // Sign and avatar start hidden, and each case turns on only the one it uses.
        eventSign.gameObject.SetActive(false);
        eventAvatar.gameObject.SetActive(false);
        eventAvatar.State = BaseAvatar.Action.walk;
        switch (info.id) {//普通关卡
            case 0:
            eventSign.spriteName = "";
            break;
            case 1://矿山
            eventSign.spriteName = "bigstone" + info.item;
            eventSign.MakePixelPerfect();  
            eventSign.gameObject.SetActive(true);
            break;
            case 2://Maoshou 怪兽
            eventAvatar.gameObject.SetActive(true);
            eventAvatar.show(info.model);  
                break;
        default://各种wql表数据
            // Types 1, 2, 3, 6 and 7 show the event model, and 4 and 8 show fixed signs. Type 5
            // shows a trap sign when buff is 1 and a spring sign otherwise, and any other type
            // gets a blank sign.
            switch (info.type) {//支线
            case 1:
                eventAvatar.gameObject.SetActive(true);
                eventAvatar.show(info.model);  
                    break;
            case 2:
                eventAvatar.gameObject.SetActive(true);
                eventAvatar.show(info.model);  
                    break;
            case 3:
                eventAvatar.gameObject.SetActive(true);
                eventAvatar.show(info.model);  
                    break;
            case 4:
                eventSign.spriteName = "casemapicon";
                eventSign.MakePixelPerfect();  
                eventSign.gameObject.SetActive(true);
                    break;
            case 5:
                eventSign.spriteName = info.buff == 1?"Trapmapicon":"Springcup";
                eventSign.MakePixelPerfect();  
                eventSign.gameObject.SetActive(true);
                    break;
            case 6:
                eventAvatar.gameObject.SetActive(true);
                eventAvatar.show(info.model);  
                    break;
            case 7:
                eventAvatar.gameObject.SetActive(true);
                eventAvatar.show(info.model);  
                    break;
            case 8:
                eventSign.spriteName = "luotuo0000";
                eventSign.MakePixelPerfect();  
                eventSign.gameObject.SetActive(true);
                    break;
            default:
                eventSign.spriteName = "";
                eventSign.MakePixelPerfect();        
                    break;
            }
            break;
        }
    }
}
