/*
 * Plays an automatic run through a looping map: the party walks, each step's event marker slides
 * in, a reward may be shown, and the next step follows until the report panel takes over. Awake
 * caches five party avatars and the marker's start position, and show sets up the map and party,
 * then calls showMoveEvent. showMoveEvent adds the current step's point count to the stored
 * position and calls showMapEvent. The tween-finished handler in showMapEvent schedules
 * showAutoNext or showEnd one second later. autoIndex is the step cursor shared by all of them,
 * and oldPosition carries the running board position from step to step.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class AutoPanel : BaseMonoBehaviour {
    public LoopMap map;
    public UIGrid avatarGrid;

    public GameObject mapEvent;
    public AutoReportPanel autoReportPanel;

    public UISprite eventSign;
    public BaseAvatar eventAvatar;

    /// <summary>
    /// Local position of mapEvent taken in Awake; every slide-in starts from here, so repeated
    /// steps do not add up offsets.
    /// </summary>
    private Vector2 mapEventInit;

    public void Awake() {
        avatarList = new ArrayList();
        for (int i = 0; i < 5; i++) {
            // The grid must have children named Avatar0 to Avatar4; avatarList keeps them in that
            // order.
            BaseAvatar avatar = avatarGrid.transform.Find("Avatar" + i).gameObject.GetComponent<BaseAvatar>();
            avatarList.Add(avatar);
            avatar.gameObject.SetActive(false);
        }
        mapEventInit = mapEvent.transform.localPosition;
    }

    /// <summary>
    /// avatarList holds the five party slots, oldPosition is the board position after the last
    /// step, and autoIndex indexes Data.mystery.autoList and goes back to 0 only when the last step
    /// finishes.
    /// </summary>
    private ArrayList avatarList;
    private int oldPosition;
    private int autoIndex;

    public void show(int position) {
        gameObject.SetActive(true);

        // The run starts from the caller's position, and each step adds its point count to it.
        oldPosition = position;

        map.initMap(Data.mystery.now.background);
        // Scrolling stays off here, because showMoveEvent does nothing while map.move is true.
        map.move = false;
        map.speed = 8f;

        for (int i = 0; i < 5; i++) {
            ((BaseAvatar) avatarList[i]).gameObject.SetActive(false);
        }
        if (Data.hero.fightList != null) {
            int index = 0;
            // Slots are filled in the order the fight list enumerates, stopping after five; slots
            // past the list's size stay hidden by the loop above.
            foreach (DictionaryEntry item in Data.hero.fightList) {
                BaseAvatar avatar = (BaseAvatar) avatarList[index];
                avatar.gameObject.SetActive(true);
                HeroInfo info = (HeroInfo) item.Value;
                avatar.show(info.mod);
                avatar.changeState = BaseAvatar.Action.stand;
                index += 1;
                if (index >= 5) {
                    break;
                }
            }
            avatarGrid.Reposition();
        }

        showMoveEvent();
    }

    public void showMapEvent(MysteryData.AutoList autoInfo, int position) {
        // The event is looked up by board position, not by step index: with oldPosition 10 and a
        // step of 3, position 13 selects eventList[13].
        dungeon_event de_info = (dungeon_event) Data.mystery.eventList[position];
        mapEvent.SetActive(true);
        UISprite sprite = mapEvent.GetComponent<UISprite>();
        sprite.alpha = 1f;
        TweenPosition tweenPosition = mapEvent.GetComponent<TweenPosition>();

        // Starting from mapEventInit each time slides the marker from its rest spot to x=150 over
        // 0.4 s, wherever the previous step left it.
        Vector3 localPosition = mapEventInit;

        tweenPosition.duration = 0.4f;
        tweenPosition.from = localPosition;
        tweenPosition.to = new Vector2(150, localPosition.y);
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        // Clearing first, together with the one-shot flag on Add, leaves exactly one finished
        // handler for this step.
        tweenPosition.onFinished.Clear();

        EventDelegate.Add(tweenPosition.onFinished, () => {
            if (de_info.id == 0) {
                Tip.show("好像有什么似的，\n然而却什么也没发现。");
            }
            for (int i = 0; i < avatarList.Count; i++) {
                BaseAvatar avatar = (BaseAvatar) avatarList[i];
                avatar.changeState = BaseAvatar.Action.stand;
                avatar.showEmotion(BaseAvatar.Face.Exclamationmark);
            }
            map.move = false;
            // Any step but the last: with three steps, indices 0 and 1 fade the marker and go on
            // to showAutoNext, and index 2 goes to showEnd.
            if (autoIndex < Data.mystery.autoList.Count - 1) {
                if (de_info.id != 0) {
                    showAwardGivePanel(autoInfo, de_info);
                }
                TweenAlpha tw = MovieUtils.getComponent<TweenAlpha>(mapEvent);
                tw.delay = 0;
                tw.duration = 0.5f;
                tw.from = 1f;
                tw.to = 0f;
                tw.ResetToBeginning();
                tw.PlayForward();
                // The one-second delay lets the 0.5 s fade finish before showAutoNext hides the
                // marker.
                Invoke("showAutoNext", 1f);
            } else {
                // On the last step the reward panel is skipped when the run's state is 2.
                if (de_info.id != 0 && Data.mystery.state != 2) {
                    showAwardGivePanel(autoInfo, de_info);
                }
                // Reset before showEnd so the next show starts again from the first step.
                autoIndex = 0;
                Invoke("showEnd", 1f);
            }
        }, true);

        /** 事件后的样式更新 **/
        eventSign.gameObject.SetActive(false);
        eventAvatar.gameObject.SetActive(false);
        eventAvatar.State = BaseAvatar.Action.stand;
        int eventId = de_info.id;
        // This marker setup runs at once, while the tween is still sliding: id 0 shows nothing, id
        // 1 a stone sprite picked by item, id 2 an avatar, and any other id is chosen by type.
        if (eventId == 0) {
            eventSign.spriteName = "";
        } else if (eventId == 1) {
            //石头
            eventSign.spriteName = "bigstone" + de_info.item;
            eventSign.MakePixelPerfect();
            eventSign.gameObject.SetActive(true);
        } else if (eventId == 2) {
            //特殊的妖怪
            eventAvatar.gameObject.SetActive(true);
            eventAvatar.show(de_info.model);
        } else {
            switch (de_info.type) {
                case 1:
                    //普通的妖怪
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(de_info.model);
                    break;
                case 2:
                    //可能的人物组
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(de_info.model);
                    break;
                case 3:
                    //固定的人物
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(de_info.model);
                    break;
                case 4:
                    //盒子
                    eventSign.spriteName = "casemapicon";
                    eventSign.MakePixelPerfect();
                    eventSign.gameObject.SetActive(true);
                    break;
                case 5: //陷阱 buff==1
                    //水杯
                    eventSign.spriteName = (de_info.buff == 1 ? "Trapmapicon" : "Springcup");
                    eventSign.MakePixelPerfect();
                    eventSign.gameObject.SetActive(true);
                    break;
                case 6:
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(de_info.model);
                    break;
                case 7:
                    eventAvatar.gameObject.SetActive(true);
                    eventAvatar.show(de_info.model);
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
        }
    }


    public void showMoveEvent() {
        // Guards against starting a step while one is running; map.move is cleared in show and in
        // the tween-finished handler.
        if (!map.move) {
            MysteryData.AutoList autoInfo = (MysteryData.AutoList) Data.mystery.autoList[autoIndex];
            int position = oldPosition + autoInfo.point;
            oldPosition = position;
            map.move = true;
            for (int i = 0; i < avatarList.Count; i++) {
                BaseAvatar avatar = (BaseAvatar) avatarList[i];
                avatar.changeState = BaseAvatar.Action.walk;
            }
            showMapEvent(autoInfo, position);
        }
    }

    /// <summary>
    /// Runs one second after a non-final step finishes: it advances the cursor, clears that step's
    /// reward and marker, then starts the next step.
    /// </summary>
    private void showAutoNext() {
        autoIndex++;
        hideAwardGivePanel();
        eventSign.gameObject.SetActive(false);
        eventAvatar.gameObject.SetActive(false);
        eventAvatar.State = BaseAvatar.Action.walk;
        showMoveEvent();
    }

    private void showEnd() {
        hideAwardGivePanel();
        autoReportPanel.show();
    }

    /// <summary>
    /// Shows the step's reward list, then picks the description sprite by id first and by type
    /// second; type 2 also calls main.diamond.show. For example, type 5 with buff 1 gives type6,
    /// and type 4 falls to the last branch and gives type4.
    /// </summary>
    private void showAwardGivePanel(MysteryData.AutoList autoInfo, dungeon_event de_Info) {
        main.awardGivePanel.show(autoInfo.res, true);
        main.awardGivePanel.descSp.gameObject.SetActive(true);
        main.awardGivePanel.tipTxt.SetActive(false);
        int eventId = de_Info.id;
        if (eventId == 0) {
            main.awardGivePanel.descSp.spriteName = "";
        } else if (eventId == 1) {
            main.awardGivePanel.descSp.spriteName = "type1";
        } else if (de_Info.type == 5) {
            main.awardGivePanel.descSp.spriteName = (de_Info.buff == 1 ? "type6" : "type5");
        } else if (de_Info.type == 6) {
            main.awardGivePanel.descSp.spriteName = "type3";
        } else if (de_Info.type == 2) {
            main.awardGivePanel.descSp.spriteName = "type2";
            main.diamond.show(500, 2);
        } else {
            main.awardGivePanel.descSp.spriteName = "type" + de_Info.type;
        }
        main.awardGivePanel.descSp.MakePixelPerfect();
    }

    /// <summary>
    /// Reverses the three visibility changes made by showAwardGivePanel.
    /// </summary>
    private void hideAwardGivePanel() {
        main.awardGivePanel.gameObject.SetActive(false);
        main.awardGivePanel.descSp.gameObject.SetActive(false);
        main.awardGivePanel.tipTxt.SetActive(true);
    }
}
