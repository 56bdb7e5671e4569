/*
 * Fills one shop list entry from either a mall record, priced in an item resource with that item's
 * icon and quality box, or a deposit record, priced in rmb with a fixed quality-8 box. When
 * buy_max is positive, the entry also shows a purchase-limit badge. Only the use button does
 * anything: for a deposit it calls Manager.pay, passing a string of the id, login channel and
 * server id joined by "|". delayShow reads the bought count from Data.mall again each time it is
 * called, so it can be run after that data initialises.
 */
using UnityEngine;

public class MallScrollItem : BaseMonoBehaviour {
    public UISprite newIcon;
    public UISprite box;
    public UISprite icon;
    public GameObject limitSign;
    public GameObject zuan1;
    public GameObject rmb;
    public GameObject useBtn;
    public GameObject sellBtn;

    public UILabel nameTxt;
    public UILabel descTxt;
    public UILabel prizeTxt;
    public UILabel limitTxt;

    mall _info;
    deposit _dinfo;

	/// <summary>
	/// Both buttons start hidden, and only the use button is turned back on by either show
	/// overload.
	/// </summary>
	public void Awake() {
		UIEventListener.Get (useBtn).onClick = onClick;
		UIEventListener.Get (sellBtn).onClick = onClick;
		
		useBtn.gameObject.SetActive (false);
		sellBtn.gameObject.SetActive (false);
	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == useBtn) {
			if(_dinfo != null){
				Manager.pay(1, _dinfo.name, _dinfo.id+"|"+Manager.loginMsg.channel+"|"+Data.role.server_id, _dinfo.id + string.Empty, null);
			}else{
				return;
			}
		}else if(go == sellBtn){

		}
	}
	
	public void show(deposit info){
		_dinfo = info;
		
		nameTxt.text = info.name;
		descTxt.text = info.des;
		
		box.spriteName = ItemConstants.getBoxNameByQuality (8);
		icon.spriteName = "colorDiamonds" + info.icon;
		newIcon.spriteName = "hot";
		
		// The badge is filled here only if Data.mall is already initialised; otherwise a later
		// delayShow call, such as from MallScrollView.showLimit, fills it.
		if (info.buy_max > 0 && Data.mall.Init) {
			delayShow();
		}

		zuan1.SetActive(false);
		rmb.SetActive (true);
		prizeTxt.text = info.rmb + string.Empty;
		
		useBtn.SetActive (true);
	}
	
	public void show(mall info) {
		_info = info;
		
		nameTxt.text = info.name;
		descTxt.text = info.des;
		
		ItemInfo item = ResInfo.str2item (info.buy_value);
		box.spriteName = ItemConstants.getBoxNameByQuality (item.baseInfo.appraise);
		Res.showItemIcon (icon, item, true);
		if (!string.IsNullOrEmpty (info.sp_icon)) {
			newIcon.gameObject.SetActive(true);
			newIcon.spriteName = info.sp_icon;
		} else {
			newIcon.gameObject.SetActive(false);
		}
		
		if (info.buy_max > 0 && Data.mall.Init) {
			delayShow();
		}
		
		useBtn.SetActive (true);
		zuan1.SetActive(true);
		ResInfo res = ResInfo.str2info (info.buy_money);
		prizeTxt.text = res.num + string.Empty;
	}

	/// <summary>
	/// The remaining count is buy_max minus Data.mall's count for the id. For example, buy_max 3
	/// with 1 bought leaves 2 and keeps the button enabled, while 3 bought leaves 0, switches the
	/// text and disables it. _info is checked first, so a component that has been shown with both
	/// kinds uses the mall record.
	/// </summary>
	public void delayShow() {
		int count;
		UIButton btn = useBtn.GetComponent<UIButton> ();
		if (_info != null) {
			count = _info.buy_max - Data.mall.getBuyCount (_info.id);
			if (_info.buy_max > 0) {
				limitSign.SetActive (true);
				if(count > 0) {
					limitTxt.text = "限购" + count + "次";
				}else {
					limitTxt.text = "今日已购";
				}
				btn.isEnabled = count > 0;
			}
		} else if (_dinfo != null) {
			limitSign.SetActive (_dinfo.buy_max > 0);
			count = _dinfo.buy_max - Data.mall.getBuyCount (_dinfo.id);
			if (_dinfo.buy_max > 0) {
				limitSign.SetActive (true);
				if(count > 0) {
					limitTxt.text = "限购次数"+count;
				}else {
					limitTxt.text = "今日已购满";
				}
				btn.isEnabled = count > 0;
			}
		}
	}
}
