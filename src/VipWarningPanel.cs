/*
 * Tells the player a feature needs a card membership of the given level. The close button only
 * hides the panel. The look button also hides the mystery and league war views and opens recharge.
 */
using UnityEngine;

public class VipWarningPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject lookBtn;

	public UILabel desc1Txt;
	public UILabel desc2Txt;

	public VipWarningPanel()
	{
	}

	public void Awake()
	{
		UIEventListener.Get(this.closeBtn).onClick = onClick;
		UIEventListener.Get(this.lookBtn).onClick = onClick;
	}

	public void onClick(GameObject go)
	{
		if(go == closeBtn)
		{
			main.hideVipWarningPanel();
		}
		else if(go == lookBtn)
		{
			main.hideVipWarningPanel();
			main.hideMystery();
			main.hideLeagueWar();
			main.showRechargePanel();
		}
	}

	public void show(int vip)
	{
		// Values in brackets are NGUI colour tags: D9B300 turns the following text gold and FFFFFF
		// turns it back to white.
		string gold="D9B300";
		// vip 1 selects the weekly card and 2 the monthly card; any other value keeps the lifetime
		// card wording.
		string vipName = "终身卡";
		if(vip == 1)
			vipName = "周卡";
		else if(vip == 2)
			vipName = "月卡";

		desc1Txt.text = "需要成为["+gold+"]萌神"+vipName+"会员[FFFFFF]才可以使用此功能哦";
		desc2Txt.text = "听说["+gold+"]"+vipName+"会员[FFFFFF]每天可领[D9B300]免费彩钻[FFFFFF], 还有[D9B300]N多便捷功能[FFFFFF]呢!";
	}
}
