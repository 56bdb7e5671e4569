/*
 * Lets the player pick which of four chat channels, numbered 1 to 4, to keep. show loads the saved
 * selection into the toggles, or ticks all four when nothing is saved. Submit turns the toggles
 * back into a comma-separated string, saves it under the same ES2 key, sends it to the server as
 * "types" and hides the panel. Close only hides the panel, without saving.
 */
using UnityEngine;
using LitJson;

public class ChatEditPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject submitBtn;
    public UIToggle checkBox1;
    public UIToggle checkBox2;
    public UIToggle checkBox3;
    public UIToggle checkBox4;

    public void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(submitBtn).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            this.gameObject.SetActive(false);
        }
        else if (go == submitBtn)
        {
            string info = checkBox2string();
            // With no box ticked the panel stays open and nothing is saved or sent, so a stored
            // selection always holds at least one channel.
            if(string.IsNullOrEmpty(info))
            {
                Tip.show("[FF0000]至少保留一个频道",20);
                return;
            }
            ES2.Save(info, "UserInfo.txt?tag=chathistorymsg");
            JsonData o = new JsonData();
            o["types"] = info;
            Socket.Send(CMD.Chat_all, o);
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void show()
    {
        this.gameObject.SetActive(true);
        // All four boxes are cleared first, so only digits found in the saved string end up
        // ticked.
        checkBox1.value = false;
        checkBox2.value = false;
        checkBox3.value = false;
        checkBox4.value = false;
        // Each digit is matched with Contains, so a saved "2,4" ticks boxes 2 and 4 and leaves 1
        // and 3 off.
        string info = ES2.Exists("UserInfo.txt?tag=chathistorymsg") ? ES2.Load<string>("UserInfo.txt?tag=chathistorymsg"):"1,2,3,4";
        if(info.Contains("1"))
        {
            checkBox1.value = true;
        }
        if (info.Contains("2"))
        {
            checkBox2.value = true;
        }
        if (info.Contains("3"))
        {
            checkBox3.value = true;
        }
        if (info.Contains("4"))
        {
            checkBox4.value = true;
        }
    }

    /// <summary>
    /// Builds the list in fixed order 1 to 4 and adds a comma only after the first entry: boxes 1
    /// and 3 ticked give "1,3", and no box ticked gives the empty string.
    /// </summary>
    private string checkBox2string()
    {
        string ret = string.Empty;
        if(checkBox1.value)
        {
            if(string.IsNullOrEmpty(ret))
            {
                ret = "1";
            }
            else
            {
                ret += ",1";
            }
        }
        if (checkBox2.value)
        {
            if (string.IsNullOrEmpty(ret))
            {
                ret = "2";
            }
            else
            {
                ret += ",2";
            }
        }
        if (checkBox3.value)
        {
            if (string.IsNullOrEmpty(ret))
            {
                ret = "3";
            }
            else
            {
                ret += ",3";
            }
        }
        if (checkBox4.value)
        {
            if (string.IsNullOrEmpty(ret))
            {
                ret = "4";
            }
            else
            {
                ret += ",4";
            }
        }
        return ret;
    }
}
