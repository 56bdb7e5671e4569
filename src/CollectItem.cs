/*
 * Shows one collection entry with its frame, name, completion mark and tip badge. A click marks it
 * selected, hands it to CollectPanel.showSelect and clears the badge.
 */
using UnityEngine;
using LitJson;

public class CollectItem : BaseMonoBehaviour {

	public UISprite bg;

	public UISprite icon;
	
	public UILabel nameTxt;
	
	public TipSign tipNum;

	public GameObject select;

	public GameObject done;
	
	public CollectPanel panel;

	private hero_collect_info info;

	public void Awake()
	{
		UIEventListener.Get(gameObject).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		select.SetActive(true);
		panel.showSelect(info , this);
		tipNum.hide();
	}

	public void show(hero_collect_info minfo)
	{
		info = minfo;
		// Frame sprite and name colour both follow appraise, e.g. appraise 3 uses "fettersring3".
		bg.spriteName = "fettersring"+info.appraise;
		nameTxt.text = HeroConstants.getHeroName(info.name,info.appraise);
		done.SetActive(Data.collect.isDone(minfo));
		tipNum.show(Data.collect.canTip(minfo) ? 1 : 0,true);
		icon.spriteName = info.icon +"";
	}
}
