using LitJson;
using UnityEngine;

/// <summary>
/// A hero of the limited-time exchange: its picture, name, price in summon souls and how often the
/// player exchanged it; the button exchanges it while the souls suffice.
/// </summary>
public class RecuitNewHeroItem : BaseMonoBehaviour
{
    public HeroBox heroBox;
    public UILabel nameTxt;
    public UILabel priceTxt;
    public UILabel limitTxt;
    public UIButton exchangeBtn;
    public hero_info _info;
    public int exchangeCount;

    void Awake()
    {
        UIEventListener.Get(exchangeBtn.gameObject).onClick = onClick;
    }

    /// <summary>
    /// A null info hides the item.
    /// </summary>
    public void showInfo(hero_info info)
    {
        _info = info;
        gameObject.SetActive(info != null);
        if (info == null)
            return;
        exchangeCount = 0;
        heroBox.show(info.model, info.appraise);
        nameTxt.text = ItemConstants.getColorNameByQuality(info.name, info.appraise);
        priceTxt.text = info.discount.ToString();
        showLimitTxt();
    }

    public void showLimitTxt()
    {
        if (_info == null)
            return;
        limitTxt.text = "已兑换" + exchangeCount + "次";
        exchangeBtn.isEnabled = Data.role.summon_soul >= _info.discount;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData json = new JsonData();
        json["sysid"] = _info.uid;
        Socket.Send(CMD.Tavern_exchange, json);
    }
}
