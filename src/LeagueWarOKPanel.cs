/*
 * Confirm dialog for entering a city's battle. checkEnter stores the city and shows the prompt.
 * Both buttons close the dialog, and only OK sends the enter request for the stored id. The reply
 * goes to the League_enterWar handler that LeagueWarPanel registers.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Asks before entering a city's battle; the war screen takes the reply.
/// </summary>
public class LeagueWarOKPanel : BaseMonoBehaviour
{
    public GameObject okBtn, cancelBtn;
    public UILabel tipTxt;
    LeagueWarData.Map _info;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
    }

    public void checkEnter(LeagueWarData.Map info)
    {
        _info = info;
        tipTxt.text = "是否进入" + info.city.name + "的战场？";
        gameObject.SetActive(true);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        if (go == okBtn)
        {
            JsonData data = new JsonData();
            data["id"] = _info.id;
            Socket.Send(CMD.League_enterWar, data, null);
        }
    }
}
