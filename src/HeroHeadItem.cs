/*
 * Draws one hero head with its level, name, stars and exp bar, and opens the card panel when
 * clicked. show sets the hero and its look. When showExp is true, it polls every second through
 * showExp, which re-reads the hero and plays a level effect if the level has changed.
 */
using UnityEngine;
using LitJson;

public class HeroHeadItem : BaseMonoBehaviour
{
    public UISpriteAnimation levelEffect;
    public UISpriteAnimation expGetEffect;
    public GameObject blackIcon;
    public UISprite starBox;
    public UISprite star;
    public UISprite major;
    public UISprite exp;
    public UISprite expLine;
    public HeroBox hero;
    public UILabel heroLv;
    public UILabel starLabel;
    public UILabel nameTxt;
    public UILabel cpiTxt;
    public HeroHeadDrag drag;
    public HeroInfo info;


    public void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        main.showCardPanel(info);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        // Stops the exp poll so it does not run while the head is hidden.
        CancelInvoke();
    }

    public void show(HeroInfo hinfo, bool isDrag = false, bool showExp = false)
    {
        // A null hero shows only the blank icon; the poll is cancelled before that check, so
        // passing a null hero also stops it.
        info = hinfo;
        CancelInvoke("showExp");
        blackIcon.SetActive(info == null);
        starBox.gameObject.SetActive(info != null);
        hero.gameObject.SetActive(info != null);
        major.gameObject.SetActive(info != null);
        heroLv.gameObject.SetActive(info != null);

        if (info == null)
        {
            return;
        }
        hero.show(info.baseInfo.model, info.baseInfo.appraise, false);
        heroLv.text = info.level + "";
        major.spriteName = HeroConstants.getMajor(info.baseInfo);
        nameTxt.text = HeroConstants.getHeroName(hinfo);
        if (info.upgrade_level > 0)
        {
            nameTxt.text = nameTxt.text + "+" + info.upgrade_level;
        }
        cpiTxt.text = hinfo.cpi + "";

        starLabel.text = info.getWakeLevel() + "";

        starBox.gameObject.SetActive(info.wake_level > 0);

        // Ring and star sprites come from star_step: star_step 2 gives Ring3 and Star2.
        starBox.spriteName = "Ring" + (info.star_step + 1);
        star.spriteName = "Star" + info.star_step;

        // Dragging is turned on only when the caller asks for it.
        drag.enabled = isDrag;

        exp.gameObject.SetActive(showExp);

        // The next level's row gives the exp needed, so the bar is exp / getExp. For example, 300
        // of 1200 fills 0.25. A hero at the highest level has no next row and a full bar.
        hero_exp config = (hero_exp)Cache.HeroExpList[info.level + 1];     

        expLine.fillAmount = config != null ? (float)info.exp / config.getExp : 1f;
        if (showExp)
        {
            // This polls every second while enabled. Each call to show first cancels the earlier
            // repeat.
            InvokeRepeating("showExp", 1f, 1f);
        }
     
    }

    void showExp()
    {
        info = Data.hero.getHeroInfo(info.pid);

        hero_exp config = (hero_exp)Cache.HeroExpList[info.level + 1];

        expLine.fillAmount = config != null ? (float)info.exp / config.getExp : 1f;
        
        expGetEffect.gameObject.SetActive(true);
       
        // Comparing the shown text with the fresh level detects a level-up; the text is then
        // updated, so the effect plays once per change.
        if (heroLv.text != info.level + "")
        {
            levelEffect.gameObject.SetActive(true);
            levelEffect.ResetToBeginning();
            levelEffect.Play();
            heroLv.text = info.level + "";
        }
    }

    public void updateCpi()
    {
        cpiTxt.text = info.cpi + "";
    }
}
