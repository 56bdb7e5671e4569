/*
 * Feeds food to a hero by press-and-hold. Pressing starts addNum repeating every 0.03 s. Each tick
 * grows the pending amount `now`, bounded by `max` (the bag count), and passes the experience for
 * that step to expPanel as a preview. Releasing calls sendMsg, which sends RoleHero_addexp once
 * with the whole pending amount and lowers max locally. show sets the hero, item and counts; if
 * addNum runs before show, it falls back to food_3 and marks the press as part of the guide.
 */
using UnityEngine;
using LitJson;

public class HeroFoodItem : BaseMonoBehaviour
{
    public UILabel hasTxt;

    public HeroExpPanel expPanel;

    private HeroInfo _info;

    private string _sysid;

    private ItemInfo _item;

    /// <summary>
    /// Pending amount for the current hold that has not yet been sent.
    /// </summary>
    private long now;

    public bool isLock;

    private bool isGuide;

    /// <summary>
    /// The remaining count starts at 1, so a press before show can still reach the food_3 fallback
    /// in addNum.
    /// </summary>
    private long max=1;

    private void Awake()
    {
        UIEventListener.Get(this.gameObject).onPress =new UIEventListener.BoolDelegate(onPress);
    }
    private void onPress(GameObject go,bool state)
    {
        // A press while max is 0 only shows a tip.
        if (state && !isLock) { 
            if (max > 0)
            {
                this.InvokeRepeating("addNum", .03f, .03f);
            }else{
                Tip.show("您的食物数量不足",20);
            }
        }
        else
        {
            // A release, or a press while locked, lands here. sendMsg does nothing when nothing is
            // pending.
            this.sendMsg();
        }
    }

    /// <summary>
    /// 给勇者加经验
    /// </summary>
    private void sendMsg()
    {
        // The repeating addNum is stopped before anything is sent, so no tick adds after the send.
        this.CancelInvoke();
        if (now > 0)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            JsonData jd = new JsonData();
            if (_info == null)
            {
                // With no hero set by show, the hero selected in expPanel is used.
                _info = expPanel._selectInfo;
            }
            jd["pid"] = _info.pid;
            jd["sysid"] = _sysid;
            jd["num"] = now;
            Socket.Send(CMD.RoleHero_addexp, jd);
            max -= now;
            now=0;
            if(isGuide){
                main.gameGuide.checkNext();
            }
        }
    }


    private void addNum()
    {
        if (isLock)
        {
            sendMsg();
            return;
        }
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The step grows with the running amount: now / 10 + 1, capped at 5, at 10 above 500 and
        // at 20 above 2000. For example, now 30 gives 4, now 80 gives 9 capped to 5, and now 600
        // gives 61 capped to 10.
        long add = now / 10 + 1;
        int maxAdd = 5;
        if (now > 2000)
        {
            maxAdd = 20;
        }
        else if (now > 500)
        {
            maxAdd = 10;
        }
        add = add > maxAdd ? maxAdd : add;
        if (_item == null)
        {
            _item = ItemInfo.createItemInfoByBaseId("food_3", 1);
            _sysid = "food_3";
            long itemCount = Data.bag.getItemCount(_item.sysid);
            this.hasTxt.text = "拥有：" + itemCount + "个";
            max = itemCount;
            isGuide=true;
        }
        // The running amount is clamped to max, so the last step may be partial; the experience
        // preview counts that step too.
        if (this.now + add > this.max)
        {
            this.CancelInvoke();
            add = this.max - this.now;
        }
        this.expPanel.showHeroExp(System.Convert.ToInt64(this._item.baseInfo.effect_base) * add);
        this.now += add;
        this.hasTxt.text = "拥有：" + (this.max - this.now) + "个";
    }

    public void show(HeroInfo info, string sysid)
    {
        // show sets max to the bag count and clears `now`.
        _info = info;
        _sysid = sysid;
        _item = ItemInfo.createItemInfoByBaseId(sysid, 1);

        long itemCount = Data.bag.getItemCount(sysid);
        this.hasTxt.text = "拥有：" + itemCount + "个";
        

        max = itemCount;
        now = 0;
        this.gameObject.SetActive(true);
    }
    
}
