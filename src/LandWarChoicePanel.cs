/*
 * Lets the player choose a union as nemesis or ally for a given slot. show() opens the panel, sets
 * the texts for the type and asks the server for candidates. The select reply fills Data.landWar
 * and rebuilds the list, and OK sends the checked union's id for the slot. The relation reply
 * closes the panel. Both callbacks are registered only while the panel is enabled.
 */
using UnityEngine;
using LitJson;

public class LandWarChoicePanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public UILabel titleTxt;
	public UILabel descTxt;
	public UILabel descTxt1;
	public GameObject okBtn;

	public LandWarChoiceScrollView scrollView;
	private int _type;
	private int _pos;
	
	public void Awake(){
		UIEventListener.Get(closeBtn).onClick=onClick;
		UIEventListener.Get(okBtn).onClick=onClick;
	}
	
	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if(closeBtn==go){
			gameObject.SetActive(false);
		}else if(okBtn==go){
			string unionId=scrollView.getUnionSelect();
			// With no row checked, getUnionSelect returns an empty string and nothing is sent.
			if(!string.IsNullOrEmpty(unionId)){
				JsonData data=new JsonData();
				// The slot is zero-based in this panel and one-based on the wire: slot 0 is sent
				// as pos 1.
				data["pos"]=_pos+1;
				data["unionid"]=unionId;
				Socket.Send(CMD.UnionWar_relation,data);
			}
		}
	}
	
	public void OnEnable(){
		Socket.addCallBack (CMD.UnionWar_select, onSelect);
		Socket.addCallBack (CMD.UnionWar_relation, onRelation);
	}
	public void OnDisable(){
		Socket.removeCallBack (CMD.UnionWar_select, onSelect);
		Socket.removeCallBack (CMD.UnionWar_relation, onRelation);
	}
	
	private void onRelation(JsonData msg){
		gameObject.SetActive (false);
	}

	private void onSelect(JsonData msg){
		Data.landWar.initUnionInfo (msg ["data"]);
		showList ();
	}
	
	public void show(int type,int pos){
		gameObject.SetActive (true);
		_pos = pos;
		JsonData data=new JsonData();
		data["type"]=type;
		Socket.Send(CMD.UnionWar_select,data);
		_type = type;
		// Type 1 shows the nemesis texts and any other value shows the ally texts; the type itself
		// goes to the server unchanged.
		if(_type==1){
			titleTxt.text="选择宿敌";
			descTxt.text="设为我们的宿敌";
			descTxt1.text = "上轮使用负面卡";
		}else{
			titleTxt.text="选择友军";
			descTxt.text="设为我们的友军";
			descTxt1.text = "上轮使用正面卡";
		}
	}

	private void showList(){
		scrollView.removeItems ();
		for(int i=0;i<Data.landWar.unionInfo.unionList.Count;i++){
			LandWarData.UnionList info = Data.landWar.unionInfo.unionList[i];
			scrollView.addItem(info);
		}
		scrollView.Reposition ();
	}
}
