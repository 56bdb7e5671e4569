using UnityEngine;

/// <summary>
/// The server's running notices: each shows for a few seconds on the screen it was pushed to.
/// </summary>
public class PushMsgPanel : BaseMonoBehaviour
{
    public class PushMsg
    {
        public string msg { get; set; }
        public string menu;
    }

    public UILabel msgTxt;
    private PushMsg info;

    public void showMsg(PushMsg value)
    {
        info = value;
        msgTxt.text = value.msg;
        gameObject.SetActive(true);
        CancelInvoke("hide");
        Invoke("hide", 5);
    }

    void hide()
    {
        gameObject.SetActive(false);
    }

    public void Update()
    {
        if (main.nowPanel.name != info.menu)
            hide();
    }
}
