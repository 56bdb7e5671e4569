/*
 * Fills in one stage entry in the world select grid: its title, icon, current stage marker and up
 * to three star marks. show resets the entry each time it is reused. Stages past the furthest open
 * one are greyed and their button disabled. showStar lights the stars named in a comma list.
 */
using UnityEngine;

public class WorldItem : BaseMonoBehaviour {

	public UISprite sign ;
	public UILabel title ;

	public GameObject aSign;

	public bool isGray;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public int id = 0;
	public void Awake()
	{

	}

	public void showGray()
	{
		// The guard keeps repeated calls from adding a second "UN" suffix to the sprite name.
		if(isGray)
			return;
		isGray = true;
		star1.transform.FindChild("star").gameObject.SetActive(false);
		star2.transform.FindChild("star").gameObject.SetActive(false);
		star3.transform.FindChild("star").gameObject.SetActive(false);
		// A sprite named "smallworldicon4" becomes "smallworldicon4UN".
		sign.spriteName = sign.spriteName + "UN";
		aSign.SetActive(false);

		UIButton btn = this.gameObject.GetComponent<UIButton>();

		btn.isEnabled = false;
	}

	public void show(main info)
	{
		string _lvText = "Lv.";
		if(GlobalTools.isBanshu)//本期上线去除等级报审版本
		{
			_lvText="等级.";
		}
		// For site "Forest" at level limit 20, the title reads "Forest Lv.20".
		title.text = info.site + " "+_lvText + info.level_limit;

		this.id = info.id;
		
		sign.spriteName = "smallworldicon" + info.small_icon;
		// The icon is the plain one again, so a greyed item reused here greys it anew.
		isGray = false;

		// A stage is locked when its id is above Data.adventure.openid, the furthest stage opened.
		if(info.id > Data.adventure.openid)
		{
			showGray();
			
		}
		else
		{
			// Items are reused across areas, so a greyed item's button must be re-enabled here.
			UIButton btn = this.gameObject.GetComponent<UIButton>();
			btn.isEnabled = true;
			
			// The marker shows only on the stage the player is on now.
			aSign.SetActive(info.id == Data.adventure.nowMain.id);
		}

	}

	public void showStar(string value)
	{
		// All three stars are switched off first, so stars from an earlier stage do not carry
		// over.
		star1.transform.FindChild("star").gameObject.SetActive(false);
		star2.transform.FindChild("star").gameObject.SetActive(false);
		star3.transform.FindChild("star").gameObject.SetActive(false);

		string[] vals = StringUtil.Split(value,",");
		// For "1,3" stars one and three light up. Any token other than 1, 2 or 3 is ignored.
		for (int i = 0; i < vals.Length; i++) {
			if(vals[i] == "1")
			{
				star1.transform.FindChild("star").gameObject.SetActive(true);
			}
			else if(vals[i] == "2")
			{
				star2.transform.FindChild("star").gameObject.SetActive(true);
			}
			else if(vals[i] == "3")
			{
				star3.transform.FindChild("star").gameObject.SetActive(true);
			}
		}
	}

}
