/*
 * Shows the result card of a luck-card draw and lets the player submit a wish or pay to draw
 * again. show fills the title, grade sprite, description and reward boxes from a notify object and
 * plays the open animation. All buttons go through one onClick handler, which closes the card,
 * sends the wish to the server, or hides the card and starts a payment. OnDisable refreshes the
 * ticket count on the parent LuckCardPanel each time this card is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class LuckCardCardPanel : BaseMonoBehaviour {

	public GameObject closeBtn;
	public UISprite jiSp;
	public UILabel titileTxt;
	public UILabel contentTxt;
	public UIGrid resGrid;
	public ItemBox itemBox1;
	public ItemBox itemBox2;
	/// <summary>
	/// Holds itemBox1 then itemBox2, so reward i in show goes into box i.
	/// </summary>
	List<ItemBox> boxList;
	
	public GameObject bigJi;
	public UIToggle checkBox1;
	public UIToggle checkBox2;
	public UIToggle checkBox3;
	public UIInput wishTxt;
	public GameObject writeBtn;

	public GameObject otherJi;
	public GameObject okBtn;
	public GameObject againBtn;

	public GameObject type1;
	public GameObject type2;
	public GameObject type3;
	public GameObject BG;

	public UISpriteAnimation effectStar;

	public LuckCardPanel luckPanel;

	public void Awake() {
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(writeBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;
		UIEventListener.Get(againBtn).onClick = onClick;

		boxList = new List<ItemBox>();
		boxList.Add(itemBox1);
		boxList.Add(itemBox2);

		// On submit, a wish longer than 18 characters is cut to its first 18; a 25-character entry
		// keeps characters 0 to 17.
		EventDelegate.Add(wishTxt.onSubmit,delegate() {
			if(wishTxt.value != null && wishTxt.value.Length > 18)
				wishTxt.value = wishTxt.value.Substring(0,18);
		});
	}

	public void OnDisable(){
		luckPanel.ticketNumTxt.text = string.Format("幸运券:{0}",Data.bag.getItemCount("luck_ticket"));
	}

	public void onClick(GameObject go) {
		if(go == closeBtn) {
			CloseMovie();
		} else if(go == writeBtn){
			// The first checked toggle wins, tested in the order 1, 2, 3; with none checked the
			// server receives type 0.
			int type = 0;
			if(checkBox1.value)
				type = 1;
			else if(checkBox2.value)
				type = 2;
			else if(checkBox3.value)
				type = 3;
			JsonData sendData = new JsonData();
			sendData["type"] = type;
			sendData["text"] = wishTxt.value;
			Socket.Send(CMD.LuckCard_wish,sendData,null);
		} else if(go == okBtn){
			CloseMovie();
		} else if(go == againBtn){
			// The card hides before payment starts; if the cached pay entry for the activity's
			// pay_id is null, no payment is made.
			gameObject.SetActive(false);
			pay_info info = (pay_info) Cache.PayInfo[Data.activity.luckCard.pay_id];
			if(info != null){
				// The price is multiplied by 100 before being passed, so a price of 6 is sent as
				// 600; the third argument joins item id, login channel and server id with '|'.
				Manager.pay (info.price*100,info.name,info.id+"|"+Manager.loginMsg.channel+"|"+Data.role.server_id, info.id+"",info);
			}
		}
	}

	public void show(LuckCardPanel.LuckCardNotify info){
		OpenMovie();
		switch(info.type){
		case 1:
			titileTxt.text = "健康";
			type1.SetActive(true);
			type2.SetActive(false);
			type3.SetActive(false);
			break;
		case 2:
			titileTxt.text = "学业";
			type1.SetActive(false);
			type2.SetActive(true);
			type3.SetActive(false);
			break;
		case 3:
			titileTxt.text = "爱情";
			type1.SetActive(false);
			type2.SetActive(false);
			type3.SetActive(true);
			break;
		default:
			break;
		}

		switch(info.level){
		case 5:
			jiSp.spriteName = "weiji";
			break;
		case 4:
			jiSp.spriteName = "xiaoji";
			break;
		case 3:
			jiSp.spriteName = "zhongji";
			break;
		case 2:
			jiSp.spriteName = "ji";
			break;
		case 1:
			jiSp.spriteName = "adji";
			break;
		default:
			break;
		}
		jiSp.MakePixelPerfect();
		contentTxt.text = info.desc;
		// Every box is hidden first so a card with fewer rewards does not keep boxes left over
		// from an earlier card.
		for(int i = 0;i < boxList.Count;i ++){
			boxList[i].gameObject.SetActive(false);
		}
		List<ItemInfo> reslist = ResInfo.str2itemList(info.res);
		for(int i = 0;i < reslist.Count;i ++){
			boxList[i].gameObject.SetActive(true);
			boxList[i].show(reslist[i],true);
		}
		resGrid.Reposition();
		// Level 1 shows the bigJi decoration; every other level shows otherJi instead.
		if(info.level == 1){
			bigJi.SetActive(true);
			otherJi.SetActive(false);
		}else{
			bigJi.SetActive(false);
			otherJi.SetActive(true);
		}
	}

	/// <summary>
	/// Plays the star effect once and grows BG from 0.1 to 1.1 in 0.3 s, then eases it back to 1 in
	/// 0.15 s. The single TweenScale is reconfigured inside its one-shot finish handler, so the
	/// second step starts only when the first ends.
	/// </summary>
	private void OpenMovie(){
		gameObject.SetActive(true);
		effectStar.gameObject.SetActive(true);
		effectStar.ResetToBeginning();
		effectStar.Play();
		EventDelegate.Add(effectStar.onFinished,delegate() {
			effectStar.gameObject.SetActive(false);
		},true);
		BG.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		TweenScale ts = MovieUtils.getComponent<TweenScale> (BG);
		ts.delay = 0f;
		ts.duration = 0.3f;
		ts.from = new Vector3(0.1f,0.1f,0.1f);
		ts.to = new Vector3(1.1f,1.1f,1.1f);
		ts.ResetToBeginning ();
		ts.PlayForward ();
		EventDelegate.Add (ts.onFinished, delegate() {
			ts.delay = 0f;
			ts.duration = 0.15f;
			ts.from = new Vector3(1.1f,1.1f,1.1f);
			ts.to = new Vector3(1f,1f,1f);
			ts.ResetToBeginning ();
			ts.PlayForward ();
		},true);
	}

	/// <summary>
	/// Reverses OpenMovie: 1 to 1.1 in 0.15 s, then 1.1 to 0.1 in 0.3 s. The deactivating listener
	/// is added inside the first handler, so it fires only after the shrink, and the deactivation
	/// then triggers OnDisable.
	/// </summary>
	public void CloseMovie(){
		BG.transform.localScale = new Vector3(1f,1f,1f);
		TweenScale ts = MovieUtils.getComponent<TweenScale> (BG);
		ts.delay = 0f;
		ts.duration = 0.15f;
		ts.from = new Vector3(1f,1f,1f);
		ts.to = new Vector3(1.1f,1.1f,1.1f);
		ts.ResetToBeginning ();
		ts.PlayForward ();
		EventDelegate.Add (ts.onFinished, delegate() {
			ts.delay = 0f;
			ts.duration = 0.3f;
			ts.from = new Vector3(1.1f,1.1f,1.1f);
			ts.to = new Vector3(0.1f,0.1f,0.1f);
			ts.ResetToBeginning ();
			ts.PlayForward ();
			EventDelegate.Add (ts.onFinished, delegate() {
				gameObject.SetActive(false);
			},true);
		},true);
	}
}
