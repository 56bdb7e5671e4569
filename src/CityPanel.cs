/*
 * Fills a city scene with idle avatars. On enable it asks the server for online friends and loads
 * the name pools once. The reply creates one avatar per friend, pads the crowd to 40 with
 * random-named avatars and starts showRun every second to animate one at random. Disabling
 * destroys them all.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class CityPanel : BaseMonoBehaviour {

	public GameObject heroPrefab;
	
	public UIButton btn3;

	private const float topY = 65;
	
	private const float downY = -170;

	private ArrayList heroList;

	/// <summary>
	/// Name halves split by commas from the language strings; they are loaded on the first enable
	/// and reused after that.
	/// </summary>
	private ArrayList nameFirst;

	private ArrayList nameSecond;
	
	// Use this for initialization
	public void Awake () {
		UIEventListener.Get(btn3.gameObject).onClick = onClick;
		heroList = new ArrayList();
	}

	
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.Send(CMD.Friend_online);
			Socket.addCallBack(CMD.Friend_online , onOnlineBack);

			if(nameFirst == null)
			{
				nameFirst = new ArrayList();
				nameSecond = new ArrayList();

				string[] rowArray = StringUtil.Split(Manager.Language.GetString("CreateRole.nameFirst" , string.Empty) , ",");
				int rowLength = rowArray.Length;
				for (int j = 0; j < rowLength; j++ )
				{
					nameFirst.Add(rowArray[j]);
				}

				rowArray = StringUtil.Split(Manager.Language.GetString("CreateRole.nameSecond" , string.Empty) , ",");
				rowLength = rowArray.Length;
				for (int j = 0; j < rowLength; j++ )
				{
					nameSecond.Add(rowArray[j]);
				}
			}
		}
	}

	
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.Friend_online , onOnlineBack);
			
			if(heroList == null)
			{
				return;
			}
			for(int i=0;i<heroList.Count ;i++)
			{
				CityAvatar avatar = (CityAvatar)heroList[i];
				Destroy(avatar.gameObject);
			}
			heroList.Clear();
			// Stops the showRun loop; this and the cleanup above run only while Socket is set.
			CancelInvoke();
		}
	}

	private string getRandomName()
	{
		// Joins one random first part and one random second part. Range with ints excludes its
		// upper bound, so the index stays within each list.
		return (string)nameFirst[UnityEngine.Random.Range(0,nameFirst.Count)]+(string)nameSecond[UnityEngine.Random.Range(0,nameSecond.Count)];
	}

	private void onOnlineBack(JsonData msg)
	{
		Data.firend.initOnline(msg["data"]["online"]);

		int onLen = Data.firend.onlineList.Count;

		for(int i=0;i<onLen;i++)
		{
			FirendData.Online tempInfo = (FirendData.Online)Data.firend.onlineList[i];
			creatHeros(tempInfo);
		}

		// Pads the crowd to 40, e.g. 12 online friends add 28 avatars with random names and a
		// head1 to head4 model.
		if(heroList.Count < 40)
		{
			onLen = 40-heroList.Count;
			for(int i=0;i<onLen;i++)
			{
				FirendData.Online cInfo = new FirendData.Online();
				cInfo.role_name = getRandomName();
				cInfo.mod = "head"+(UnityEngine.Random.Range(1,5));
				creatHeros(cInfo);
			}
		}

		// Cancels any running showRun first so that repeated replies do not stack loops.
		CancelInvoke();
		InvokeRepeating("showRun" , 1,1);
	}

	private void showRun()
	{
		int runIndex = UnityEngine.Random.Range(0 , heroList.Count);
		CityAvatar avatar = (CityAvatar)heroList[runIndex];
		// An avatar showing a talk bubble is left alone this tick.
		if( avatar.talkBg.gameObject.activeSelf)
		{
			return;
		}
		
		// run is 0 to 99: 81 to 99 emotes, 61 to 80 walks up to 150 units and back, 41 to 60
		// jumps, 11 to 40 spins, 1 to 10 looks around, and 0 does nothing.
		int run = UnityEngine.Random.Range(0 , 100);
		if(run > 80)
		{
			avatar.showRandomEmotion();
		}else if(run > 60)
		{
			float moveLen = UnityEngine.Random.Range(-150 , 150);
			avatar.lookLeftAndRight(null,2,0.7f);
			avatar.showMoveTo(new Vector2(avatar.transform.localPosition.x+moveLen , avatar.transform.localPosition.y),delegate() {
				avatar.showMoveTo(new Vector2(avatar.transform.localPosition.x-moveLen , avatar.transform.localPosition.y),null,0.5f);
			},0.5f);
			
		}else if(run > 40)
		{
			avatar.showJump();
		}else if(run > 10)
		{
			avatar.showRound(360);
		}else if(run > 0)
		{
			avatar.lookLeftAndRight(null,2,0.7f);
		}
	}

	private void creatHeros(FirendData.Online oInfo)
	{
		GameObject obj = NGUITools.AddChild(gameObject,heroPrefab);
		
		int index = heroList.Count;
		
		// Columns come from index%6 and rows from index/5-1, each row 23.5 units lower (a tenth of
		// the 235 span from topY to downY). For example, index 7 lands near x -130, y 0 before the
		// random offset.
		int xIndex = index%6;
		int yIndex = index/5-1;
		
		float iW = 90;
		float iH = topY-downY;
		float f_iH = iH/10;
		if(obj != null)
		{
			obj.SetActive(true);

			float ranX = UnityEngine.Random.Range(-50,50);
			float ranY = UnityEngine.Random.Range(-10,10);

			obj.transform.localPosition = new Vector3(xIndex*iW+ranX-220,yIndex*-f_iH+ranY);
			CityAvatar avatar = obj.GetComponent<CityAvatar>();
			if(avatar)
			{
				// Raising depths by index draws later avatars above earlier ones and keeps each
				// talk bubble and its text above their own avatar.
				avatar.model.depth += index;
				avatar.shadow.depth += index;
				
				avatar.talkBg.depth += index+5;
				avatar.talkTxt.depth = avatar.talkBg.depth + index+5;
				
				avatar.nameTxt.depth += index;
				
				avatar.show(oInfo.mod);
				
				avatar.changeState = BaseAvatar.Action.stand;
				avatar.changeDirect = (BaseAvatar.Direct)(UnityEngine.Random.Range(100,0)>=50 ? 1: 0);
				
				if(!string.IsNullOrEmpty(oInfo.short_name))
				{
					avatar.nameTxt.text = "["+oInfo.short_name+"]"+oInfo.role_name;
				}else
				{
					avatar.nameTxt.text = oInfo.role_name;
				}
					
				heroList.Add(avatar);

				if(!string.IsNullOrEmpty(oInfo.main))
				{
					// A friend with a non-empty main may get a talk bubble naming it.
					if(UnityEngine.Random.Range(100,0)>=80)
					{
						avatar.showTalkMsg("与"+oInfo.main+"战斗中");
					}
				}
				
			}
		}
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == btn3.gameObject )
		{
			main.showActivityPanel(true);
		}
	}
}
