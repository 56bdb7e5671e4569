/*
 * Lets the player fill two league position slots and submit them. show writes each slot's label
 * from Data.league.fei1 and fei2 and disables the select button of any slot that is already
 * filled. A select button opens fiendPanel with selectIndex 0 or 1; that panel gets a back
 * reference to this one in Awake. Save sends League_setManager with both label texts. The reply,
 * listened for only while enabled, requests League_getPosList and hides the panel.
 */
using UnityEngine;
using LitJson;

public class LeagueSetPositionPanel : BaseMonoBehaviour {
	public UILabel nameTxt1;
	public UILabel nameTxt2;
	public UIButton selectBtn1;
	public UIButton selectBtn2;
	public GameObject saveBtn;
	public GameObject cancelBtn;
	public FirendPrincessPanel fiendPanel;
	
	void Awake(){
		UIEventListener.Get(saveBtn).onClick=onClick;
		UIEventListener.Get(cancelBtn).onClick=onClick;
		UIEventListener.Get(selectBtn1.gameObject).onClick=onClick;
		UIEventListener.Get(selectBtn2.gameObject).onClick=onClick;
		fiendPanel.panel = this;
	}
	
	public void OnEnable() {
		if(Socket) {
			Socket.addCallBack(CMD.League_setManager,onInfo);
		}
	}
	
	public void OnDisable() {
		if(Socket) {
			Socket.removeCallBack(CMD.League_setManager,onInfo);
		}
	}

	/// <summary>
	/// Reply to League_setManager: refreshes the position list from the server before closing.
	/// </summary>
	void onInfo(JsonData msg){
		Socket.Send(CMD.League_getPosList);
		gameObject.SetActive(false);
	}
	
	public void show(){
		gameObject.SetActive(true);
		nameTxt1.text = string.Empty;
		nameTxt2.text = string.Empty;
		selectBtn1.isEnabled = true;
		selectBtn2.isEnabled = true;
		
		if(Data.league.fei1 != null) {
			nameTxt1.text = Data.league.fei1.role_name;
			selectBtn1.isEnabled = false;
		}

		if(Data.league.fei2 != null) {
			nameTxt2.text = Data.league.fei2.role_name;
			selectBtn2.isEnabled = false;
		}
	}

	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(saveBtn==go){
			JsonData param = new JsonData();
			// An unfilled slot sends an empty string, because show clears both labels first.
			param["left"] = nameTxt1.text;
			param["right"] = nameTxt2.text;
			Socket.Send(CMD.League_setManager,param);
		}else if(selectBtn1.gameObject==go){
			fiendPanel.gameObject.SetActive(true);
			fiendPanel.selectIndex = 0;
		}else if(selectBtn2.gameObject==go){
			fiendPanel.gameObject.SetActive(true);
			fiendPanel.selectIndex = 1;
		}else{
			gameObject.SetActive(false);
		}
	}
}
