/*
 * Dialog for a kept hero. show stores the hero and its slot index and starts a once-a-second
 * countdown to the moment the hero disappears. The remove button sends a delete and the OK button
 * an exchange, both for that slot index. Every button closes the panel, and the countdown also
 * closes it once the time runs out.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class TavernOKPanel : BaseMonoBehaviour
{
    public GameObject smallCloseBtn;
    public UIButton cancelBtn;
    public UIButton removeBtn;
    public UIButton okBtn;
    public UILabel countTxt;
    public UILabel heroNameTxt;
    public UILabel disTxt;

    private int showTime;
    private hero_info _hero;
    /// <summary>
    /// The slot id sent with both the delete and the exchange requests.
    /// </summary>
    private int _index;

    private void Awake()
    {
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
        UIEventListener.Get(removeBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (smallCloseBtn == go)
        {
        }
        else if (cancelBtn.gameObject == go)
        {
        }
        else if (removeBtn.gameObject == go)
        {
            JsonData json = new JsonData();
            json["id"] = _index;
            Socket.Send(CMD.RoleMerge_delNegotiate, json);
        }
        else if (okBtn.gameObject == go)
        {
            JsonData json = new JsonData();
            json["id"] = _index;
            Socket.Send(CMD.RoleMerge_exchangeNegotiate, json);
        }
        // Every button, including the two with no request, closes the panel.
        gameObject.SetActive(false);
    }

    public void show(hero_info info, string count, int time, int index)
    {
        gameObject.SetActive(true);
        _hero = info;
        _index = index;
        showTime = time;
        countTxt.text = count;
        heroNameTxt.text = HeroConstants.getHeroName(info);

        // Cancelling first keeps a reopened panel from running two countdowns.
        CancelInvoke("reduceTime");
        // A delay of 0 shows the countdown at once.
        InvokeRepeating("reduceTime", 0, 1);
    }

    private void reduceTime()
    {
        // This expects timeFormat to give "h:m:s", three parts split on ':'.
        string[] times = StringUtil.timeFormat(showTime - Data.role.local_time, true, false).Split(new char[] { ':' });
        disTxt.text = "该勇者将在" + times[0] + "小时" + times[1] + "分" + times[2] + "秒后消失";
        // When showTime equals local_time, that tick shows zero time left and then stops the
        // countdown and closes the panel.
        if (_hero != null && showTime - Data.role.local_time <= 0)
        {
            CancelInvoke("reduceTime");
            gameObject.SetActive(false);
        }
    }
}
