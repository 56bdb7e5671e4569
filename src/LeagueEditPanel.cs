/*
 * Lets the player edit the league's title, short name, description, contact type and contact
 * number. show fills the inputs from Data.league. The save button sends all five values as one
 * League_modify message. The League_modify reply hides the panel and requests League_getinfo so
 * the league data is reloaded; that reply callback is registered only while the panel is enabled.
 */
using UnityEngine;
using LitJson;

public class LeagueEditPanel : BaseMonoBehaviour
{

    public UIInput nameTxt;
    public UIInput shortTxt;
    public UIInput qqTxt;
    public UIInput descTxt;
    public UILabel typeTxt;

    public GameObject saveBtn;
    public GameObject cancelBtn;

    void Awake() {
        UIEventListener.Get(saveBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
    }
    public void OnEnable() {
        if (Socket) {
            Socket.addCallBack(CMD.League_modify, onInfo);
        }
    }
    public void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.League_modify, onInfo);
        }
    }
    void onInfo(JsonData msg) {
        gameObject.SetActive(false);
        Socket.Send(CMD.League_getinfo, null);
    }
    public void show() {
        gameObject.SetActive(true);
        nameTxt.value = Data.league.title;
        shortTxt.value = Data.league.short_name;
        // A null Data.league.info falls back to the description in Cache.LeagueInfoList, keyed by
        // the league id.
        if (Data.league.info == null)
        {
            league_info info = (league_info)Cache.LeagueInfoList[Data.league.id];
            descTxt.value = info.desc;
        }
        else
        {
            descTxt.value = Data.league.info;
        }
        // A null or empty type shows the fixed "QQ群" label, and onClick sends this label text as
        // "type".
        typeTxt.text = !string.IsNullOrEmpty(Data.league.type) ? Data.league.type : "QQ群";
        qqTxt.value = Data.league.contact;
    }
    void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (saveBtn == go) {
            JsonData msg = new JsonData();
            msg["title"] = nameTxt.value;
            msg["short_name"] = shortTxt.value;
            msg["info"] = descTxt.value;
            msg["type"] = typeTxt.text;
            msg["contact"] = qqTxt.value;
            Socket.Send(CMD.League_modify, msg);
        }
        else {
            gameObject.SetActive(false);
        }
    }
}
