/*
 * Popup of actions for one chat entry. show stores the clicked ChatScrollItem and moves the menu
 * to its height. A button click then acts on that entry's sender uid and hides the menu. The chat
 * field must be set before btn1 is used, and ChatPanel.Awake sets it.
 */
using UnityEngine;
using LitJson;

public class ChatMenu : BaseMonoBehaviour 
{
    public UIButton btn1;
    public UIButton btn2;
    public UIButton btn3;
    public UIButton btn4;
    public GameObject black;
    ChatScrollItem chatItem;
    public ChatPanel chat;
    private void Awake()
    {
        UIEventListener.Get(btn1.gameObject).onClick = onClick;
        UIEventListener.Get(btn2.gameObject).onClick = onClick;
        UIEventListener.Get(btn3.gameObject).onClick = onClick;
        UIEventListener.Get(btn4.gameObject).onClick = onClick;
        UIEventListener.Get(black).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if( btn1.gameObject==go)
        {
            // Switches the owning ChatPanel to private chat with this sender.
            chat.showPri(chatItem._info);
        }
        else if (btn2.gameObject == go)
        {
			main.showPlayerInfoPanel(chatItem._info.uid);
        }else if (btn3.gameObject == go)
        {
            JsonData o = new JsonData();
            o["uid"] = chatItem._info.uid;
            Socket.Send(CMD.Friend_addFriend, o);
        }
        else if (btn4.gameObject == go)
        {
            JsonData o = new JsonData();
            o["uid"] = chatItem._info.uid;
            Socket.Send(CMD.Friend_addBlack, o);
        }
		else if(black==go)
		{
			
		}
        // Every branch, including a click on the black backdrop, ends by hiding the menu.
        this.gameObject.SetActive(false);
    }

    public void show(ChatScrollItem item)
    {
        this.gameObject.SetActive(true);
        chatItem = item;
        // Entries whose uid is "sys" get all four actions disabled.
        btn1.isEnabled = chatItem._info.uid != "sys";
        btn2.isEnabled = chatItem._info.uid != "sys";
        btn3.isEnabled = chatItem._info.uid != "sys";
        btn4.isEnabled = chatItem._info.uid != "sys";

        // Only y is taken from the item's position converted into the UI camera's local space, so
        // x keeps the menu's own value.
        var pos = UICamera.mainCamera.transform.InverseTransformPoint(item.gameObject.transform.position);
        this.transform.localPosition = new Vector2(this.transform.localPosition.x, pos.y);
    }
}
