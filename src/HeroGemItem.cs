using System;
using LitJson;
using UnityEngine;

/// <summary>
/// One hero slot in the gem panel grid. show(int, bool) resets the slot as empty or locked, using
/// HeroNumList for the unlock level. show(HeroInfo) fills the hero's name, avatar, power, gem and
/// wake display, or clears the slot on null. A click on a filled slot asks the panel to clear every
/// selection and show this hero, then marks this slot selected and clears its red dot. checkTip
/// shows the red dot when the hero's pid is in Data.hero.gemTipHero.
/// </summary>
public class HeroGemItem : BaseMonoBehaviour
{
	public UISprite major;
	public BaseAvatar Avatar;
	public UILabel heroNameTxt;
	public UILabel cpiTxt;
	public GameObject nameBg;
	public GameObject red;
	public UISprite starBox;
	public UISprite star;
	public UILabel starLabel;
	public UILabel skillLabel;
    public GameObject select;
    public GameObject selectSign;
	public HeroInfo info;//勇者信息 
	public GameObject con;
	public HeroGemPanel panel;
	public bool isLock;
	public GameObject lockImg;
	public UISprite ring;
	public UISprite classSign;
	public int index;
	
	/// <summary>
	/// Only con takes clicks, and a click on an empty slot is ignored because info is null.
	/// </summary>
	public void Awake () {
		UIEventListener.Get(con).onClick=onClick;
	}

	// 点击显示选中
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(info!=null){
			showSelect();
		}
	}

	public void showSelect()
	{
		panel.hideSelect();//影藏所有的选中
		panel.showSelectInfo(info,this);
		select.SetActive(true);
		selectSign.SetActive(true);
		// 这里红点不管出不出都去掉
		red.SetActive(false);
	}

	/// <summary>
	/// 新的方法
	/// </summary>
	/// <param name="pos">Position.</param>
	public void show(int pos,bool Lock){
		// Every hero part is hidden first. Only the lock image and, when locked, the unlock text
		// remain, and pos is kept in index.
		isLock=Lock;

		lockImg.SetActive (isLock);
		major.gameObject.SetActive (false);
		Avatar.gameObject.SetActive (false);
		nameBg.SetActive (false);
		starBox.gameObject.SetActive (false);
		skillLabel.gameObject.SetActive (false);
		red.SetActive (false);
	
		// 如果上锁显示等级
		if (isLock) {
			// HeroNumList is indexed by slot position, and a null entry shows the not-yet-open
			// text.
			hero_num hn = (hero_num)Cache.HeroNumList [pos];
			if (hn != null) {
				heroNameTxt.text = "Lv."+hn.level+"级开启";
			} else {
				heroNameTxt.text="尚未开启";
			}
		}
		cpiTxt.text = string.Empty;
		index = pos;
	}
	public void show(HeroInfo hinfo){
		// The lock image uses isLock from the last show(int, bool) call, so that call comes first.
		lockImg.SetActive (isLock);
		info = hinfo;
		if (hinfo == null) {
			hideHero();
            return;
		}
		
		// A positive pos swaps both the base and selected background sprites.
		if(hinfo.pos>0)
		{
			//更换背景(草地/沙地；已经点击/默认)
			UISprite sp=base.GetComponent<UISprite>();
			sp.spriteName="StoneTable";
			UISprite sp2=select.GetComponent<UISprite>();
			sp2.spriteName="StoneTableclick";
		}
		
		nameBg.SetActive (true);
		heroNameTxt.text=info.upgrade_level>0?(HeroConstants.getHeroName(info.name, info.quality)+"+"+info.upgrade_level):HeroConstants.getHeroName(info.name, info.quality);
		Avatar.gameObject.SetActive (true);
		Avatar.show (hinfo.mod );
		major.spriteName = "type" + info.baseInfo.weapon_type;
		this.major.gameObject.SetActive(true);
		cpiTxt.gameObject.SetActive (true);
		cpiTxt.text = string.Empty+ hinfo.cpi;
		checkTip ();
		// For example, gem_wake 2 and gem_level 3 give the wake text followed by "Lv.3" in color
		// tags. The label is hidden when gem_wake is 0.
		string t = "觉醒[00ff00]+"+info.gem_wake+"[-]";
		if(info.gem_level>0){
			t+=" [ffff00]Lv."+info.gem_level+"[-]";
		}
		skillLabel.text = t;
		skillLabel.gameObject.SetActive (info.gem_wake>0);

		starLabel.text=info.getWakeLevel()+"";
		
		// Visible only when wake_level > 0. The sprite names follow star_step, so star_step 2
		// gives Ring3 and Star2.
		starBox.gameObject.SetActive(info.wake_level > 0);
		starBox.spriteName =  "Ring"+(info.star_step+1);
		star.spriteName =  "Star"+info.star_step;
		classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);
		ring.gameObject.SetActive (!GlobalTools.isBanshu);
	}

	private void hideHero(){
		hideSelect ();
		starBox.gameObject.SetActive (false);
		lockImg.SetActive(false);
		major.gameObject.SetActive (false);
		Avatar.gameObject.SetActive (false);
		heroNameTxt.text = "请前往上阵";
		cpiTxt.gameObject.SetActive (false);
		ring.gameObject.SetActive (false);
		skillLabel.gameObject.SetActive (false);
		red.SetActive (false);
	}


    public void hideSelect()
    {
        select.SetActive(false);
        selectSign.SetActive(false);
    }

	//检查宝石提示小红点
	public void checkTip()
	{
        // A selected slot is skipped, so the red dot that showSelect cleared is not shown again.
        if (!select.gameObject.activeSelf && info!=null)
        {
            this.red.SetActive(!(Data.hero.gemTipHero.IndexOf(info.pid) == -1));
		}
	}
}
