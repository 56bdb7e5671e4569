/*
 * Drives a guild tournament screen that shows a bracket, a countdown, a status line and a roster
 * of up to 15 members. OnEnable registers socket reply handlers and requests the tournament info.
 * Each reply reloads Data.knightDuel through initData and initInfo, then redraws the roster, the
 * status and sometimes the whole bracket. Awake looks up the bracket widgets by child path and
 * stores them in lists indexed by match order, so it must run before any reply arrives. The
 * countdown repeats once a second until OnDisable or an expired next_time cancels it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class KnightDuelPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject changeBtn;
	public GameObject onceBtn;
	public GameObject boxBtn;
	public GameObject good1Btn;
	public GameObject good2Btn;
	public GameObject roundLight;
	public UILabel cdTxt;
	public UILabel timeTxt;
	public UILabel stateTxt;
	public UILabel rewardTxt;
	public GameObject memberObj;
	public UIGrid mGrid;
	/// <summary>
	/// Slot lists filled in Awake: upList and downList hold 8 name slots each, line1List holds 16
	/// winner lines, line2List 8, line3List 4, vsTxtList 6, bo1List 8, bo2List 4 and bo3List 2.
	/// </summary>
	private List<Transform> upList;
	private List<Transform> downList;
	private List<GameObject> line1List;
	private List<GameObject> line2List;
	private List<GameObject> line3List;
	private List<UILabel> vsTxtList;
	private List<UISprite> bo1List;
	private List<UISprite> bo2List;
	private List<UISprite> bo3List;
	/// <summary>
	/// Keyed 1 to 15, matching MemberInfo.pos values used by showMembers.
	/// </summary>
	private Dictionary<int, Transform> memberList;
	private Transform leftTeam;
	private Transform rightTeam;
	private UISprite redPlay;
	private KnightDuelMemberPanel changePanel;
	private KnightDuelAwardPanel awardPanel;
	private setting_info union_tournament_sign_time;
	
	public void Awake()
	{
		UIEventListener.Get(closeBtn).onClick=onClick;
		UIEventListener.Get(changeBtn).onClick=onClick;
		UIEventListener.Get(onceBtn).onClick=onClick;
		UIEventListener.Get(boxBtn).onClick=onClick;
		UIEventListener.Get(good1Btn).onClick=onClick;
		UIEventListener.Get(good2Btn).onClick=onClick;
		memberObj.SetActive(false);
		upList=new List<Transform>();
		downList=new List<Transform>();
		line1List=new List<GameObject>();
		line2List=new List<GameObject>();
		line3List=new List<GameObject>();
		vsTxtList=new List<UILabel>();
		bo1List=new List<UISprite>();
		bo2List=new List<UISprite>();
		bo3List=new List<UISprite>();
		memberList=new Dictionary<int, Transform>();
		// Builds the first-round widgets; line3 and bo2 exist only for i up to 4, with the first
		// two under upLine and the next two under downLine, e.g. i=3 gives bg/downLine/line31.
		for(int i=1;i<=8;i++)
		{
			if(i<=4)
			{
				line3List.Add(i<=2?transform.FindChild("bg/upLine/line3"+i).gameObject:transform.FindChild("bg/downLine/line3"+(i-2)).gameObject);
				bo2List.Add(i<=2?transform.FindChild("bg/upLine/bo2"+i).GetComponent<UISprite>():transform.FindChild("bg/downLine/bo2"+(i-2)).GetComponent<UISprite>());
			}
			upList.Add(transform.FindChild("bg/KnightBtn"+i));
			downList.Add(transform.FindChild("bg/KnightBtn2"+i));
			// The upper half holds matches 1 to 4 and the lower half renumbers from 1, e.g. i=6
			// gives bg/downLine/line22.
			line2List.Add(i<=4?transform.FindChild("bg/upLine/line2"+i).gameObject:transform.FindChild("bg/downLine/line2"+(i-4)).gameObject);
			bo1List.Add(i<=4?transform.FindChild("bg/upLine/bo"+i).GetComponent<UISprite>():transform.FindChild("bg/downLine/bo"+(i-4)).GetComponent<UISprite>());
		}
		// Two winner lines per first-round match, so 16 in all; i=9 maps to bg/downLine/line1.
		for(int i=1;i<=16;i++)
		{
			line1List.Add(i<=8?transform.FindChild("bg/upLine/line"+i).gameObject:transform.FindChild("bg/downLine/line"+(i-8)).gameObject);
		}
		for(int i=1;i<=6;i++)
		{
			vsTxtList.Add(transform.FindChild("bg/vs"+i+"Txt").GetComponent<UILabel>());
		}
		redPlay=transform.FindChild("bg/redPlay").GetComponent<UISprite>();
		leftTeam=transform.FindChild("bg/KnightBtn101");
		rightTeam=transform.FindChild("bg/KnightBtn102");
		bo3List.Add(transform.FindChild("bg/upLine/bo31").GetComponent<UISprite>());
		bo3List.Add(transform.FindChild("bg/downLine/bo31").GetComponent<UISprite>());
		// A member pos outside 1 to 15 would make memberList[info.pos] in showMembers throw
		// KeyNotFoundException.
		for(int i=1;i<=15;i++)
		{
			Transform t=transform.FindChild("bg/Sprite/Grid/MemberBtn"+i);
			memberList.Add(i,t);
			t.gameObject.SetActive(true);
		}
		// Reposition runs after every slot is activated, so the grid lays out all 15.
		mGrid.Reposition();
		union_tournament_sign_time=(setting_info)Cache.SettingInfo["union_tournament_sign_time"];
		timeTxt.text="每天"+union_tournament_sign_time.value+"都可以修改并提交参赛名单";
		setting_info union_tournament_multiinfo=(setting_info)Cache.SettingInfo["union_tournament_multi"];
		rewardTxt.text="入选阵容的成员可领"+union_tournament_multiinfo.value+"倍奖励";
		// Every bracket slot starts with a placeholder name until show fills it.
		for(int i=0;i<upList.Count;i++)
		{
			UILabel t=upList[i].FindChild("nameTxt").GetComponent<UILabel>();
			t.text="空";
			t.fontSize=22;
			t=downList[i].FindChild("nameTxt").GetComponent<UILabel>();
			t.text="空";
			t.fontSize=22;
		}
		leftTeam.FindChild("nameTxt").GetComponent<UILabel>().text="待定";
		rightTeam.FindChild("nameTxt").GetComponent<UILabel>().text="待定";
	}
	
	/// <summary>
	/// Shared handler for all six buttons; it compares the sender against each field.
	/// </summary>
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (changeBtn==go)
		{
			// Only union_pos 3 or lower may edit the roster; the edit panel prefab is loaded on
			// every click rather than cached.
			if(Data.role.union_pos<=3)
			{
				changePanel=ToolKit.loadPrefab<KnightDuelMemberPanel>("panles/KnightDuelMemberPanel",transform,"KnightDuelMemberPanel");
				changePanel.gameObject.SetActive(true);
			}
			else
			{
				Tip.show("您没有权限修改名单",20);
			}
		}
		else if (go==closeBtn)
		{
			BaseMonoBehaviour.main.hideKnightDuelPanel();
			BaseMonoBehaviour.main.showKnightPanel();
		}
		else if (go==onceBtn)
		{
			Socket.Send(CMD.UnionRace_auto,null,null);
		}
		else if (go==boxBtn)
		{
			// Clears the reward flag locally and hides the highlight before opening the award
			// panel, which is created once and reused.
			Data.knightDuel.reward=0;
			roundLight.SetActive(false);
			if(awardPanel==null)
			{
				awardPanel=ToolKit.loadPrefab<KnightDuelAwardPanel>("panles/KnightDuelAwardPanel",transform,"KnightDuelAwardPanel");
			}
			awardPanel.gameObject.SetActive(true);
		}
		else if(go==good1Btn)
		{
			// A gray sprite means agreeing is not allowed, either because agree is not 1 or
			// because onAgreeInfo already grayed it.
			if(!good1Btn.GetComponent<UISprite>().isGray)
			{
				Socket.Send(CMD.UnionRace_agree,null,null);
			}
		}
		else if(go==good2Btn)
		{
			if(!good2Btn.GetComponent<UISprite>().isGray)
			{
				Socket.Send(CMD.UnionRace_agree,null,null);
			}
		}
	}
	
	public void OnEnable()
	{
		// Handlers are added before the info request is sent, so onInfo is registered when the
		// reply comes back.
		if(Socket)
		{
			Socket.addCallBack(CMD.UnionRace_getinfo,onInfo);
			Socket.addCallBack(CMD.UnionRace_getlist,onListInfo);
			Socket.addCallBack(CMD.UnionRace_auto,onAutoInfo);
			Socket.addCallBack(CMD.UnionRace_save,onSaveInfo);
			Socket.addCallBack(CMD.UnionRace_agree,onAgreeInfo);
			Socket.addCallBack(CMD.UnionRace_getrewardlist,onRewardListInfo);
			Socket.addCallBack(CMD.UnionRace_reward,onRewardInfo);
			Socket.Send(CMD.UnionRace_getinfo,null,null);
			Data.role.union_race=0;
		}
	}
	
	/// <summary>
	/// Removes exactly the handlers OnEnable added; CancelInvoke stops the repeating showCdTime.
	/// </summary>
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.UnionRace_getinfo,onInfo);
			Socket.removeCallBack(CMD.UnionRace_getlist,onListInfo);
			Socket.removeCallBack(CMD.UnionRace_auto,onAutoInfo);
			Socket.removeCallBack(CMD.UnionRace_save,onSaveInfo);
			Socket.removeCallBack(CMD.UnionRace_agree,onAgreeInfo);
			Socket.removeCallBack(CMD.UnionRace_getrewardlist,onRewardListInfo);
			Socket.removeCallBack(CMD.UnionRace_reward,onRewardInfo);
		}
		CancelInvoke();
	}
	
	private void onRewardInfo(JsonData msg)
	{
		
	}
	
	private void onRewardListInfo(JsonData msg)
	{
		
	}
	
	/// <summary>
	/// Graying both buttons blocks further agree requests in onClick.
	/// </summary>
	private void onAgreeInfo(JsonData msg)
	{
		good1Btn.GetComponent<UISprite>().isGray=true;
		good2Btn.GetComponent<UISprite>().isGray=true;
	}
	
	/// <summary>
	/// Refreshes roster and status only; the bracket is redrawn only by onInfo.
	/// </summary>
	private void onSaveInfo(JsonData msg)
	{
		Data.knightDuel.initData(msg["data"]);
		Data.knightDuel.initInfo();
		checkSelectState();
		showMembers();
	}
	
	private void onAutoInfo(JsonData msg)
	{
		Tip.show("[00ff00]一键成功！[-]",20);
		Data.knightDuel.initData(msg["data"]);
		Data.knightDuel.initInfo();
		checkSelectState();
		showMembers();
	}
	
	private void onListInfo(JsonData msg)
	{
	}
	
	/// <summary>
	/// Full refresh: roster first, then bracket, status and countdown through show.
	/// </summary>
	private void onInfo(JsonData msg)
	{
		Data.knightDuel.initData(msg["data"]);
		Data.knightDuel.initInfo();
		showMembers();
		show();
	}
	
	/// <summary>
	/// Rebuilds the bracket from Data.knightDuel; every line, vs label and replay icon is reset
	/// first so nothing from a previous refresh stays visible.
	/// </summary>
	private void show()
	{
		for(int i=0;i<vsTxtList.Count;i++)
		{
			vsTxtList[i].gameObject.SetActive(false);
		}
		for(int i=0;i<line1List.Count;i++)
		{
			line1List[i].gameObject.SetActive(false);
		}
		for(int i=0;i<line2List.Count;i++)
		{
			line2List[i].gameObject.SetActive(false);
		}
		for(int i=0;i<line3List.Count;i++)
		{
			line3List[i].gameObject.SetActive(false);
		}
		for(int i=0;i<bo1List.Count;i++)
		{
			bo1List[i].isGray=true;
		}
		for(int i=0;i<bo2List.Count;i++)
		{
			bo2List[i].isGray=true;
		}
		for(int i=0;i<bo3List.Count;i++)
		{
			bo3List[i].isGray=true;
		}
		redPlay.gameObject.SetActive(false);
		// First round: matches 0 to 3 use upList and 4 to 7 use downList, two slots per match,
		// e.g. i=5 uses downList[2] and downList[3].
		if(Data.knightDuel.race1List.Count!=0)
		{
			for(int i=0;i<Data.knightDuel.race1List.Count;i++)
			{
				if(i<=3)
				{
					showTeamUnit(Data.knightDuel.race1List[i],upList[i*2],upList[i*2+1]);
				}
				else
				{
					showTeamUnit(Data.knightDuel.race1List[i],downList[(i-4)*2],downList[(i-4)*2+1]);
				}
				KnightDuelData.RaceInfo info=Data.knightDuel.race1List[i];
				// The replay icon is gray while a match has no combatid.
				bo1List[i].isGray=String.IsNullOrEmpty(info.combatid);
				// For a finished match, win 0 lights the line at 2i and any other value lights
				// 2i+1.
				if(info.done==1)
				{
					if(info.win==0)
					{
						line1List[i*2].SetActive(true);
					}
					else
					{
						line1List[i*2+1].SetActive(true);
					}
					// The combat id is kept in the object's name so the shared callback can read
					// it back from go.name when clicked.
					bo1List[i].name=info.combatid;
					IndexPanel.RegistUIButton(bo1List[i].gameObject,go=>{
						UISprite sp=go.GetComponent<UISprite>();
						if(!sp.isGray)
						{
							JsonData data=new JsonData();
							data["id"]=go.name;
							Socket.Send(CMD.Arena_combatlog,data,null);
						}
					});
				}
			}
		}
		// Second-round results fill vs labels 0 to 3.
		if(Data.knightDuel.race2List.Count!=0)
		{
			for(int i=0;i<Data.knightDuel.race2List.Count;i++)
			{
				KnightDuelData.RaceInfo info=Data.knightDuel.race2List[i];
				bo2List[i].isGray=String.IsNullOrEmpty(info.combatid);
				if(info.done==1)
				{
					if(info.win==0)
					{
						line2List[i*2].SetActive(true);
					}
					else
					{
						line2List[i*2+1].SetActive(true);
					}
					bo2List[i].name=info.combatid;
					IndexPanel.RegistUIButton(bo2List[i].gameObject,go=>{
						UISprite sp=go.GetComponent<UISprite>();
						if(!sp.isGray)
						{
							JsonData data=new JsonData();
							data["id"]=go.name;
							Socket.Send(CMD.Arena_combatlog,data,null);
						}
					});
				}
				vsTxtList[i].gameObject.SetActive(true);
				vsTxtList[i].text=checkKong(info.left)+"[ffff00] vs [-]"+checkKong(info.right);
			}
		}
		// Third-round results fill vs labels 4 and 5 and use the two bo3 icons.
		if(Data.knightDuel.race3List.Count!=0)
		{
			for(int i=0;i<Data.knightDuel.race3List.Count;i++)
			{
				KnightDuelData.RaceInfo info=Data.knightDuel.race3List[i];
				bo3List[i].isGray=String.IsNullOrEmpty(info.combatid);
				if(info.done==1)
				{
					if(info.win==0)
					{
						line3List[i*2].SetActive(true);
					}
					else
					{
						line3List[i*2+1].SetActive(true);
					}
					bo3List[i].name=info.combatid;
					IndexPanel.RegistUIButton(bo3List[i].gameObject,go=>{
						UISprite sp=go.GetComponent<UISprite>();
						if(!sp.isGray)
						{
							JsonData data=new JsonData();
							data["id"]=go.name;
							Socket.Send(CMD.Arena_combatlog,data,null);
						}
					});
				}
				vsTxtList[4+i].gameObject.SetActive(true);
				vsTxtList[4+i].text=checkKong(info.left)+"[ffff00] vs [-]"+checkKong(info.right);
			}
		}
		// Final: the replay button appears only when done, and its callback has no gray check;
		// info.left is drawn on rightTeam and info.right on leftTeam, with win markers only once
		// done.
		if(Data.knightDuel.race4List.Count!=0)
		{
			for(int i=0;i<Data.knightDuel.race4List.Count;i++)
			{
				KnightDuelData.RaceInfo info=Data.knightDuel.race4List[i];
				redPlay.gameObject.SetActive(info.done==1);
				redPlay.name=info.combatid;
				IndexPanel.RegistUIButton(redPlay.gameObject,go=>{
						JsonData data=new JsonData();
						data["id"]=go.name;
						Socket.Send(CMD.Arena_combatlog,data,null);
				});
				showTeamUnit(info,rightTeam,leftTeam,info.done==1);
			}
		}
		checkSelectState();
		// The box highlight shows only while reward is 1.
		roundLight.SetActive(Data.knightDuel.reward==1);
		// Called once right away so the label is filled before the first repeat one second later.
		showCdTime();
		if(Data.knightDuel.state==0)
		{
			InvokeRepeating("showCdTime",1f,1f);
		}
		// A non-empty race5 shows one agree button chosen by the final's win value, both grayed
		// unless agree is 1; this reads race4List[0], so it needs the final present.
		if(Data.knightDuel.race5.Length!=0)
		{
			good1Btn.SetActive(Data.knightDuel.race4List[0].win==1);
			good2Btn.SetActive(Data.knightDuel.race4List[0].win==0);
			good1Btn.GetComponent<UISprite>().isGray=!(Data.knightDuel.agree==1);
			good2Btn.GetComponent<UISprite>().isGray=!(Data.knightDuel.agree==1);
		}
		else
		{
			good1Btn.SetActive(false);
			good2Btn.SetActive(false);
		}
	}
	
	/// <summary>
	/// Replaces a null or empty name with the empty-slot placeholder.
	/// </summary>
	private string checkKong(string value)
	{
		if(String.IsNullOrEmpty(value))
		{
			value="空";
		}
		return value;
	}
	
	/// <summary>
	/// State 0 shows green text with the last value when it is set, yellow otherwise; states 1 and
	/// 2 show red text, and any other state leaves the label unchanged.
	/// </summary>
	private void checkSelectState()
	{
		if(Data.knightDuel.state==0)
		{
			if(!String.IsNullOrEmpty(Data.knightDuel.last))
			{
				stateTxt.text="[00ff00]"+Data.knightDuel.last+"已提交[-]";
			}
			else
			{
				stateTxt.text="[ffff00]未提交[-]";
			}
		}
		else if(Data.knightDuel.state==1)
		{
			stateTxt.text="[ff0000]比赛已就绪[-]";
		}
		else if(Data.knightDuel.state==2)
		{
			stateTxt.text="[ff0000]比赛进行中[-]";
		}
	}
	
	private void showCdTime()
	{
		if(Data.knightDuel.state==0)
		{
			// A next_time of 0 or less stops the repeat and shows the ended text.
			if(Data.knightDuel.next_time<=0)
			{
				CancelInvoke();
				cdTxt.text="比武已结束";
				return;
			}
			// Seconds left, clamped at 0; e.g. next_time 3600 and local_time 3590 give 10.
			int ct=Data.knightDuel.next_time-Data.role.local_time;
			ct=ct<0?0:ct;
			cdTxt.text=StringUtil.timeFormat(ct,true,false)+"后比武开始";
		}
		else if(Data.knightDuel.state==1)
		{
			cdTxt.text="比武已就绪";
		}
		else if(Data.knightDuel.state==2)
		{
			cdTxt.text="比武正在进行";
		}
	}
	
	/// <summary>
	/// Clears all 15 slots first, then fills those named by a member's pos, so slots without a
	/// member stay unset.
	/// </summary>
	public void showMembers()
	{
		Dictionary<int,Transform>.Enumerator enumerator=memberList.GetEnumerator();
		while(enumerator.MoveNext())
		{
			showMember(null,enumerator.Current.Value);
		}
		enumerator.Dispose();
		for(int i=0;i<Data.knightDuel.memberList.Count;i++)
		{
			KnightDuelData.MemberInfo info=Data.knightDuel.memberList[i];
			showMember(info,memberList[info.pos]);
		}
	}
		
	/// <summary>
	/// self 1 colors the left name green and self 2 the right; an empty name shows the pending text
	/// with no color. With showWin, unit1's win sprite shows when win is 0 and unit2's otherwise.
	/// </summary>
	private void showTeamUnit(KnightDuelData.RaceInfo info,Transform unit1,Transform unit2,bool showWin=false)
	{
		UILabel label1=unit1.FindChild("nameTxt").GetComponent<UILabel>();
		UILabel label2=unit2.FindChild("nameTxt").GetComponent<UILabel>();
		string color1=info.self==1?"[00ff00]":"[ffffff]";
		string color2=info.self==2?"[00ff00]":"[ffffff]";
		label1.text=String.IsNullOrEmpty(info.left)?"待定":color1+info.left;
		label2.text=String.IsNullOrEmpty(info.right)?"待定":color2+info.right;
		if(showWin)
		{
			UISprite boSp1=unit1.FindChild("winSp").GetComponent<UISprite>();
			UISprite boSp2=unit2.FindChild("winSp").GetComponent<UISprite>();
			boSp1.gameObject.SetActive(info.win==0);
			boSp2.gameObject.SetActive(info.win!=0);
		}
	}

	/// <summary>
	/// A null info hides the weapon icon and shows the unset text; otherwise the name is built from
	/// name and quality and the icon from weapon_type.
	/// </summary>
	private void showMember(KnightDuelData.MemberInfo info,Transform unit)
	{
		UILabel label1=unit.FindChild("nameTxt").GetComponent<UILabel>();
		UISprite sp=unit.FindChild("majorSp").GetComponent<UISprite>();
		if(info==null)
		{
			sp.gameObject.SetActive(false);
			label1.text="未设置";
		}
		else
		{
			sp.gameObject.SetActive(true);
			label1.text=HeroConstants.getHeroName(info.name,info.quality);
			sp.spriteName=HeroConstants.getMajor(info.weapon_type);
		}
	}
}
