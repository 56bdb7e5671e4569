/*
 * Shows one card log entry and lets the player answer it with the card they hold: show() fills the
 * texts and sprites by log type, enables the answer button only when the held card fits, and
 * starts a refresh countdown. Any button click hides the panel, and the two answer buttons also
 * send a card-use request carrying the log id; its reply is handled by the land war panel.
 */
using UnityEngine;
using LitJson;

public class LandWarReplyPanel : BaseMonoBehaviour
{
    public UILabel shortNameTxt;
    public UISprite sign;
    public UISprite replySp;
    public UILabel talkTxt;
    public UILabel msgTxt;
    public UILabel flashTxt;
    public UILabel tipTxt;
    public UIButton replayBtn;
    public UIButton backBtn;
    public GameObject closeBtn;

    private LandWarData.CardLog info;

    public void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(replayBtn.gameObject).onClick = onClick;
        UIEventListener.Get(backBtn.gameObject).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        // The panel closes on every click; only the answer buttons send the request, so the close
        // button just dismisses it.
        if (replayBtn.gameObject == go || backBtn.gameObject == go)
        {
            JsonData data = new JsonData();
            data["id"] = info.id;
            Socket.Send(CMD.UnionWar_usecard, data);
        }
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    public void show(LandWarData.CardLog value)
    {
        info = value;

        gameObject.SetActive(true);
        string color = info.type == 1 ? "[00ff00]" : "[ff0000]";
        if (info.type == 1)
        {
            msgTxt.text = value.name + "骑士团对我们累计使用了" + color + value.num + "张正面卡[-],有恩必报,有债必还是我们的格言.";
        }
        else
        {
            msgTxt.text = value.name + "骑士团对我们累计使用了" + color + value.num + "张负面卡[-],我们必须让对方知道我们的厉害!";
        }
        talkTxt.text = Manager.Language.GetString(value.type == 1 ? "UnionWar.CardDescGood" : "UnionWar.CardDescBad");
        sign.spriteName = value.type == 1 ? "repayword" : "revengeword";
        replySp.spriteName = value.type == 1 ? "returnword" : "fightbackword";
        replySp.MakePixelPerfect();

        // Type 1 entries show the reply button and hide the back button, and every other type does
        // the reverse.
        backBtn.gameObject.SetActive(!(value.type == 1));

        replayBtn.gameObject.SetActive(value.type == 1);


        // Both buttons share one rule: the held card's category must equal the log type and the
        // card must be unused; for example a type 2 log with a category 1 card disables them and
        // shows the no-card tip.
        replayBtn.isEnabled = Data.landWar.landInfo.card.category == value.type && Data.landWar.landInfo.card_used == 0;
        backBtn.isEnabled = Data.landWar.landInfo.card.category == value.type && Data.landWar.landInfo.card_used == 0;

        if (replayBtn.isEnabled == false)
        {
            tipTxt.text = value.type == 1 ? "[FF0000]你没有可用的正面卡[-]" : "[FF0000]你没有可用的负面卡[-]";
            tipTxt.gameObject.SetActive(true);
        }
        else
        {
            tipTxt.gameObject.SetActive(false);
        }

        shortNameTxt.text = info.name;

        showCDtime();
        // The timer of an earlier show is cancelled first, so one repeating redraw runs.
        CancelInvoke("showCDtime");
        InvokeRepeating("showCDtime", 1, 1f);
    }

    void showCDtime()
    {
        // The countdown appears only after the card is used, and counts down to card_expire.
        int flashTime = Data.landWar.landInfo.card_expire - Data.role.local_time;
        flashTxt.text = "卡牌已使用[ff0000]" + StringUtil.timeFormat(flashTime, false) + "[-]后刷新";
        flashTxt.gameObject.SetActive(Data.landWar.landInfo.card_used == 1);
    }
}
