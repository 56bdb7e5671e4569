/*
 * Runs the explore dialog of the luck-card activity. Its once and ten buttons send a
 * LuckCard_search request directly when enough luck tickets are held, and otherwise only after a
 * diamond confirmation dialog. show receives the shop data, and after a search also the rewards,
 * which it forwards to the award panel; it then refreshes every label, including the ticket count
 * on the parent panel. OpenMovie and CloseMovie fly BG between the origin and (231,-420) while
 * scaling it.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class LuckCardExplorePanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public GameObject onceBtn;
	public GameObject tenBtn;

	public UILabel descTxt1;
	public UILabel priceTxt1;
	public UILabel priceTxt2;
	public UILabel descTxt2;
	public UILabel descTxt3;

	public GameObject BG;

	public LuckCardPanel luckPanel;
	public LuckCardExpAwardPanel awardPanel;

	/// <summary>
	/// Set by show; the dialogs read req_1 and req_2 from it, so show must run before a button is
	/// clicked.
	/// </summary>
	private LuckCardPanel.LuckCardShop _info;
	private setting_info act_luck_card_daily_limit;

	public void Awake () {
		UIEventListener.Get(closeBtn).onClick = OnClick;
		UIEventListener.Get(onceBtn).onClick = OnClick;
		UIEventListener.Get(tenBtn).onClick = OnClick;
	}

	public void OnClick(GameObject go){
		if(go == closeBtn){
			CloseMovie();
		}else if(go == onceBtn){
			// One ticket covers a single search. With none, the dialog shows the diamond cost from
			// req_1 and sends only if confirmed; a ticked checkbox is stored through
			// addDiamondsTip.
			if(Data.bag.getItemCount("luck_ticket") > 0){
				JsonData sendData = new JsonData();
				sendData["type"] = 1;
				Socket.Send(CMD.LuckCard_search, sendData, null);
			}else{
				DiamondsDialog.show("提示",string.Format("本次探险需要{0}彩钻(只消耗彩钻)",ResInfo.str2item(_info.req_1).num),Data.checkDiamondsTip(DiamondsTip.LuckCardExplore1),delegate(bool boo, bool check) {
					if(boo){
						JsonData sendData = new JsonData();
						sendData["type"] = 1;
						Socket.Send(CMD.LuckCard_search, sendData, null);
						if(check){
							Data.addDiamondsTip(DiamondsTip.LuckCardExplore1);
						}
					}
				});
			}
		}else if(go == tenBtn){
			// The ten search needs at least 10 tickets (more than 9); with 9 or fewer, the diamond
			// dialog shows req_2's cost instead.
			if(Data.bag.getItemCount("luck_ticket") > 9){
				JsonData sendData = new JsonData();
				sendData["type"] = 2;
				Socket.Send(CMD.LuckCard_search, sendData, null);
			}else{
				DiamondsDialog.show("提示",string.Format("本次探险需要{0}彩钻(只消耗彩钻)",ResInfo.str2item(_info.req_2).num),Data.checkDiamondsTip(DiamondsTip.LuckCardExplore2),delegate(bool boo, bool check) {
					if(boo){
						JsonData sendData = new JsonData();
						sendData["type"] = 2;
						Socket.Send(CMD.LuckCard_search, sendData, null);
						if(check){
							Data.addDiamondsTip(DiamondsTip.LuckCardExplore2);
						}
					}
				});
			}
		}
	}

	public void show(LuckCardPanel.LuckCardShop info,bool isAnim,bool isSearch,int type,List<string> reslist){
		_info = info;
		// With isAnim, BG is put at the tween's start position and scale before OpenMovie runs;
		// without it the panel appears in place.
		if(isAnim){
			BG.transform.localPosition = new Vector3(231,-420,0);
			BG.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			OpenMovie();
		}
		if( isSearch)
			awardPanel.show(type,reslist);
		gameObject.SetActive(true);
		descTxt1.text = string.Format("再抽{0}次必得{1}",info.reqnum,ResInfo.str2item(info.ensure).baseInfo.name);
		priceTxt1.text = ResInfo.str2item(info.req_1).num+"";
		priceTxt2.text = ResInfo.str2item(info.req_2).num+"";
		descTxt2.text = string.Format("拥有幸运券[00FF00]{0}张(优先使用幸运券)",Data.bag.getItemCount("luck_ticket")+"");
		act_luck_card_daily_limit = (setting_info)Cache.SettingInfo["act_luck_card_daily_limit"];
		// Shows today's count as info.num over the act_luck_card_daily_limit setting, for example
		// 3/20 when num is 3 and the limit is 20.
		descTxt3.text = string.Format("今日探索次数:{0}/{1}",info.num,act_luck_card_daily_limit.value);
		luckPanel.ticketNumTxt.text = string.Format("幸运券:{0}",Data.bag.getItemCount("luck_ticket"));
	}

	/// <summary>
	/// Moves BG from (231,-420) to the origin while scaling it from 0.1 to 1.1 over 0.2 s, then
	/// settles it to 1 in 0.1 s.
	/// </summary>
	private void OpenMovie(){
		TweenPosition ttpos = MovieUtils.getComponent<TweenPosition> (BG);
		ttpos.delay = 0f;
		ttpos.duration = 0.2f;
		ttpos.from = new Vector3(231,-420,0);
		ttpos.to = new Vector3(0,0,0);
		ttpos.ResetToBeginning ();
		ttpos.PlayForward ();
		TweenScale ts = MovieUtils.getComponent<TweenScale> (BG);
		ts.delay = 0f;
		ts.duration = 0.2f;
		ts.from = new Vector3(0.1f,0.1f,0.1f);
		ts.to = new Vector3(1.1f,1.1f,1.1f);
		ts.ResetToBeginning ();
		ts.PlayForward ();
		EventDelegate.Add (ts.onFinished, delegate() {
			ts.delay = 0f;
			ts.duration = 0.1f;
			ts.from = new Vector3(1.1f,1.1f,1.1f);
			ts.to = new Vector3(1f,1f,1f);
			ts.ResetToBeginning ();
			ts.PlayForward ();
		},true);
	}

	/// <summary>
	/// Bumps BG to 1.1 in 0.1 s, then moves it back to (231,-420) and shrinks it to 0.1 over 0.2 s;
	/// the nested one-shot handler deactivates the panel at the end.
	/// </summary>
	private void CloseMovie(){
		BG.transform.localPosition = new Vector3(0,0,0);
		BG.transform.localScale = new Vector3(1f,1f,1f);
		TweenScale ts = MovieUtils.getComponent<TweenScale> (BG);
		ts.delay = 0f;
		ts.duration = 0.1f;
		ts.from = new Vector3(1f,1f,1f);
		ts.to = new Vector3(1.1f,1.1f,1.1f);
		ts.ResetToBeginning ();
		ts.PlayForward ();
		EventDelegate.Add (ts.onFinished, delegate() {
			TweenPosition ttpos = MovieUtils.getComponent<TweenPosition> (BG);
			ttpos.delay = 0f;
			ttpos.duration = 0.2f;
			ttpos.from = new Vector3(0,0,0);
			ttpos.to = new Vector3(231,-420,0);
			ttpos.ResetToBeginning ();
			ttpos.PlayForward ();
			ts.delay = 0f;
			ts.duration = 0.2f;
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
