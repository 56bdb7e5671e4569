/*
 * Shows the summary at the end of an automatic run and turns the player's choice into the next
 * request. show reads Data.mystery.state to choose the text and buttons, and lists up to ten
 * reward items from Data.mystery.give. onClick then either closes this panel and the AutoPanel, or
 * sends an enter or reset request for the floor.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AutoReportPanel : BaseMonoBehaviour {
    public MysteryPanel mysterPanel;
    public AutoPanel autoPanel;
    public UIGrid boxGrid;

    public GameObject okBtn;
    public GameObject goodBtn;
    public GameObject continueBtn;
    public GameObject resetBtn;
    public GameObject stopBtn;

    public GameObject closeBtn1;
    public GameObject closeBtn2;

    public GameObject sorryFace;
    public UILabel descTxt;
    public UILabel positionTxt;
    public UILabel positionNumTxt;

    /// <summary>
    /// The ten slots ItemBox1 to ItemBox10 in grid order; reward items past the tenth are not
    /// shown.
    /// </summary>
    private List<ItemBox> boxList;

    public void Awake() {
        // Every button shares onClick, which tells them apart by reference.
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(goodBtn).onClick = onClick;
        UIEventListener.Get(continueBtn).onClick = onClick;
        UIEventListener.Get(resetBtn).onClick = onClick;
        UIEventListener.Get(stopBtn).onClick = onClick;

        UIEventListener.Get(closeBtn1).onClick = onClick;
        UIEventListener.Get(closeBtn2).onClick = onClick;

        boxList = new List<ItemBox>();
        for (int i = 1; i <= 10; i++) {
            ItemBox box = boxGrid.transform.FindChild("ItemBox" + i).gameObject.GetComponent<ItemBox>();
            boxList.Add(box);
            box.gameObject.SetActive(false);
        }
    }

    public void onClick(GameObject go) {
        // ok, close2 and good all hide both panels and return to the mystery panel.
        if (go == okBtn || go == closeBtn2) {
            gameObject.SetActive(false);
            autoPanel.gameObject.SetActive(false);
            main.showMysteryPanel();
        } else if (go == goodBtn || go == closeBtn2) {
            gameObject.SetActive(false);
            autoPanel.gameObject.SetActive(false);
            main.showMysteryPanel();
        } else if (go == continueBtn) {
            // Continue asks to enter the floor after the current one, setting needAutoPlay on the
            // mystery panel first; this panel stays open.
            mysterPanel.needAutoPlay = true;
            JsonData data = new JsonData();
            data["id"] = Data.mystery.now.id + 1;
            Socket.Send(CMD.Rich_enter, data);
        } else if (go == resetBtn) {
            // Reset sends the current floor id instead of the next one.
            mysterPanel.needAutoPlay = true;
            JsonData data = new JsonData();
            data["id"] = Data.mystery.now.id;
            Socket.Send(CMD.Rich_reset, data);
        } else if (go == closeBtn1 || go == stopBtn) {
            gameObject.SetActive(false);
            autoPanel.gameObject.SetActive(false);
            JsonData data = new JsonData();
            data["id"] = Data.mystery.now.id + 1;
            Socket.Send(CMD.Rich_enter, data);
        }
    }

    public void show() {
        gameObject.SetActive(true);
        sorryFace.SetActive(false);

        // The bg child pops in from zero to full scale in 0.15 s.
        TweenScale twS = MovieUtils.getComponent<TweenScale>(transform.Find("bg").gameObject);
        twS.delay = 0;
        twS.duration = 0.15f;
        twS.from = new Vector3(0, 0, 0);
        twS.to = new Vector3(1, 1, 1);
        twS.ResetToBeginning();
        twS.PlayForward();

        // Hidden by default; only state 0 shows the position line.
        positionTxt.gameObject.SetActive(false);
        List<ItemInfo> list = ResInfo.str2itemList(Data.mystery.give);
        // State 0 offers continue, reset, stop and close1; states 1 and 2 offer a close button
        // plus good or ok, and state 2 also shows sorryFace. Any other state leaves the buttons as
        // the previous show set them.
        switch (Data.mystery.state) {
            case 0:
                descTxt.text = "勇者您已经到了下一层了\n还要继续挂机吗\n";
                continueBtn.SetActive(true);
                resetBtn.SetActive(true);
                okBtn.SetActive(false);
                goodBtn.SetActive(false);
                closeBtn1.SetActive(true);
                stopBtn.SetActive(true);
                closeBtn2.SetActive(false);
                descTxt.transform.localPosition = new Vector3(121, 147);
                positionTxt.gameObject.SetActive(true);
                dungeon d_nextInfo = Data.mystery.now;
                ItemInfo nextItem =
                        ResInfo.str2item(d_nextInfo.stone_res_1);
                // The gap in the label leaves room for positionNumTxt, which carries the floor id;
                // the main output is the colored name of the item parsed from stone_res_1.
                positionTxt.text = "当前层: 第      层\n主要产出: " +
                                   ItemConstants.getColorNameByQuality(nextItem);
                positionNumTxt.text = d_nextInfo.id + "";
                break;
            case 1:
                descTxt.text = "勇者您的骰子已经用光了\n";
                continueBtn.SetActive(false);
                resetBtn.SetActive(false);
                okBtn.SetActive(false);
                goodBtn.SetActive(true);
                closeBtn1.SetActive(false);
                stopBtn.SetActive(false);
                closeBtn2.SetActive(true);
                descTxt.transform.localPosition = new Vector3(121, 200);
                break;
            case 2:
                descTxt.text = "前面有怪物拦住了您\n无法前进了T-T\n";
                continueBtn.SetActive(false);
                resetBtn.SetActive(false);
                okBtn.SetActive(true);
                goodBtn.SetActive(false);
                sorryFace.SetActive(true);
                closeBtn1.SetActive(false);
                stopBtn.SetActive(false);
                closeBtn2.SetActive(true);
                descTxt.transform.localPosition = new Vector3(121, 200);
                break;
            default:
                break;
        }

        // All slots are hidden first so that a shorter list than last time leaves no stale boxes.
        for (int i = 0; i < boxList.Count; i++) {
            boxList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < list.Count; i++) {
            if (i >= boxList.Count) {
                break;
            }
            boxList[i].show(list[i], true);
            boxList[i].gameObject.SetActive(true);
        }
        boxGrid.Reposition();
    }
}
