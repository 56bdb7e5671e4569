/*
 * Renders one collectible card: its head icon, an optional background, the star rating, an
 * eight-slot daily strip in the scroll view, and the shared panel's avatar controls. Awake builds
 * the star list that show reads, so Awake must run first. show turns the card's day counters into
 * one state code per slot and builds scroll items from those codes. It then sets the signs, the
 * tip and the set/cancel buttons from done and from the role's current model.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardCollectTexItem:BaseMonoBehaviour
{
	public UITexture CardTexture;
	public UITexture mbgTexture;
	public GameObject unGetSign;
	public Transform stars;
	public CardCollectDayScrollView scrollView;
	public UISprite icon;
	
	List<GameObject> starList;
	List<int> stateList;

	public ActivityData.CardCollectCardInfo cc_benkEndInfo;
	public CardCollectPanel cardCollectPanel;

	public void Awake(){
		starList = new List<GameObject>();
		// Children must be named star1 to starN, where N is the child count, or Find returns null
		// and this line throws.
		for(int i=0;i<stars.childCount;i++){
			GameObject go = stars.Find(string.Format("star{0}",i+1)).gameObject;
			starList.Add(go);
			go.GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
		}
	}

	public void show(ActivityData.CardCollectCardInfo cardInfo){
		gameObject.SetActive (true);
		cc_benkEndInfo = cardInfo;

		card_collect_list info = (card_collect_list)Cache.CardCollectListList[cardInfo.id];

		Res.showHeadIcon (icon, info.model, true);
		icon.height = 157;
		icon.width = 157;

		if(info.id == 51001){
		    Texture t = Resources.Load<Texture>("UIbg/" + "cardCollectmbg" + Data.role.channel);
			if(t != null){
				mbgTexture.gameObject.SetActive(true);
				Res.showUIbgTexture(mbgTexture, "cardCollectmbg" + Data.role.channel);
			}else{
				mbgTexture.gameObject.SetActive(false);
			}
		}else{
			mbgTexture.gameObject.SetActive(false);
		}

		// Every star is greyed before info.star of them are lit, so stars from a previous card
		// never linger; info.star must not exceed the star count.
		for(int i=0;i<starList.Count;i++){
			starList[i].GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
		}
		for(int i=0;i<info.star;i++){
			starList[i].GetComponent<UISprite>().color = new Color(1f,1f,1f);
		}

		// For day 1 to 7 this builds eight codes: slot 0 is 3 when daily is 1 and 2 otherwise,
		// then day-1 ones, then a 2, then zeros. For example, day 3 with daily 0 gives
		// [2,1,1,2,0,0,0,0]. Each index listed in dayList then becomes 3.
		stateList = new List<int>();
		if (cardInfo.daily == 1) {
			stateList.Add (3);
		} else {
			stateList.Add (2);
		}

		for (int i = 1; i<cardInfo.day; i++) {
			stateList.Add (1);
		}
		stateList.Add(2);
		for (int i= cardInfo.day + 1; i<=7; i++) {
			stateList.Add (0);
		}

		if (cardInfo.dayList != null) {
			for (int i = 0; i < cardInfo.dayList.Count; i++) {
				stateList [cardInfo.dayList [i]] = 3;
			}
		}

		scrollView.removeItems ();
		// Ids step by 8 per type, so type 2, slot 1 gives 9. Names 201 to 208 for state-3 slots
		// sort after the 101 to 108 names of the other slots.
		for (int i=1; i<=8; i++) {
			GameObject itemObj = scrollView.addItem (i + 8 * (info.type - 1), stateList [i - 1], cardInfo.id);
			if (stateList [i - 1] == 3) {
				itemObj.name = string.Format ("20{0}", i);
			} else {
				itemObj.name = string.Format ("10{0}", i);
			}
			itemObj.SetActive (true);
		}
		scrollView.Reposition ();
		cardCollectPanel.heroBox.show (info.model, 5, true);

		// A done card disables the hero box collider; if its model is the role's current one, the
		// cancel button shows instead of the set button.
		if (cardInfo.done == 1) {
			icon.color = new Color (1, 1, 1);
			cardCollectPanel.heroBox.GetComponent<BoxCollider> ().enabled = false;
			if (Data.role.mod == info.model) {
				cardCollectPanel.unGetSign.SetActive (false);
				unGetSign.SetActive (false);
				cardCollectPanel.tipTxt.gameObject.SetActive (false);
				cardCollectPanel.setAvatarBtn.SetActive (false);
				cardCollectPanel.setAvatarBtn.GetComponent<UIButton> ().isEnabled = true;
				cardCollectPanel.cancelAvatarBtn.SetActive (true);
			} else {
				
				cardCollectPanel.unGetSign.SetActive (false);
				unGetSign.SetActive (false);
				cardCollectPanel.tipTxt.gameObject.SetActive (false);
				cardCollectPanel.setAvatarBtn.SetActive (true);
				cardCollectPanel.setAvatarBtn.GetComponent<UIButton> ().isEnabled = true;

				cardCollectPanel.cancelAvatarBtn.SetActive (false);
			}

		} else {
			// An unfinished card is greyed and keeps the set button visible but disabled.
			cardCollectPanel.heroBox.GetComponent<BoxCollider> ().enabled = true;
			icon.color = new Color (0.5f, 0.5f, 0.5f);
			cardCollectPanel.unGetSign.SetActive (true);
			unGetSign.SetActive (true);
			cardCollectPanel.tipTxt.gameObject.SetActive (true);
			cardCollectPanel.setAvatarBtn.SetActive (true);
			cardCollectPanel.setAvatarBtn.GetComponent<UIButton> ().isEnabled = false;
			cardCollectPanel.cancelAvatarBtn.SetActive (false);
		}
	}


}
