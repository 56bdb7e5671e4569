/*
 * A popup that reports ladder promotion or demotion by comparing the previous tier id with the
 * current one. Clicking the black backdrop hides it.
 */
using UnityEngine;

public class ArenaResultPanel : BaseMonoBehaviour {
	public UILabel msgTxt;
	public GameObject loseFace;
	public GameObject black;
	public UISprite winSign;
	
	void OnEnable()
	{
		UIEventListener.Get(black).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
	}

	public void show()
	{
		// A missing previous tier (0) is treated as tier 1, so a player still in tier 1 sees
		// nothing.
		if(Data.ladder.last_id == 0)
		{
			Data.ladder.last_id = 1;
		}
		// Same tier means no change to report, and the panel stays hidden.
		if(Data.ladder.last_id == Data.ladder.id)
		{
			return ;
		}
		gameObject.SetActive(true);
		

		// The message names the current tier, whether reached by promotion or demotion.
		ladder info = (ladder)(Cache.LadderList[Data.ladder.id ]);
		if(Data.ladder.id > Data.ladder.last_id)
		{
			loseFace.SetActive(false);
			msgTxt.text = "您在昨天的晋级战中排名第"+Data.ladder.last_rank+"，成功晋级到了"+ info.name + "！";
			winSign.spriteName = "upgradeword";
		}
		else if(Data.ladder.last_id > Data.ladder.id)
		{
			loseFace.SetActive(true);
			msgTxt.text = "您在昨天的晋级战中排名第"+Data.ladder.last_rank+"，无奈降级到了"+ info.name + "！";
			winSign.spriteName = "downgradeword";
		}
	}
}
