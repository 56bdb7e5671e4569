/*
 * show opens the panel, clears the labels and asks the server for the uid's profile. The Role_info
 * reply is handled only while the panel is enabled, and it fills the head, name, level, power and
 * league.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Another player's profile: head, name, level, power and nation, as the server gives them for a uid.
/// </summary>
public class PlayerInfoPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UISprite head;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel cpiTxt;
    public UILabel leagueTxt;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void OnEnable()
    {
        // show activates the object before sending, so this handler is registered before the
        // request goes out.
        Socket.addCallBack(CMD.Role_info, onInfo);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Role_info, onInfo);
    }

    public void show(string uid)
    {
        gameObject.SetActive(true);
        // Clearing first hides the previous player's details until the new reply arrives.
        nameTxt.text = levelTxt.text = cpiTxt.text = leagueTxt.text = string.Empty;
        JsonData data = new JsonData();
        data["uid"] = uid;
        Socket.Send(CMD.Role_info, data);
    }

    void onInfo(JsonData msg)
    {
        JsonData info = msg["data"];
        head.spriteName = (string)info["mod"];
        nameTxt.text = HeroConstants.getHeroName((string)info["role_name"], (int)info["quality"]);
        levelTxt.text = "Lv." + info["level"];
        cpiTxt.text = "战力：" + info["cpi"];
        leagueTxt.text = (string)info["league_name"];
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
}
