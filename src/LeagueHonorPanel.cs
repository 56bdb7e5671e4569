/*
 * Shows the league's position hierarchy: the leader avatar, two rank-2 avatars, four rank-3
 * avatars, name banners for ranks 4 to 7, the league rank and a countdown to
 * Data.league.flush_time. show sends League_getPosList. onPosInfo stores the reply, sorts entries
 * by pos and fills the avatars and grids, labelling empty seats "【虚位以待】". The league owner gets
 * add buttons on empty rank-2 seats, which open setPanel; the box button opens awardPanel. The
 * reply callback and the countdown run only while the panel is enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class LeagueHonorPanel : BaseMonoBehaviour {

	public GameObject itemObj;
    public GameObject returnBtn;
	public GameObject boxBtn;
	public GameObject roundLight;

	public GameObject addBtn1;
	public GameObject addBtn2;
    
    public GameObject sign1;
    public GameObject sign2;
    public GameObject sign3;
    public GameObject sign4;
    public GameObject sign5;
    public GameObject sign6;
    public GameObject sign7;

	public BaseAvatar avatar1;
	public BaseAvatar avatar2;
	public BaseAvatar avatar3;
	public BaseAvatar avatar4;
	public BaseAvatar avatar5;
	public BaseAvatar avatar6;
	public BaseAvatar avatar7;

    public UILabel cdTxt;
    public UILabel nameTxt1;
	public UILabel nameTxt2;
	public UILabel nameTxt3;
	public UILabel nameTxt4;
	public UILabel nameTxt5;
	public UILabel nameTxt6;
	public UILabel nameTxt7;
	public UILabel rankTxt;
	public UIScrollView scrollView;
	public UIGrid grid1;
	public UIGrid grid2;
	public UIGrid grid3;
	public UIGrid grid4;
	public GameObject signSmall1;
	public GameObject signSmall2;
	public GameObject signSmall3;
	public GameObject signSmall4;
	public UITable table;

	public GameObject bg;
    public LeagueSetPositionPanel setPanel;
    public LeagueHonorAwardPanel awardPanel;
    
	/// <summary>
	/// Records how the panel was opened. A non-zero value makes the return button also call
	/// main.showLeagueWar.
	/// </summary>
	private int _type;
    
	void Awake(){

		UIEventListener.Get(returnBtn).onClick = onClick;
        UIEventListener.Get(boxBtn).onClick = onClick;
		
		UIEventListener.Get(addBtn1).onClick = onClick;
        UIEventListener.Get(addBtn2).onClick = onClick;
        
		UIEventListener.Get(avatar1.gameObject).onClick = onAvatarClick;
		UIEventListener.Get(avatar2.gameObject).onClick = onAvatarClick;
		UIEventListener.Get(avatar3.gameObject).onClick = onAvatarClick;
		UIEventListener.Get(avatar4.gameObject).onClick = onAvatarClick;
		UIEventListener.Get(avatar5.gameObject).onClick = onAvatarClick;
		UIEventListener.Get(avatar6.gameObject).onClick = onAvatarClick;
		UIEventListener.Get(avatar7.gameObject).onClick = onAvatarClick;

        // The signs use onPress, so a position's tooltip shows while the sign is held and hides on
        // release.
        UIEventListener.Get(sign1).onPress = onSignClick;
        UIEventListener.Get(sign2).onPress = onSignClick;
        UIEventListener.Get(sign3).onPress = onSignClick;
        UIEventListener.Get(sign4).onPress = onSignClick;
        UIEventListener.Get(sign5).onPress = onSignClick;
        UIEventListener.Get(sign6).onPress = onSignClick;
        UIEventListener.Get(sign7).onPress = onSignClick;

		itemObj.SetActive(false);
	}
    private void onSignClick(GameObject go, bool state) {
        if (state) {
            // The position key is the object name from index 4 onward, so an object named like
            // sign3 looks up key "3".
            league_position position = (league_position)Cache.LeaguePositionList[go.name.Substring(4)+""];
            UITooltip.Show(position.desc); 
        }
        else {
            UITooltip.Hide();
        }
    }
    private void onSignClick(GameObject go) {
        int type = Convert.ToInt32(go.name.Substring(4)); 
		print(type);
    }
	private void onAvatarClick(GameObject go) {
		print(go.name);
	}
	public void OnEnable() {
		if (Socket) {
            Socket.addCallBack(CMD.League_getPosList, onPosInfo);

			// A flush_time of 0 means league info has not been loaded yet, so it is requested to
			// give the countdown a target time.
			if (Data.league.flush_time == 0) {
				Socket.Send(CMD.League_getinfo, null);
			}
		}
	}
	public void OnDisable() {
		if (Socket) {
            Socket.removeCallBack(CMD.League_getPosList, onPosInfo);
		}
		bg.SetActive(true);
        // Stops the once-a-second showCdText repeat that onPosInfo starts.
        CancelInvoke();
	}

	protected void onPosInfo(JsonData msg) {
		// Runs showCdText now and then every second until CancelInvoke in OnDisable.
		InvokeRepeating("showCdText", 0, 1);
		Data.league.initPosition(msg["data"]);
		int counter = Data.league.posList.Count;
		league_position rank2Info = (league_position)Cache.LeaguePositionList[2 + ""];
		league_position rank3Info = (league_position)Cache.LeaguePositionList[3 + ""];
		league_position rank4Info = (league_position)Cache.LeaguePositionList[4 + ""];
		league_position rank5Info = (league_position)Cache.LeaguePositionList[5 + ""];
		league_position rank6Info = (league_position)Cache.LeaguePositionList[6 + ""];
		league_position rank7Info = (league_position)Cache.LeaguePositionList[7 + ""];
        // Each list's Capacity is set to that position's max seats. showGrid draws Capacity
        // banners, so the seat count stays max while no more than max entries are added.
        List<LeagueData.Position> rank2List = new List<LeagueData.Position>(rank2Info.max);
        List<LeagueData.Position> rank3List = new List<LeagueData.Position>(rank3Info.max);
		List<LeagueData.Position> rank4List = new List<LeagueData.Position>(rank4Info.max);
		List<LeagueData.Position> rank5List = new List<LeagueData.Position>(rank5Info.max);
		List<LeagueData.Position> rank6List = new List<LeagueData.Position>(rank6Info.max);
		List<LeagueData.Position> rank7List = new List<LeagueData.Position>(rank7Info.max);

		avatar1.gameObject.SetActive(false);
		// Clearing both fields first keeps a rank-2 holder from an earlier reply from staying in
		// them.
		Data.league.fei1 = null;
		Data.league.fei2 = null;
		for (int i = 0; i < counter; i++) {
			LeagueData.Position info = (LeagueData.Position)Data.league.posList[i];
			
			if (info.pos == 1) {
				avatar1.show(info.mod);
				avatar1.changeState = BaseAvatar.Action.stand;
				nameTxt1.text = ItemConstants.getColorNameByQuality(info.role_name, info.quality);
				avatar1.gameObject.SetActive(true);
			}
			else if (info.pos == 2) {
				rank2List.Add(info);
                // A rank-2 holder with order 0 is stored as fei1 and any other order as fei2.
                if (info.order == 0)
                    Data.league.fei1 = info;
                else
                    Data.league.fei2 = info;
			}
			else if (info.pos == 3) {
				rank3List.Add(info);
			}
			else if (info.pos == 4) {
				rank4List.Add(info);
			}
			else if (info.pos == 5) {
				rank5List.Add(info);
			}
			else if (info.pos == 6) {
				rank6List.Add(info);
			}
			else if (info.pos == 7) {
				rank7List.Add(info);
			}
		}
        // When only one rank-2 seat is filled and its holder is fei2, that holder is drawn in
        // avatar3, leaving avatar2 empty. Otherwise the list order fills avatar2 and then avatar3.
        if (rank2List.Count == 1 && Data.league.fei2 != null)
        {
            showAvatar(avatar3, rank2List, 0, nameTxt3);
            showAvatar(avatar2, rank2List, 1, nameTxt2);
        }
        else
        {
            showAvatar(avatar2, rank2List, 0, nameTxt2);
            showAvatar(avatar3, rank2List, 1, nameTxt3);
        }
		showAvatar(avatar4, rank3List, 0, nameTxt4);
		showAvatar(avatar5, rank3List, 1, nameTxt5);
		showAvatar(avatar6, rank3List, 2, nameTxt6);
		showAvatar(avatar7, rank3List, 3, nameTxt7);
		// 添加职位标志

        addBtn1.SetActive(!avatar2.gameObject.activeSelf && Data.league.owner == Data.role.uid);
        addBtn2.SetActive(!avatar3.gameObject.activeSelf && Data.league.owner == Data.role.uid);

		showGrid(grid1, rank4List, "Honorbanner1" );
		showGrid(grid2, rank5List, "Honorbanner2" );
		showGrid(grid3, rank6List, "Honorbanner3" );
		showGrid(grid4, rank7List, "Honorbanner4" );

		table.Reposition();
        // Runs after table.Reposition so each small sign sits 12 units below its grid's new
        // position.
        signSmall1.transform.localPosition = new Vector2(signSmall1.transform.localPosition.x, grid1.transform.localPosition.y - 12);
        signSmall2.transform.localPosition = new Vector2(signSmall2.transform.localPosition.x, grid2.transform.localPosition.y - 12);
        signSmall3.transform.localPosition = new Vector2(signSmall3.transform.localPosition.x, grid3.transform.localPosition.y - 12);
        signSmall4.transform.localPosition = new Vector2(signSmall4.transform.localPosition.x, grid4.transform.localPosition.y - 12);
        scrollView.ResetPosition();

		// rank
		int rank = (int)msg["data"]["rank"];
		rankTxt.text = "(第" + rank + "名)";
    }
	private void showGrid(UIGrid grid, List<LeagueData.Position> list, string honorBG) {

		TransformUtils.removeAllChilds(grid.gameObject, false);
		// Loops to Capacity, not Count. For example, a max of 5 with 2 holders gives two named
		// banners and three "【虚位以待】" banners.
		for (int j = 0; j < list.Capacity; j++) {

			GameObject tempObj = NGUITools.AddChild(grid.gameObject, itemObj);
			tempObj.SetActive(true);
			
			UILabel nameTxt = (UILabel)tempObj.GetComponentInChildren(typeof(UILabel));
			
			UISprite banner = tempObj.GetComponent<UISprite>();
            banner.spriteName = honorBG;
			grid.AddChild(tempObj.transform);
			if (j < list.Count) {
				LeagueData.Position info = list[j];
                nameTxt.text = ItemConstants.getColorNameByQuality(info.role_name, info.quality);
			}
			else {
				nameTxt.text = "【虚位以待】";
			}
		}
        grid.Reposition();
    }
	/// <summary>
	/// count is the index into list. A missing index hides the avatar and labels the seat as empty.
	/// </summary>
	private void showAvatar(BaseAvatar avatar, List<LeagueData.Position> list, int count, UILabel label) {
		if (list.Count > count) {
			LeagueData.Position info = list[count];

			avatar.show(info.mod);
			avatar.changeState = BaseAvatar.Action.stand;
            label.text = ItemConstants.getColorNameByQuality(info.role_name, info.quality);
            avatar.gameObject.SetActive(true);
        }
		else {
            label.text = "【虚位以待】";
            avatar.gameObject.SetActive(false);
        }
	}

    private void showCdText() {

		// The remaining time is flush_time minus the role's local_time, formatted by
		// StringUtil.timeFormat.
		int cd = Data.league.flush_time - Data.role.local_time;
		cdTxt.text = StringUtil.timeFormat(cd, true, true);
    }
    
    public void show(int type = 0) {
		_type = type;
        gameObject.SetActive(true);
		Socket.Send(CMD.League_getPosList, null);
		// The glow shows while a league gift is pending (league_gift 1) and is turned off when the
		// award panel opens.
		roundLight.SetActive(Data.role.league_gift == 1);
    }

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (returnBtn == go) {
			gameObject.SetActive(false);
			if (_type != 0) {
                main.showLeagueWar();
			}
            
        }
		else if (boxBtn == go) {
            awardPanel.show();
			roundLight.SetActive(false);
        }
        else if (addBtn1 == go) {
            // Both add buttons open setPanel the same way, without passing which seat was clicked.
            setPanel.show();
        }
        else if (addBtn2 == go) {
            setPanel.show();
        }
    }
}
