/*
 * Shows the land-war result: a tip line with the war time from the union_war_time setting and one
 * label per reported union, each with a mine icon. The labels are the fixed children Grid/nameTxt1
 * to nameTxt9, found once in Awake. Both buttons close the panel through main.hideLandWarEndPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class LandWarEndPanel : BaseMonoBehaviour {
	public UILabel tipTxt;
	public GameObject okBtn;
	public GameObject closeBtn;

	private LandWarData.LandReportInfo info;
	private List<UILabel> txtList;
	
	public void Awake(){
		UIEventListener.Get(closeBtn).onClick=onClick;
		UIEventListener.Get(okBtn).onClick=onClick;
		txtList = new List<UILabel> ();
		for(int i=1;i<=9;i++){
			txtList.Add(transform.FindChild("Grid/nameTxt"+i).GetComponent<UILabel>());
		}
		for(int i=0;i<txtList.Count;i++){
			txtList[i].gameObject.SetActive(false);
		}
	}
	
	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		main.hideLandWarEndPanel ();
	}
	
	public void OnEnable(){
		
	}
	
	public void OnDisable(){
	}
	
	public void show(LandWarData.LandReportInfo value){
		info = value;
		gameObject.SetActive (true);
		setting_info set = (setting_info)Cache.SettingInfo ["union_war_time"];
		tipTxt.text = "个人排名奖励通过邮件发放, 领地奖励在骑士团界面领取, 领地战争每天于[FFFF00]"+set.value+"[-]进行, 骑士团与你的荣耀同在";
		// Labels of an earlier report are hidden first, so a shorter report leaves no older rows.
		for(int i=0;i<txtList.Count;i++){
			txtList[i].gameObject.SetActive(false);
		}
		// Rows are matched to labels by index, so a report may hold at most nine entries; each
		// icon is "mine" followed by the entry's id.
		for(int i=0;i<value.reportList.Count;i++){
			txtList[i].gameObject.SetActive(true);
			UISprite sp = txtList[i].transform.FindChild("icon").GetComponent<UISprite>();
			sp.spriteName = "mine"+value.reportList[i].id;
			txtList[i].text = "☆"+value.reportList[i].short_name+"☆"+value.reportList[i].name;
		}
	}


}
