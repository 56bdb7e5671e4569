/*
 * Runs the mining encounter for one dungeon event. show fills in the ore, the hero and an intro
 * line, and keeps the dig button disabled until the typewriter finishes. A click swings the hoe
 * and drains the line sprite on a repeating timer. Once the line is empty, a Rich_event request is
 * sent and the panel hides itself 0.8 seconds later, while the Rich_event reply swaps the text for
 * the event's done description. While enabled, the panel binds its button to the guide and
 * advances the guide on enable and on disable.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class DigPanel : BaseMonoBehaviour {
    public AvatarPanel avatarPanel;
    public UILabel talkTxt;
    public UISprite mine;
    public GameObject hoe;
    public UISprite line;
    public TypewriterEffect typeEffect;
    public UIButton okBtn;
    public UILabel btnTxt;
    public UILabel nameTxt;
    public HeroBox hero;
    /// <summary>
    /// Set by show and read by onInfoBack for done_des, so show must run before a reply arrives.
    /// </summary>
    private dungeon_event _info;
    public void Awake() {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        okBtn.gameObject.SetActive(false);
    }

    public void OnEnable() {
        if (Socket != null) {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
            GuideManager guide = main.gameGuide;
            GameObject go = okBtn.gameObject;
            ArrayList events = new ArrayList {
                17003,
                17005,
            };
            guide.bind(go, events);
    

            if (Data.mystery.isGuide) {
                // Pre-increments nowGuide, so each enable during the guide moves it one step
                // forward.
                main.gameGuide.showGuide (++Data.mystery.nowGuide);
            }
        }
    }


    public void OnDisable() {
        if (Socket != null) {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);

            main.gameGuide.unbind(okBtn.gameObject);

            if (Data.mystery.isGuide) {
                main.gameGuide.showGuide (++Data.mystery.nowGuide);
            }
        }
        // Stops pending showLine or showHide timers so they do not fire after the panel is gone.
        CancelInvoke();
    }

    void onInfoBack(JsonData msg) {
        talkTxt.text = _info.done_des;					
        typeEffect.ResetToBeginning();
        // The true flag registers the handler for one call only, so repeated replies do not stack
        // handlers.
        EventDelegate.Add(typeEffect.onFinished, () => {
            okBtn.gameObject.SetActive(true);
        }, true);


    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        okBtn.gameObject.SetActive(false);
        TweenRotation tween = hoe.GetComponent<TweenRotation>();
        tween.enabled = true;
        // Every 0.08 seconds showLine takes 0.05 off the fill; from 1.0 that is about 20 ticks,
        // roughly 1.6 seconds of digging.
        InvokeRepeating("showLine", 0.08f, 0.08f);
    }

    private void showLine() {
        line.fillAmount -= 0.05f;
        if (line.fillAmount <= 0) {
            CancelInvoke("showLine");
            JsonData data = new JsonData();
            data["params"] = 0;
            Socket.Send(CMD.Rich_event, data);
            TweenRotation tween = hoe.GetComponent<TweenRotation>();
            tween.enabled = false;
            Invoke("showHide", 0.8f);
        }
    }

    private void showHide () {
        gameObject.SetActive(false);
    }

    public void show(dungeon_event info) {
        gameObject.SetActive(true);
        _info = info;

        mine.spriteName = "bigstone" + info.item;
        nameTxt.text = HeroConstants.getHeroName(Data.role.role_name, Data.hero.master.quality);
        hero.show(Data.hero.master.mod, Data.hero.master.quality, true);

        okBtn.gameObject.SetActive(true);
        // The button is visible but unclickable until the intro line finishes typing.
        okBtn.isEnabled = false;
        btnTxt.text = "开  挖";
        TweenRotation tween = hoe.GetComponent<TweenRotation>();
        tween.enabled = false;
        line.fillAmount = 1.0f;
        line.gameObject.SetActive(true);
        talkTxt.text = " 发现新的矿石，让我来看看这里面都有什么？";
        typeEffect.ResetToBeginning();
        EventDelegate.Add(typeEffect.onFinished, () => {
            okBtn.isEnabled = true;
        }, true);
        showItem(info.item);

        avatarPanel.show(false, null, "sheif", true);
        
    }




    void showItem(string resStr) {
    }
}
