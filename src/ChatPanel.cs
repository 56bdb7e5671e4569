/*
 * Chat window with four channels chosen by toggles: 1 worldBtn, 2 familyBtn, 3 priBtn, 4
 * knightBtn. getType reads the toggles, and getList and getShowList map that type to a scroll view
 * and to the cached list in Data.chat. show rebuilds the view from the cache, or, when the cache
 * is null, asks the server for logs, and the reply (onLogs) fills the cache and redraws. Socket
 * callbacks are added in OnEnable and removed in OnDisable. OnEnable also requests red packet
 * state, and that reply may switch to the channel the packet was shared in.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class ChatPanel : BaseMonoBehaviour {
	
	public GameObject closeBtn;
	public GameObject worldBtn;
	public GameObject familyBtn;
	public GameObject priBtn;
    public GameObject knightBtn;//骑士团聊天按钮
	public GameObject sendBtn;
	public GameObject chatEditBtn;
	public GameObject chatBg;
	public UILabel priTxtName;
	public UIInput inputTxt;
	public UIScrollBar scrollBar;
	public ChatScrollView list1;
	public ChatScrollView list2;
	public ChatScrollView list3;
	public ChatScrollView list4;//骑士团聊天界面
	public ChatMenu menu;
	public UIToggle tipControlBtn;
	/// <summary>
	/// Target of private messages; showPri sets it, and OnSubmit needs it when the channel is 3.
	/// </summary>
	private ChatData.Msg priInfo;
	/// <summary>
	/// When true, the next red packet reply keeps the current channel instead of switching to the
	/// packet's channel; onGetRed then resets it to false.
	/// </summary>
	public  bool isMsg = false;
	public ChatEditPanel editPanel;
    private const string defaultStr = "要来一发么？";
    /// <summary>
    /// When set, onGetRed invokes showPricallBack once after the next red packet reply and then
    /// clears the flag.
    /// </summary>
    public bool needShowPri = false;
    public System.Action showPricallBack;
    public UnityEngine.GameObject redPacket;//红包图标
    public UILabel redDescTxt;
    public UnityEngine.GameObject sendRedBtn;
    public UILabel redNumTxt;
    private bool initFirst = false;
	/// <summary>
	/// Tracks whether redPacketInfo.my is nonzero; initRed reads it to decide on the share button.
	/// </summary>
	private bool haveRedPacket = false;
	private int chatPanelType=0;//1世界 2联盟 3私聊 4骑士团
	/// <summary>
	/// Red packet state from the previous reply; onRecRed copies my and mycount back from it.
	/// </summary>
	private ChatData.RedPacketInfo lastRedInfo;

	void Awake () {
		UIEventListener.Get (closeBtn).onClick = onClick;
		UIEventListener.Get (worldBtn).onClick = onClick;
		UIEventListener.Get (familyBtn).onClick = onClick;
		UIEventListener.Get (priBtn).onClick = onClick;
        UIEventListener.Get(knightBtn).onClick = onClick;
		UIEventListener.Get (sendBtn).onClick = onClick;
        UIEventListener.Get(redPacket).onClick = onClick;
		UIEventListener.Get (sendRedBtn).onClick = onClick;
		UIEventListener.Get (tipControlBtn.gameObject).onClick = onClick;
        UIEventListener.Get(chatEditBtn).onClick = this.onClick;
		// The menu calls back into this panel for private chat, so the link is set before any
		// entry can be clicked.
		menu.chat = this;
		list1.removeItems();
        
		// Pressing submit in the input field takes the same path as sendBtn.
		EventDelegate.Add (inputTxt.onSubmit, OnSubmit);
        
    }

    public void OnEnable()
    {
		// A missing key defaults to 1, so the tip toggle starts on; onChatChange writes this key.
		int flag = ES2.Exists("UserInfo.txt?tag=chatmsg") ? ES2.Load<int>("UserInfo.txt?tag=chatmsg"):1;
		tipControlBtn.value = flag == 1;
        if (Socket)
        {
            Socket.addCallBack(CMD.Chat_send, onSend);
            Socket.addCallBack(CMD.Chat_logs, onLogs);
            if(!initFirst)
            {
                initFirst = true;
            }
            Socket.addCallBack(CMD.Chat_getredpacket, onGetRed);
            Socket.addCallBack(CMD.Chat_sendredpacket, onSendRed);
            Socket.addCallBack(CMD.Chat_recvredpacket, onRecRed);
            Socket.addCallBack(CMD.Friend_addFriend, onAdd);

            Socket.addCallBack(CMD.Friend_addBlack, onBlack);
			// The reply lands in onGetRed, which calls show in every branch, so opening the panel
			// loads messages through that path.
			Socket.Send(CMD.Chat_getredpacket, null);
            inputTxt.isSelected = true;
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Chat_send, onSend);
            Socket.removeCallBack(CMD.Chat_logs, onLogs);
            Socket.removeCallBack(CMD.Chat_getredpacket, onGetRed);
            Socket.removeCallBack(CMD.Chat_sendredpacket, onSendRed);
            Socket.removeCallBack(CMD.Chat_recvredpacket, onRecRed);
            Socket.removeCallBack(CMD.Friend_addFriend, onAdd);
            Socket.removeCallBack(CMD.Friend_addBlack, onBlack);
        }
    }

    void onBlack(JsonData msg)
    {
        Tip.show("[00ff00]他已经在你的黑名单里了！[-]", 20);
    }
    void onAdd(JsonData msg)
    {
        Tip.show("[00ff00]添加成功！[-]", 20);
    }

	/// <summary>
	/// Handles a pushed message: it is always added to the Data.chat cache, but only drawn when its
	/// type equals the selected channel.
	/// </summary>
	public void onMsg(JsonData msg){
		ChatData.Msg msgInfo = Data.chat.json2info<ChatData.Msg>(msg ["data"]);
		Data.chat.addMsg(msgInfo);
		// 不是当前频道的信息不显示
		int type = getType ();
		if(msgInfo.type!=type){
           return;
		}

		ChatScrollView list = getList();
		// Only one item is removed per message, so a list of 21 drops to 20 before the add brings
		// it back to 21.
		if (list.Length () > 20) {
			list.removeItemAtFirst();
		}
		list.addItem (msgInfo, msgInfo.uid == Data.role.uid, menu);
		list.Reposition ();
		// Setting the scroll bar to 1 keeps the view on the newest line.
		scrollBar.value = 1;
    }
    #region 红包

    void onGetRed(JsonData msg)
    {
        Data.chat.initRedPacketInfo(msg["data"]);
        lastRedInfo = Data.chat.redPacketInfo;
        // An empty id means no packet is on offer, so the icon and the index panel tip are hidden
        // and the current channel is refreshed.
        if (string.IsNullOrEmpty(Data.chat.redPacketInfo.id))
        {
            redPacket.SetActive(false);
            main.indexPanel.redPacketTipSign.hide();
            show(string.Empty);
        }
        else
        {
            if (!isMsg)
            {

                var chat1 = worldBtn.GetComponent<UIToggle>();
                var chat2 = familyBtn.GetComponent<UIToggle>();
				var chat4 = knightBtn.GetComponent<UIToggle>();
                chat1.value = false;
                chat2.value = false;
				chat4.value = false;
                // Types 2 and 4 select their own channel, and any other type falls back to world.
                if (Data.chat.redPacketInfo.type == 2)
                {
                    chat2.value = true;
                    show("2");
                }
                else if(Data.chat.redPacketInfo.type == 4)
                {
					chat4.value = true;
					show("4");
                }
                else
                {
                    chat1.value = true;
                    show("1");
                }

            }
			else
			{
				show(string.Empty);
			}
            redPacket.SetActive(true);
            // The config is looked up by cfgid, and its name is appended to the sharer's coloured
            // hero name.
            var conf = (red_packet)Cache.RedPacketList[Data.chat.redPacketInfo.cfgid];
            redDescTxt.text = HeroConstants.getHeroName(Data.chat.redPacketInfo.name, Data.chat.redPacketInfo.quality) + "[FFFFFF]\n分享的" + conf.name;

            isMsg = false;
        }

        if(needShowPri)
        {
            showPricallBack.Invoke();
            needShowPri = false;
        }

		// The share button appears only on channels 2 and 4 and only when my is nonzero, with
		// mycount in its label.
		if(chatPanelType==2 || chatPanelType==4)
		{
			if(Data.chat.redPacketInfo.my==0)
			{
				sendRedBtn.SetActive(false);
				haveRedPacket = false;
			}
			else
			{
				sendRedBtn.SetActive(true);
				redNumTxt.text = "红包分享(" + Data.chat.redPacketInfo.mycount + ")";
				haveRedPacket = true;
			}
		}
		else
		{
			sendRedBtn.SetActive(false);
		}
		//兼容vip红包配置  有vip红包分享就显示红包
		if(Data.chat.redPacketInfo.my==0)
		{
			haveRedPacket = false;
		}
		else
		{
			haveRedPacket = true;
		}
    }
    /// <summary>
    /// 发送红包
    /// </summary>
	/// <param name="msg">Message.</param>
    void onSendRed(JsonData msg)
    {
        // Stores the server's next value in my, then re-requests packet state so onGetRed redraws
        // the icon and share button.
        Data.chat.redPacketInfo.my = (int)msg["data"]["next"];
        Socket.Send(CMD.Chat_getredpacket, null);
    }
    /// <summary>
    /// 抢到红包
    /// </summary>
	/// <param name="msg">Message.</param>
    void onRecRed(JsonData msg)
    {
        int done = (int)msg["data"]["done"];
        int num = (int)msg["data"]["num"];
        // The reply replaces redPacketInfo, so my and mycount are restored from lastRedInfo to
        // keep the share count.
        Data.chat.initRedPacketInfo(msg["data"]);
		Data.chat.redPacketInfo.my = lastRedInfo.my;
		Data.chat.redPacketInfo.mycount = lastRedInfo.mycount;

        // Any done value other than 1 shows a tip, and the packet state is still redrawn below.
        if(done == 1)
        {
        }
        else
        {
            //已抢完提示
            Tip.show("该红包已经被抢完啦!", 20);
        }
        redPacket.SetActive(true);
        if (string.IsNullOrEmpty(Data.chat.redPacketInfo.id))
        {
            redPacket.SetActive(false);
            main.indexPanel.redPacketTipSign.hide();
        }
        else
        {
            var chat1 = worldBtn.GetComponent<UIToggle>();
            var chat2 = familyBtn.GetComponent<UIToggle>();
			var chat4 = knightBtn.GetComponent<UIToggle>();
            chat1.value = false;
            chat2.value = false;
			chat4.value = false;
            if (Data.chat.redPacketInfo.type == 2)
            {
                chat2.value = true;
                show("2");
            }
			else if (Data.chat.redPacketInfo.type == 4)
			{
				chat4.value = true;
				show("4");
			}
            else
            {
                chat1.value = true;
                show("1");
            }
            var conf = (red_packet)Cache.RedPacketList[Data.chat.redPacketInfo.cfgid];
            redDescTxt.text = HeroConstants.getHeroName(Data.chat.redPacketInfo.name, Data.chat.redPacketInfo.quality) + "[FFFFFF]\n分享的" + conf.name;

        }
		// Kept so the next onRecRed can restore my and mycount.
		lastRedInfo = Data.chat.redPacketInfo;
    }
    #endregion

    /// <summary>
    /// Each initialised item gets OnItemClick as its click handler and has its BagItem selection
    /// mark hidden; it is filled only when data is a BagItemData.
    /// </summary>
    void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        UIEventListener.Get(item.widget.gameObject).onClick = OnItemClick;
        var d = data as BagItemData;
        var bi = item.widget.GetComponent<BagItem>();
        bi.select.SetActive(false);
        if (d != null)
        {
            bi.show(d.info);
        }
    }
    /// <summary>
    /// Opens the action menu for the clicked entry, which must carry a ChatScrollItem.
    /// </summary>
    void OnItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        ChatScrollItem chatItem = go.GetComponent<ChatScrollItem>();
        menu.show(chatItem);
    }

	/// <summary>
	/// A log reply replaces the cache through initData and init, then the current channel is
	/// redrawn.
	/// </summary>
	void onLogs(JsonData msg){
		Data.chat.initData(msg ["data"]);
		Data.chat.init();
		showLogs();
	}

	/// <summary>
	/// Clears the view and re-adds every cached message for the current channel, marking own
	/// messages by comparing uid with Data.role.uid. A null cache leaves the view empty and the
	/// scroll bar untouched.
	/// </summary>
	void showLogs(){
		ChatScrollView list = getList();
		list.removeItems ();
		ArrayList msgList = getShowList ();
		
		if (msgList != null) {
			int len = msgList.Count;
			for (int i = 0; i < len; i++) {
				ChatData.Msg msgInfo = (ChatData.Msg)msgList[i];
				list.addItem(msgInfo, msgInfo.uid == Data.role.uid, menu);
			}
			list.Reposition();
			scrollBar.value = 1;
		}
	}

    public void showAddLogs(ChatData.Msg msgInfo)
    {
		int type = getType();
		if(msgInfo.type!=type){
            return;
		}

		ChatScrollView list = getList();
        // Unlike onMsg this trims in a loop, so any length over 20 is cut to 20 before the add: 25
        // items become 20, then 21.
        while(list.Length() > 20)
        {
            list.removeItemAtFirst();
        }
        list.addItem(msgInfo, msgInfo.uid == Data.role.uid, menu);
        list.Reposition();
        scrollBar.value = 1;
    }



	public void showPri(ChatData.Msg info) {
		if (info == null) {
			return;
		}

		var chat3 = priBtn.GetComponent<UIToggle> ();
		// Turns the private toggle on and shows the target's name coloured by quality.
		chat3.value = true;
		priTxtName.text = ItemConstants.getColorNameByQuality (info.name, info.quality);

		// Called only for its side effect of showing priTxtName when the private channel is
		// active.
		getShowList ();

		priInfo = info;
		show ("3");
	}

    /// <summary>
    /// type only decides which channel's logs are requested and which channel initRed uses; the
    /// list shown is still chosen by the current toggles. With an empty type the toggles decide
    /// both.
    /// </summary>
    public void show(string type="")
    {
        ChatScrollView list = getList();
        ArrayList msgList = getShowList();
        // A null cache means this channel was never loaded, so logs are requested and the view
        // stays cleared until onLogs fills it.
        if (msgList == null)
        {
            JsonData o = new JsonData();
            if (string.IsNullOrEmpty(type))
            {
                o["type"] = getType();
            }
            else
            {
                o["type"] = type;
            }            
            Socket.Send(CMD.Chat_logs, o);
			list.removeItems();
        }
        else
        {
            showLogs();
        }

		list.Reposition ();
		scrollBar.value = 1;
		inputTxt.defaultText = defaultStr;
		initRed (type);

    }

    void initRed(string type="")
	{
		if (string.IsNullOrEmpty (type)) {
			chatPanelType = getType();
		}
		else
		{
			// type is parsed as an integer, so "2" becomes 2; a non-numeric string makes
			// Convert.ToInt32 throw.
			chatPanelType = System.Convert.ToInt32(type);
		}
		if(chatPanelType==2 || chatPanelType==4)
		{
			if(haveRedPacket)
			{
				sendRedBtn.SetActive(true);
				redNumTxt.text = "红包分享(" + Data.chat.redPacketInfo.mycount + ")";
			}
			else
			{
				sendRedBtn.SetActive(false);
			}
		}
		else
		{
			sendRedBtn.SetActive(false);
		}
	}

	protected void OnSubmit() {
        if (string.IsNullOrEmpty(inputTxt.value))
        {
            return;
        }

        // Two fixed inputs save a flag under an ES2 key, set role flags and clear the input
        // instead of sending a message.
        if (inputTxt.value == "GM_CODE_PLACEHOLDER")
        {
            ES2.Save("1", "UserInfo.txt?tag=IsGM");
            Data.role.isGm = true;
            inputTxt.value = string.Empty;
            Tip.show("嘿嘿嘿~", 20);
            return;
        }
        if(inputTxt.value== "showmethemoney!")
        {
            ES2.Save("1", "UserInfo.txt?tag=IsSuper");
            Data.role.isGm = true;
            Data.role.isSuper = true;
            inputTxt.value = string.Empty;
            Tip.show("你的哪个单位的？！", 20);
            return;
        }
        // Input of the form r|id sends the part after the bar as a combat log request; the input
        // is not cleared on this path.
        if (inputTxt.value.StartsWith("r|", System.StringComparison.Ordinal))
        {
            var cAction = StringUtil.Split(inputTxt.value, "|");
            var o = new JsonData();
            o["id"] = cAction[1];
            Socket.Send(CMD.Arena_combatlog, o);
            return;
        }
        // Input of the form g|n parses n as an integer guide id; when that guide exists it starts
        // and the panel closes, and the tip is shown either way.
        if (inputTxt.value.StartsWith("g|", System.StringComparison.Ordinal))
        {
            var cAction = StringUtil.Split(inputTxt.value, "|");
            var guideC = (guide)CacheData.Instance.GuideList[System.Convert.ToInt32(cAction[1])];
            if (guideC != null)
            {
                main.gameGuide.showGuide(guideC);
                this.gameObject.SetActive(false);
            }
            Tip.show("触发引导~", 20);
            inputTxt.value = string.Empty;
            return;
        }
		var json = new JsonData ();
		int t = getType ();
		json ["type"] = t;
		string msgTxt = inputTxt.value;
		// Both the two-character sequences backslash-r and backslash-n and real carriage returns
		// and line feeds are removed, so "hi" and "there" on two lines are sent as "hithere".
		msgTxt=msgTxt.Replace("\\r","");
		msgTxt=msgTxt.Replace("\r","");
		msgTxt=msgTxt.Replace("\\n","");
		msgTxt=msgTxt.Replace("\n","");
		json ["msg"] = msgTxt;
		if (t == 3 && priInfo != null) {
			// The target uid is sent as a string.
			json ["uid"] = priInfo.uid+"";
		}
		
		// The input is cleared before the target check, so on channel 3 with no target the text is
		// gone after the tip.
		inputTxt.value = string.Empty;
		
		if (t == 3 && priInfo == null) {
			Tip.show("您想跟谁说话呢？",20);
		} else {
			Socket.Send (CMD.Chat_send, json);
		}
    }

    ChatScrollView getList()
    {
        var type = getType();
        if (type == 1)
        {
            return list1;
        }
        else if (type == 2)
        {
            return list2;
        }
        else if (type == 4)
        {
            return list4;
        }
        // Type 3 has no branch of its own and takes list3 as the fallback.
        return list3;
    }
    UIScrollBar getListBar()
    {
       
        return scrollBar;
	   
    }

    int getType()
    {
        UIToggle chat1 = worldBtn.GetComponent<UIToggle>();
        UIToggle chat2 = familyBtn.GetComponent<UIToggle>();
		UIToggle chat3 = priBtn.GetComponent<UIToggle>();
        UIToggle chat4 = knightBtn.GetComponent<UIToggle>();
        // Toggles are checked in order 1, 2, 3, 4 and the first one that is on wins; with none on,
        // world (1) is returned.
        if (chat1.value)
        {
            return 1;
        }
        else if (chat2.value)
        {
            return 2;
        }
        else if (chat3.value)
        {
            return 3;
        }
        else if (chat4.value)
        {
            return 4;
        }
		return 1;
	}

	ArrayList getShowList()
	{
		var type = getType ();
		ArrayList ret = null;
		if (type == 1) {
			ret = Data.chat.msgList;
		} 
		else if (type == 2) {
			ret = Data.chat.familyList;
		}
		else if (type == 3) {
			ret = Data.chat.priList;
		}
		else if (type == 4) {
			ret = Data.chat.knightList;
		}
		// Side effect: the private target name is visible only on channel 3.
		priTxtName.gameObject.SetActive(type==3);
		return ret;
	}

	void onSend(JsonData msg) {
		inputTxt.defaultText = defaultStr;
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (closeBtn == go) {
			this.gameObject.SetActive(false);
		} else if (worldBtn == go) {
			show("1");
		}else if (familyBtn == go) {
			// A league_id of 0 blocks this channel: a dialog and a tip are shown and show is not
			// called.
			if (Data.role.league_id == 0) {
				Dialog.show ("提示", "加入国家之后才能在国家频道发言！",
				             delegate(bool yes) {
					return true;
				},1,null);
                Tip.show("加入国家之后才能在国家频道发言！", 20);
                return;
			}
            show("2");
		}else if (priBtn == go) {
            // show runs first. Without a saved target and with no cached private messages a hint
            // dialog appears; otherwise showPri re-applies the target, returning at once if
            // priInfo is null.
            show("3");
            if (priInfo == null && Data.chat.priList.Count == 0)
            {
                Dialog.show("提示", 
                    "指定私聊对象后才能在私聊频道发言。\n在世界/国家中点击需要私聊的对象，在弹出窗中选择私聊即可。", null, 1, null);
            }
            else
            {
                showPri(priInfo);
            }
		}else if(knightBtn == go) {
			// An empty union_id blocks the knight channel in the same way.
			if (string.IsNullOrEmpty(Data.role.union_id)) {
				Dialog.show ("提示", "加入骑士团之后才能在骑士团频道发言！",
				             delegate(bool yes) {
					return true;
				},1,null);
				Tip.show("加入骑士团之后才能在骑士团频道发言！", 20);
				return;
			}
			show("4");
		}
		else if (sendBtn == go) {
			OnSubmit ();
		}
		else if (redPacket == go) {
			// Claims the current packet by its type and id; onRecRed handles the reply.
			JsonData data = new JsonData();
			data["type"] = Data.chat.redPacketInfo.type;
			data["id"] = Data.chat.redPacketInfo.id;
			Socket.Send(CMD.Chat_recvredpacket,data);
		}
		else if (sendRedBtn == go) {
			// The config is looked up with my as the key, and on confirm the packet is shared to
			// whichever channel is selected at that moment.
			red_packet cfg = (red_packet)Cache.RedPacketList[Data.chat.redPacketInfo.my];
			Dialog.show ("提示","本"+cfg.name+ "由系统赠送,只能分享到国家频道或者骑士团频道,是否确定现在分享?"+
				"\n \n(购买[00FF00]首充[FFFFFF],[00CACA]周卡[FFFFFF],[AE00AE]月卡[FFFFFF],[D9B300]终身卡[FFFFFF]可以获得系统赠送的[FF0000]红包[FFFFFF])",
				             
					delegate(bool yes) {
					if(yes)
					{
						JsonData data = new JsonData();
                        data["type"] = getType();
						Socket.Send(CMD.Chat_sendredpacket,data);
					}
					return true;
				},0,null
			);
		}
        else if (tipControlBtn.gameObject == go)
        {
            onChatChange();
        }
        else if (chatEditBtn == go)
        {
			editPanel.show();
        }
	}

	void onChatChange(){
		// Stores 1 or 0 under the key read in OnEnable, so the toggle state carries over when the
		// panel is reopened.
		int flag =  (tipControlBtn.value == true ? 1 : 0);
		ES2.Save(flag, "UserInfo.txt?tag=chatmsg");
	}
}
