/*
 * Shows one day's row with a free reward and a month reward, each with a claim button and a
 * claimed label. show sets the name and buttons from a claim code string. CheckCanGet turns the
 * button state back into canGet and a normalized code, which the panel uses for ordering. A click
 * hides the button and shows the claimed label before the reward request is sent; the panel
 * re-sorts on the reply.
 */
using UnityEngine;
using LitJson;

public class ColorDiamondWelfareItem : BaseMonoBehaviour{
    public UILabel titleTxt;
    public UILabel get1Txt;
    public UILabel get2Txt;        
    public ItemBox coinBox;
    public ItemBox goldBox;
    public UIButton freeSignBtn;
    public UIButton monthSignBtn;
    public so_many_gold _info;
    public string _buyed;
    public bool _canShow;
    public bool canGet;
    
    public void Awake() {
        UIEventListener.Get(freeSignBtn.gameObject).onClick = onClick;
        UIEventListener.Get(monthSignBtn.gameObject).onClick = onClick;
      
    }

    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // The request carries the day and type 1 for free or 2 for month. CheckCanGet runs first,
        // so canGet is already current when the panel's reward handler re-sorts.
        if (go == freeSignBtn.gameObject) {
            freeSignBtn.gameObject.SetActive(false);
            freeSignBtn.isEnabled = false;
            get1Txt.gameObject.SetActive(true);

            CheckCanGet();
            
            JsonData data = new JsonData();
            data["day"] = _info.day;
            data["type"] = 1;
            Socket.Send(CMD.ActManyGold_reward, data);
        } else if (go == monthSignBtn.gameObject) {
            monthSignBtn.gameObject.SetActive(false);
            monthSignBtn.isEnabled = false;
            get2Txt.gameObject.SetActive(true);

            CheckCanGet(); 
       
           
            JsonData data = new JsonData();
            data["day"] = _info.day;
            data["type"] = 2;
            Socket.Send(CMD.ActManyGold_reward, data);
        }       
    }

    public void show(so_many_gold info, string buyed, bool canShow, bool canGetMonth) {
        // The panel keeps this 1000+day name only for rows that stay claimable.
        name = (1000 + info.day).ToString();
        _info = info;
        _buyed = buyed;
        _canShow = canShow;
        titleTxt.text = "累计登录" + info.day + "天";
        ItemInfo normalReward = ResInfo.str2item(info.normal_reward);
        ItemInfo superReward = ResInfo.str2item(info.super_reward);
        coinBox.show(normalReward, true);
        coinBox.icon.transform.localScale = new Vector3(0.8f, 0.8f);
        goldBox.show(superReward, true);
        goldBox.icon.transform.localScale = new Vector3(0.8f, 0.8f);       
        // Claim codes are "0" for none, "1" for free taken, "2" for month taken and "3" for both.
        // A taken side hides and disables its button and shows its claimed label. Without month
        // rights the month button is then disabled regardless.
        if (canShow) {
            if (canGetMonth) {
                if (buyed == "0") {
                    freeSignBtn.gameObject.SetActive(true);
                    freeSignBtn.isEnabled = true;
                    get1Txt.gameObject.SetActive(false);
                    monthSignBtn.gameObject.SetActive(true);
                    monthSignBtn.isEnabled = true;
                    get2Txt.gameObject.SetActive(false);
                } else {
                    freeSignBtn.gameObject.SetActive(buyed != "1" && buyed != "3");
                    freeSignBtn.isEnabled = !(buyed == "1" || buyed == "3");
                    get1Txt.gameObject.SetActive(buyed == "1" || buyed == "3");
                    monthSignBtn.gameObject.SetActive(buyed != "2" && buyed != "3");
                    monthSignBtn.isEnabled = !(buyed == "2" || buyed == "3");
                    get2Txt.gameObject.SetActive(buyed == "2" || buyed == "3");
                }
            } else {
                if (buyed == "0") {
                    freeSignBtn.gameObject.SetActive(true);
                    freeSignBtn.isEnabled = true;
                    get1Txt.gameObject.SetActive(false);
                    monthSignBtn.gameObject.SetActive(true);
                    monthSignBtn.isEnabled = true;
                    get2Txt.gameObject.SetActive(false);
                } else {
                    freeSignBtn.gameObject.SetActive(buyed != "1" && buyed != "3");
                    freeSignBtn.isEnabled = !(buyed == "1" || buyed == "3");
                    get1Txt.gameObject.SetActive(buyed == "1" || buyed == "3");
                    monthSignBtn.gameObject.SetActive(buyed != "2" && buyed != "3");
                    monthSignBtn.isEnabled = !(buyed == "2" || buyed == "3");
                    get2Txt.gameObject.SetActive(buyed == "2" || buyed == "3");
                }
                monthSignBtn.isEnabled = false;
            }
        } else {
            // A day not yet reached shows both buttons, both disabled.
            freeSignBtn.gameObject.SetActive(true);
            freeSignBtn.isEnabled = false;
            get1Txt.gameObject.SetActive(false);
            monthSignBtn.gameObject.SetActive(true);
            monthSignBtn.isEnabled = false;
            get2Txt.gameObject.SetActive(false);
        }
        CheckCanGet();
    }

   

    private void CheckCanGet() {
        // canGet is true when either button is enabled, and every place that hides a button also
        // disables it. The code becomes "1" when free is hidden, "2" when only month is hidden,
        // "0" when both show, and "3" when both are hidden. Example: code "1", then a month click
        // hides month, giving "3" and canGet false.
        if (freeSignBtn.gameObject.activeSelf || monthSignBtn.gameObject.activeSelf) {
            if (freeSignBtn.isEnabled == true || monthSignBtn.isEnabled == true) {
                canGet = true;
            } else {
                canGet = false;
            }
            if (freeSignBtn.gameObject.activeSelf == false) {
                _buyed = "1";
            } else if (monthSignBtn.gameObject.activeSelf == false) {
                _buyed = "2";
            } else {
                _buyed = "0";
            }
        } else {
            canGet = false;
            _buyed = "3";
        }
    }
}
