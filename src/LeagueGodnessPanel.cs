/*
 * Shows the league's goddesses and lets the player donate coins or diamonds toward the selected
 * one. show sends League_getGoddess. onInfo stores the reply in Data.league, labels each goddess
 * toggle and fills the four donate buttons from Cache.LeagueDonateList entries 1 to 4. _godId
 * holds the goddess picked by showGodness, and every League_donate request carries it as "id".
 * onDonate writes the returned level and exp into the shared Godness object and redraws. Socket
 * callbacks and role bindings exist only while the panel is enabled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LeagueGodnessPanel : BaseMonoBehaviour {

	public GameObject returnBtn;
	public UIButton coinBtn1;
	public UIButton coinBtn2;
	public UIButton goldBtn1;
	public UIButton goldBtn2;
    
	public UIToggle girlBtn1;
	public UIToggle girlBtn2;
	public UIToggle girlBtn3;
	public UIToggle girlBtn4;
	public UIToggle girlBtn5;
	public UIToggle girlBtn6;
	public UITexture godness;
	public UISprite godnessName;
    public UILabel resTxt1;
    public UILabel resTxt2;
	public UILabel levelTxt;
    public UILabel descTxt;
	public UILabel btnTxt1;
	public UILabel btnTxt2;
	public UILabel btnTxt3;
	public UILabel btnTxt4;
	public UILabel restTxt;
    public UISprite line;
	public GameObject bg;
	public GameObject maxSign;

	/// <summary>
	/// Maps goddess ids 1 to 6 to their toggle objects. onInfo and onDonate look ids up here for 1
	/// through Cache.LeagueGodnessInfoList.Count, so that count must not exceed six.
	/// </summary>
	private Hashtable girlList;
	private int _godId;
    void Awake() {

		UIEventListener.Get(returnBtn).onClick = onClick;

		UIEventListener.Get(coinBtn1.gameObject).onClick = onClick;
		UIEventListener.Get(coinBtn2.gameObject).onClick = onClick;
		UIEventListener.Get(goldBtn1.gameObject).onClick = onClick;
		UIEventListener.Get(goldBtn2.gameObject).onClick = onClick;

		UIEventListener.Get(girlBtn1.gameObject).onClick = onGrilClick;
		UIEventListener.Get(girlBtn2.gameObject).onClick = onGrilClick;
		UIEventListener.Get(girlBtn3.gameObject).onClick = onGrilClick;
		UIEventListener.Get(girlBtn4.gameObject).onClick = onGrilClick;
		UIEventListener.Get(girlBtn5.gameObject).onClick = onGrilClick;
		UIEventListener.Get(girlBtn6.gameObject).onClick = onGrilClick;

		// Starts at 1 so the first onInfo shows goddess 1. Nothing resets it in OnEnable, so
		// reopening the panel keeps the last selection.
		_godId = 1;
		girlList = new Hashtable {
			{1, girlBtn1.gameObject},
			{2, girlBtn2.gameObject},
			{3, girlBtn3.gameObject},
			{4, girlBtn4.gameObject},
			{5, girlBtn5.gameObject},
            {6, girlBtn6.gameObject}
		};
    }
	
	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.League_getGoddess, onInfo);
			Socket.addCallBack(CMD.League_donate, onDonate);

            Data.role.bind("league_point", showPoint, true);
            Data.role.bind("league_medal", showMedal, true);
		}
		// The bg object is hidden while this panel is enabled. OnDisable turns it back on even
		// when Socket is null.
		bg.SetActive(false);
	}
    public void OnDisable()
    {
		if (Socket) {
			Socket.removeCallBack(CMD.League_getGoddess, onInfo);
			Socket.removeCallBack(CMD.League_donate, onDonate);

			Data.role.unbind("league_point", showPoint);
			Data.role.unbind("league_medal", showMedal);
		}
		bg.SetActive(true);
	}

	void onDonate(JsonData msg) {
		Data.role.league_donate = 0;
		JsonData data = msg["data"];
		Donate donateed = Data.league.json2info<Donate>(data);

		// The Godness object is updated in place, so showGodness, which reads the same godnessList
		// entry, draws the new level and exp.
		LeagueData.Godness mInfo = (LeagueData.Godness)Data.league.godnessList[donateed.id];
		mInfo.exp = donateed.exp;
        mInfo.level = donateed.level;
		mInfo.effect = donateed.effect;
		showGodness(donateed.id);
		// The limit text is refreshed only when the reply reports coin above zero; other replies
		// leave the previous limits on screen.
		if (donateed.coin > 0) {
			Data.league.donate_role_max = donateed.donate_role_max;
			Data.league.donate_max = donateed.donate_max;
			restTxt.text = "今日个人可贡献金币：" + StringUtil.formatCount(Data.league.donate_role_max) + " 女神可接受总金币：" + StringUtil.formatCount(Data.league.donate_max);
		}

		int girlServerCount = Cache.LeagueGodnessInfoList.Count;
		// Scans ids 1 to Count and stops at the goddess whose id matches the donation, refreshing
		// only that toggle's level label.
		for (int i = 1; i <= girlServerCount; i++) {
			LeagueData.Godness girlInfo = (LeagueData.Godness)Data.league.godnessList[i];
			if (donateed.id == girlInfo.id) {
				GameObject obj = (GameObject)girlList[i];
                GameObject levetObj = obj.transform.FindChild("highLight/levelTxt").gameObject;
                UILabel levelTxt = levetObj.GetComponent<UILabel>();
				if(!GlobalTools.isBanshu){
                   	levelTxt.text = "Lv." + donateed.level;
				}else{
					levelTxt.text = "等级." + donateed.level;
				}
				break;
			}
		}
	}

    /// <summary>
    /// Both label handlers ignore the bound value and read the current total from Data.role
    /// directly.
    /// </summary>
    private void showPoint(object value)
    {
        resTxt1.text = "我的国家贡献：[00ff00]" + StringUtil.formatCount(Data.role.league_point) + "[-]";
    }

    private void showMedal(object value)
    {
        resTxt2.text = "我的国家勋章：[00ff00]" + StringUtil.formatCount(Data.role.league_medal) + "[-]";
    }


    protected void onInfo(JsonData msg) {
		// initGodness must run first, because the loop, showGodness and restTxt all read the
		// godness list and donation limits it fills.
		Data.league.initGodness(msg["data"]);
		restTxt.text = "今日个人可贡献金币：" + StringUtil.formatCount(Data.league.donate_role_max) + " 女神可接受总金币：" + StringUtil.formatCount(Data.league.donate_max);

		int girlServerCount = Cache.LeagueGodnessInfoList.Count;
		for (int i = 1; i <= girlServerCount; i++) {
			league_godness_info girlInfo = (league_godness_info)Cache.LeagueGodnessInfoList[i];
			LeagueData.Godness girlData = (LeagueData.Godness)Data.league.godnessList[i];
            GameObject obj = (GameObject)girlList[i];

			GameObject backObj = obj.transform.FindChild("highLight").gameObject;
            UISprite icon = backObj.GetComponent<UISprite>();
            // Sprite names are built from the id: goddess 3 gets "3goddessicon", and showGodness
            // uses "3goddess" and "3goddessword" for the same goddess.
            icon.spriteName = i + "goddessicon";
			GameObject nameobj = obj.transform.FindChild("highLight/Label").gameObject;
			UILabel nameLabel = nameobj.GetComponent<UILabel>();
			nameLabel.text = girlInfo.name;
			GameObject levetObj = obj.transform.FindChild("highLight/levelTxt").gameObject;
			UILabel levelTxt = levetObj.GetComponent<UILabel>();
			// When GlobalTools.isBanshu is set, the label uses the "等级." prefix instead of "Lv.".
			if(!GlobalTools.isBanshu){
            	levelTxt.text = "Lv." + girlData.level;
			}else{
				levelTxt.text = "等级." + girlData.level;
			}
		}
		showGodness(_godId);

		// Donate entries 1 and 2 fill the coin buttons and entries 3 and 4 the diamond buttons.
		// These match the "type" values 1 to 4 that onClick sends.
		league_donate donate1 = (league_donate)Cache.LeagueDonateList[1];
		league_donate donate2 = (league_donate)Cache.LeagueDonateList[2];
		league_donate donate3 = (league_donate)Cache.LeagueDonateList[3];
		league_donate donate4 = (league_donate)Cache.LeagueDonateList[4];

		btnTxt1.text = getDonateStr(donate1);
		btnTxt2.text = getDonateStr(donate2);
		btnTxt3.text = getDonateStr(donate3);
		btnTxt4.text = getDonateStr(donate4);

		showBtnStr(coinBtn1.transform, donate1);
		showBtnStr(coinBtn2.transform, donate2);
		showBtnStr(goldBtn1.transform, donate3);
		showBtnStr(goldBtn2.transform, donate4);
	}

    public void show() {
        gameObject.SetActive(true);
        Socket.Send(CMD.League_getGoddess, null, null);

		// The effect text stays blank until the League_getGoddess reply reaches showGodness.
		descTxt.text = string.Empty;
    }

	private void showGodness(int godId) {

		_godId = godId;

		league_godness_info info = (league_godness_info)Cache.LeagueGodnessInfoList[godId];
		LeagueData.Godness mInfo = (LeagueData.Godness)Data.league.godnessList[godId];
        // Reads the entry for the next level: a goddess at level 4 reads entry 5. A null result
        // marks the top level, which shows maxSign and a full bar.
        league_godness_level godLvInfo = (league_godness_level)Cache.LeagueGodnessLevelList[mInfo.level + 1];
		
        godness.mainTexture = Res.getLeagueBg(godId + "goddess");
        godnessName.spriteName = godId + "goddessword";
		if(!GlobalTools.isBanshu){
		 levelTxt.text = "Lv." + mInfo.level ;
		}else{
		 levelTxt.text = mInfo.level + "级" ;
		}

		if (godLvInfo != null) {
			maxSign.SetActive(false);
			// The float cast avoids integer division. For example, 300 exp toward a next level
			// needing 1200 fills 0.25 of the bar.
			line.fillAmount = (float)mInfo.exp / godLvInfo.exp;
		}
		else {
			maxSign.SetActive(true);
			line.fillAmount = 1;
		}

        descTxt.text = getEffectStr(info, mInfo);
    }

    private string getEffectStr(league_godness_info info, LeagueData.Godness mInfo)
    {
        return info.skillDesc(mInfo.level);
    }

	private string getDonateStr(league_donate donate) {
		string str = string.Empty;
		List<ItemInfo> itemList = ResInfo.str2itemList(donate.res);

		for (int i = 0; i < itemList.Count; i++) {
			// Each reward is written as its colored name, "+", its count and a space. Two items
			// give "A+10 B+5 ", with a trailing space.
			str += ItemConstants.getColorNameByQuality(itemList[i]) + "+" + itemList[i].num + " ";
		}
		return str;
	}

	private void showBtnStr(Transform tr, league_donate donate) {
		// Each donate button needs a child named "rushTxt". It shows "贡献" plus the count and name
		// of the item required by donate.req.
		UILabel rushTxt = tr.FindChild("rushTxt").gameObject.GetComponent<UILabel>();
		ItemInfo tempItem = ResInfo.str2item(donate.req);
		rushTxt.text = "贡献" + StringUtil.formatCount(tempItem.num) + tempItem.baseInfo.name;
	}

	private void onGrilClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		// The goddess id is the object name from index 8 onward, so every toggle's name must hold
		// only digits after its first eight characters, or Convert.ToInt32 throws.
		int girlId = Convert.ToInt32(go.name.Substring(8));
		showGodness(girlId);
	}

    private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

        if(returnBtn == go){
            gameObject.SetActive(false);
            return;
		}

		// An active maxSign means the selected goddess is at the top level, so every donate button
		// only shows a tip and sends nothing.
		if (maxSign.activeSelf) {
			Tip.show("[FF0000]女神等级已达到最高", 20);
			return;
		}
        
		if (coinBtn1.gameObject == go) {
			JsonData msg = new JsonData();
			msg["id"] = _godId;
			msg["type"] = 1;
			Socket.Send(CMD.League_donate, msg);
		}
		else if (coinBtn2.gameObject == go) {
			JsonData msg = new JsonData();
			msg["id"] = _godId;
			msg["type"] = 2;
			Socket.Send(CMD.League_donate, msg);
		}
		else if (goldBtn1.gameObject == go) {
            // The diamond donation is sent only if the dialog is confirmed. The lambda reads
            // _godId at confirm time, not at click time. A checked box records the tip so later
            // checkDiamondsTip calls can see it.
            DiamondsDialog.show("提示", "本次贡献需要消耗100彩钻(只消耗彩钻)", Data.checkDiamondsTip(DiamondsTip.LeagueDonate), (boo,check) => {
                if (boo)
                {
                    JsonData msg = new JsonData();
                    msg["id"] = _godId;
                    msg["type"] = 3;
                    Socket.Send(CMD.League_donate, msg);
                    if (check)
                        Data.addDiamondsTip(DiamondsTip.LeagueDonate);
                }
            });
		}
		else if (goldBtn2.gameObject == go) {
            DiamondsDialog.show("提示", "本次贡献需要消耗1000彩钻(只消耗彩钻)", Data.checkDiamondsTip(DiamondsTip.LeagueDonate10), (boo, check) => {
                if (boo)
                {
                    JsonData msg = new JsonData();
                    msg["id"] = _godId;
                    msg["type"] = 4;
                    Socket.Send(CMD.League_donate, msg);
                    if (check)
                        Data.addDiamondsTip(DiamondsTip.LeagueDonate10);
                }
            });
		}
    }

	/// <summary>
	/// Holds the fields of the League_donate reply that onDonate reads: goddess id, new level, exp
	/// and effect, the coin amount and both donation limits.
	/// </summary>
	public class Donate {
		public int id { get; set; }
		public int level { get; set; }
		public int exp { get; set; }
		public int coin { get; set; }
		public JsonData effect { get; set; }
		public int donate_max { get; set; }
		public int donate_role_max { get; set; }
	}
}
