/*
 * Runs the summon screen. Button clicks send Tavern_start (summon) or Tavern_gift (reward claim)
 * requests over Socket, and the callbacks registered in OnEnable write the replies into Data.call
 * and redraw through show(). OnEnable also sends Tavern_getinfo; its reply fills Data.call and
 * calls show(). show() fills up to three featured exchangeable heroes, asks for their exchange log
 * and starts the once-a-second countdowns. startCallBack, exchangeBack and giftBack read
 * setting_info fields that show() loads, so show() must run before those replies arrive. OnDisable
 * undoes the callbacks and bindings and cancels every invoke.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class CallPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    /// <summary>
    /// coinBtn1 and coinBtn2 send type 1 with batch 0 or 1, and goldBtn1 sends type 2 batch 0.
    /// goldBtn2 is routed to OnGoldBtn2Click, not OnBtnClick.
    /// </summary>
    public GameObject coinBtn1,coinBtn2,goldBtn1,goldBtn2,listBtn;
    /// <summary>
    /// Shows the remaining type-1 free count, or a daily-refresh notice when that count is zero.
    /// </summary>
    public UILabel freeTxt;
    public UILabel pointPrizeTxt;
    /// <summary>
    /// Shows the type-2 free count, or the countdown written each second by reduceTime.
    /// </summary>
    public UILabel cdTxt;
    public UILabel goldPrizeTxt;
    public UILabel pointTxt;

    /// <summary>
    /// checkTip2Txt shows this while Data.call.num_2_10 is below 5.
    /// </summary>
    public GameObject tipTxt;

    public RecuitShowPanel showPanel;

    /// <summary>
    /// The three featured-hero slots. Awake puts them into newHeroList in this order.
    /// </summary>
    public RecuitNewHeroItem newHero1;
    public RecuitNewHeroItem newHero2;
    public RecuitNewHeroItem newHero3;

    public UIGrid grid;

    public UILabel summonSoulTxt;
    public UILabel getSoul1Txt, getSoul2Txt;

    public UILabel dailyTxt;
    public UILabel weekendTxt;
    public UILabel chargeTxt;
    public UILabel allTxt,allDescTxt, actTimeTxt;

    public UIButton dailyBtn;
    public UIButton weekendBtn;
    public UIButton chargeBtn;
    public UIButton allBtn;

    public GameObject toChargeBtn;
    public UISprite qualityS2;
    public UISprite qualityG2;

    /// <summary>
    /// Marker that show() turns on when the first featured hero's name differs from the name last
    /// saved with ES2. Opening the hero list hides it.
    /// </summary>
    public TipSign tipNum;

    /// <summary>
    /// Rebuilt on each show() from the exchangeable heroes, then sorted by ascending discount.
    /// </summary>
    private ArrayList heroList;
    /// <summary>
    /// Slot list built only in Awake. show() may remove trailing slots, and removed slots are never
    /// added back while this component lives.
    /// </summary>
    private ArrayList newHeroList;

    /// <summary>
    /// Set on the first OnEnable from Cache.SummonInfoList entries 1 and 2. info1 supplies the
    /// coin-side item and batch cost, info2 the diamond costs.
    /// </summary>
    private summon_info info1, info2;
    /// <summary>
    /// Diamond costs for one paid summon and for a batch, both parsed from info2. Buttons compare
    /// them with ticket plus gold.
    /// </summary>
    private long goldPrize1, goldPrize2;

    /// <summary>
    /// Loaded in Awake. Its value is the batch size shown in the confirm text and passed to
    /// showSummonTxt.
    /// </summary>
    private setting_info summon_batch_num;

    /// <summary>
    /// Set when guide step 150004 finishes. It is read once, in the showPanel callback of the next
    /// startCallBack, which shows guide 150005 and clears the flag.
    /// </summary>
    private bool openGuide;
    /// <summary>
    /// All of these stay null until show() loads them from Cache.SettingInfo.
    /// </summary>
    private setting_info summon_normal_res, summon_pro_res,
        summon_login_daily_res, summon_login_weekend_res,
        summon_charge_res, summon_everyone_res,
        summon_everyone_req_num;

    /// <summary>
    /// All buttons go to OnBtnClick except goldBtn2. newHeroList keeps slot order, so index 0 is
    /// always newHero1, which receives the lowest-discount hero.
    /// </summary>
    public void Awake()
    {
        UIEventListener.Get(returnBtn).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(coinBtn1).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(coinBtn2).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(goldBtn1).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(goldBtn2).onClick = new UIEventListener.VoidDelegate(OnGoldBtn2Click);
        UIEventListener.Get(listBtn).onClick = new UIEventListener.VoidDelegate(OnBtnClick);

        UIEventListener.Get(dailyBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(weekendBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(chargeBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(allBtn.gameObject).onClick = new UIEventListener.VoidDelegate(OnBtnClick);
        UIEventListener.Get(toChargeBtn).onClick = new UIEventListener.VoidDelegate(OnBtnClick);

        summon_batch_num = (setting_info)Cache.SettingInfo["summon_batch_num"];

        newHeroList = new ArrayList();
        newHeroList.Add(newHero1);
        newHeroList.Add(newHero2);
        newHeroList.Add(newHero3);
    }

    /// <summary>
    /// Paid batch summon. If ticket plus gold covers goldPrize2, a confirm dialog sends type 2
    /// batch 1. If not, players at level 10 or above get an offer to open the recharge panel. Below
    /// level 10 the click only plays the sound.
    /// </summary>
    private void OnGoldBtn2Click(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Example: ticket 100 and gold 250 give 350, which covers a goldPrize2 of 300, so the
        // dialog opens.
        if (Data.role.ticket + Data.role.gold >= goldPrize2)
        {
            DiamondsDialog.show("提示", "王者契约" + summon_batch_num.value + "次花费" + goldPrize2 + "彩钻(优先消耗钻石)", Data.checkDiamondsTip(DiamondsTip.CallPay10), (boo, check) =>
                {
                    if (boo)
                    {
                        JsonData json = new JsonData();
                        json["type"] = 2;
                        json["batch"] = 1;

                        Socket.Send(CMD.Tavern_start, json); //请求10抽召唤
                        // A ticked dialog checkbox is stored with Data.addDiamondsTip under
                        // CallPay10, the same key passed to checkDiamondsTip when the dialog
                        // opens.
                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.CallPay10);
                        }
                    }
                },
            null);
        }
        else if(Data.role.level >= 10)
        {
            Dialog.show("提示", "您的彩钻不足了呢(┬＿┬)充值彩钻就可以继续开心地召唤勇者啦~", (boo) =>
                {
                    if (boo)
                    {
                        main.hideCallPanel();
                        main.showRechargePanel();
                    }
                });
        }
    }

    /// <summary>
    /// Dispatches every other button by comparing the sender. Tavern_start payloads use type 1 for
    /// coin summons and type 2 for diamond summons, and batch 0 for one summon or 1 for a batch.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == returnBtn)
        {
            main.hideCallPanel();
            main.showIndexPanel();
        }
        else if (go == coinBtn1) //普通招募1次
        {
            JsonData json = new JsonData();
            json["type"] = 1;
            json["batch"] = 0;

            Socket.Send(CMD.Tavern_start, json); //请求1抽战力召唤
        }
        else if (go == coinBtn2) //普通招募10次
        {
            JsonData json = new JsonData();
            json["type"] = 1;
            json["batch"] = 1;

            Socket.Send(CMD.Tavern_start, json); //请求10抽战力召唤
        }
        else if(go == goldBtn1)
        {
            // With no free paid summon left, the player must pay and confirm. Otherwise the else
            // branch sends the request directly, with no dialog or balance check.
            if (Data.call.freenum_2 == 0)
            {
                if (Data.role.ticket + Data.role.gold >= goldPrize1)
                {
                    DiamondsDialog.show("提示", "王者契约1次花费" + goldPrize1 + "彩钻(优先消耗钻石)", Data.checkDiamondsTip(DiamondsTip.CallPay), (boo, check) =>
                    {
                        if (boo)
                        {
                            JsonData json = new JsonData();
                            json["type"] = 2;
                            json["batch"] = 0;

                            Socket.Send(CMD.Tavern_start, json); //请求1抽召唤
                            if (check)
                            {
                                Data.addDiamondsTip(DiamondsTip.CallPay);
                            }
                        }
                    },
                null);
                }
                else if (Data.role.level >= 10)
                {
                    Dialog.show("提示", "您的彩钻不足了呢(┬＿┬)充值彩钻就可以继续开心地召唤勇者啦~", (boo) =>
                        {
                            if (boo)
                            {
                                main.hideCallPanel();
                                main.showRechargePanel();
                            }
                        });
                }
            } 
            else
            {
                JsonData json = new JsonData();
                json["type"] = 2;
                json["batch"] = 0;

                Socket.Send(CMD.Tavern_start, json); //请求1抽召唤
            }
        }
        else if(go == goldBtn2)
        {
        }
        else if(go == listBtn)
        {
            main.hideCallPanel();
            // Hides the new-hero marker before leaving for the hero list.
            tipNum.hide();
            main.showHeroListPanel();
        }
        else if (go == dailyBtn.gameObject)//a1
        {
            // Gift requests carry only a type string. giftBack switches on the same strings to
            // mark the reward claimed.
            JsonData json = new JsonData();
            json["type"] = "daily";//东八区24点来临之前有效

            Socket.Send(CMD.Tavern_gift, json);
        }
        else if (go == weekendBtn.gameObject)//a2
        {
            JsonData json = new JsonData();
            json["type"] = "weekend";//东八区24点来临之后， 周日或周六有效

            Socket.Send(CMD.Tavern_gift, json);
        }
        else if(go == chargeBtn.gameObject)//a3
        {
            JsonData json = new JsonData();
            json["type"] = "charge";//总充值额满才能抽

            Socket.Send(CMD.Tavern_gift, json);
        }
        else if(go == allBtn.gameObject)//a4
        {
            JsonData json = new JsonData();
            json["type"] = "all";//全服有15次英雄抽中则可领取

            Socket.Send(CMD.Tavern_gift, json);
        }
        else if (go == toChargeBtn)
        {
            main.hideCallPanel();
            main.showRechargePanel();
        }
        
    }

    /// <summary>
    /// Callbacks are registered before Tavern_getinfo is sent, so its reply reaches infoCallBack.
    /// Everything here is skipped when Socket is null.
    /// </summary>
    void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Tavern_getinfo, infoCallBack);
            Socket.addCallBack(CMD.Tavern_start, startCallBack);
            Socket.addCallBack(CMD.Tavern_gift, giftBack);
            Socket.addCallBack(CMD.Tavern_exchange, exchangeBack);
            Socket.addCallBack(CMD.Tavern_getlog, logBack);

            Socket.Send(CMD.Tavern_getinfo);
            // info1 is null only on the first enable, so the prices and price labels are computed
            // once and kept.
            if (info1 == null)
            {
                info1 = (summon_info)Cache.SummonInfoList[1];
                info2 = (summon_info)Cache.SummonInfoList[2];
                // Both diamond prices come from info2. The batch price label for the other side
                // comes from info1.req_10.
                goldPrize1 = ResInfo.str2item(info2.req_1).num;
                goldPrize2 = ResInfo.str2item(info2.req_10).num;
                pointPrizeTxt.text = ResInfo.str2item(info1.req_10).num + string.Empty;
                goldPrizeTxt.text = goldPrize2 + string.Empty;
            }
            // The result panel is hidden each time the screen opens.
            showPanel.gameObject.SetActive(false);

            //绑定招募引导
            main.gameGuide.bind(coinBtn1, new ArrayList() { 80002, 13002 }, default(Vector2), GuideManager.Dir.UP, false);
            main.gameGuide.bind(returnBtn, new ArrayList() { 80005, 13003, 150006 }, default(Vector2), GuideManager.Dir.UP, false);

            //绑定女巫引导
            main.gameGuide.bind(goldBtn1, 80003);
            //绑定女巫特惠引导
            main.gameGuide.bind(goldBtn2, 150003);
            // Binds the shared DiamondsDialog confirm button to step 150004. Finishing that step
            // sets openGuide, which startCallBack uses after the next summon.
            main.gameGuide.bind(DiamondsDialog.okBtn.gameObject, 150004);
            main.gameGuide.bindFinish(150004, () =>
            {
                openGuide = true;
                
            });

            // Any change to summon_soul refreshes the label and each slot's limit text.
            Data.role.bind("summon_soul", updateSummonSoul);
        }
        CancelInvoke("reduceTime");
    }

    /// <summary>
    /// The bound value is ignored; the label reads Data.role.summon_soul directly.
    /// </summary>
    public void updateSummonSoul(object value)
    {
        summonSoulTxt.text = Data.role.summon_soul.ToString();
        foreach (RecuitNewHeroItem item in newHeroList)
        {
            item.showLimitTxt();
        }
    }

    //CMD.Tavern_start
    public void startCallBack(JsonData msg)
    {
        // Copies free count and ensure into the type-1 or type-2 fields of Data.call. Type 2 also
        // stores num under the single or batch field, chosen by batch. checkTip2Txt reads
        // num_2_10.
        CallData.CallStartInfo info = Data.call.json2info<CallData.CallStartInfo>(msg["data"]);
        if (info.type == 1)
        {
            Data.call.freenum_1 = info.freenum;
            Data.call.ensure_1 = info.ensure;
        }
        else
        {
            Data.call.freenum_2 = info.freenum;
            Data.call.ensure_2 = info.ensure;
            if (info.batch == 1)
            {
                Data.call.num_2_10 = info.num;
            }
            else
            {
                Data.call.num_2_1 = info.num;
            }

        }

        // A zero expire in the reply leaves the stored expire, and so the reduceTime countdown,
        // unchanged.
        Data.call.expire = info.expire != 0 ? info.expire : Data.call.expire;
        
        // The callback given to showPanel.show shows guide 150005 at most once, binding the
        // new-hero panel's change button first when that panel exists.
        showPanel.show(info.list, () =>
        {
            if (openGuide)
            {
                NewHeroPanel npanel = main.getNewHeroPanel();
                if (npanel != null)
                {
                    main.gameGuide.bind(npanel.changeBtn.gameObject, 150005);
                }
                main.gameGuide.showGuide(150005);
                openGuide = false;
            }
        });

        if (info.type == 1)
        {
            if (info.batch == 0)//1次铜钱招募
            {
                // The count is 1 for a single summon or summon_batch_num for a batch. The second
                // argument is the integer after the first 14 characters of the setting value, the
                // same text shown in getSoul1Txt and getSoul2Txt.
                showPanel.showSummonTxt(1, Convert.ToInt32(summon_normal_res.value.Substring(14)));
            }
            else //10次铜钱招募
            {
                showPanel.showSummonTxt(Convert.ToInt32(summon_batch_num.value), Convert.ToInt32(summon_normal_res.value.Substring(14)));
            }
        }
        else
        {
            if (info.batch == 0) //1次钻石招募
            {
                showPanel.showSummonTxt(1, Convert.ToInt32(summon_pro_res.value.Substring(14)));
            }
            else //10次钻石召唤
            {
                showPanel.showSummonTxt(Convert.ToInt32(summon_batch_num.value), Convert.ToInt32(summon_pro_res.value.Substring(14)));
            }
        }

        // Redraws the screen so the new free counts and countdown appear.
        show();
    }

    public void infoCallBack(JsonData msg)
    {
        // initData loads the reply into Data.call, then init runs, and show() redraws from the
        // result.
        Data.call.initData(msg["data"]);
        Data.call.init();
        show();
    }

    //CMD.Tavern_exchange
    public void exchangeBack(JsonData msg)
    {
        // Finds the slot whose hero uid matches sysid, updates its exchange count and shows a
        // one-entry result keyed by that uid with value "1". The callback is empty.
        for(int i = 0; i < newHeroList.Count; i++)
        {
            RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
            if (item._info.uid == (int)msg["data"]["sysid"])
            {
                item.exchangeCount = (int)msg["data"]["num"];
                item.showLimitTxt();
                JsonData json = new JsonData();
                json[item._info.uid.ToString()] = "1";
                showPanel.show(json,()=>
                {

                });
            }
        }
        Data.call.all_num = (int)msg["data"]["all_num"];
        // all moves from 0 to 1 locally once all_num reaches the required count. Example: required
        // 15 and all_num 15 enable allBtn. In every other case only the progress text is updated.
        if (Data.call.all == 0 && Data.call.all_num >= Convert.ToInt32(summon_everyone_req_num.value))
        {
            Data.call.all = 1;
            showBtn(allBtn, allTxt.transform.Find("getTxt").gameObject, Data.call.all);
        }
        else
        {
            allDescTxt.text = "当前" + Data.call.all_num + "/" + summon_everyone_req_num.value;
        }
    }

    //CMD.Tavern_gift
    public void giftBack(JsonData msg)
    {
        // Marks the claimed reward as state 2, shows its reward setting value in awardGivePanel,
        // then redraws all four buttons. An unknown type only redraws.
        switch (msg["data"]["type"].ToString())
        {
            case "daily":
                Data.call.daily = 2;
                main.awardGivePanel.show(summon_login_daily_res.value, true);
                break;
            case "weekend":
                Data.call.weekend = 2;
                main.awardGivePanel.show(summon_login_weekend_res.value, true);
                break;
            case "charge":
                Data.call.charge = 2;
                main.awardGivePanel.show(summon_charge_res.value,true);
                break;
            case "all":
                Data.call.all = 2;
                main.awardGivePanel.show(summon_everyone_res.value, true);
                break;
            default:
                break;
        }
        showBtns();
    }

    public void logBack(JsonData msg)
    {
        // data.list maps hero uid to exchange count. Entries that match no current slot are
        // ignored.
        IDictionary d = msg["data"]["list"];
        foreach (System.Collections.DictionaryEntry kv in d)
        {
            for (int i = 0; i < newHeroList.Count; i++)
            {
                RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
                if (Convert.ToInt32(kv.Key) == item._info.uid)
                {
                    item.exchangeCount = Convert.ToInt32(kv.Value.ToString());
                    item.showLimitTxt();
                }
            }
        }
    }

    /// <summary>
    /// Mirrors OnEnable. goldBtn2 and the dialog button are unbound without an id. CancelInvoke()
    /// with no name stops both reduceTime and reduceActTime.
    /// </summary>
    void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Tavern_getinfo, infoCallBack);
            Socket.removeCallBack(CMD.Tavern_start, startCallBack);
            Socket.removeCallBack(CMD.Tavern_gift, giftBack);
            Socket.removeCallBack(CMD.Tavern_exchange, exchangeBack);
            Socket.removeCallBack(CMD.Tavern_getlog, logBack);

            //解绑招募引导
            main.gameGuide.unbind(coinBtn1, 80002);
            main.gameGuide.unbind(goldBtn1, 80003);
            main.gameGuide.unbind(returnBtn, 80005);
            main.gameGuide.unbind(goldBtn2);
            main.gameGuide.unbind(DiamondsDialog.okBtn.gameObject);

            Data.role.unbind("summon_soul", updateSummonSoul);
        }
        CancelInvoke();
    }

    /// <summary>
    /// Clears every slot, then fills slots from exchangeable heroes and refreshes prices, free
    /// counts, setting texts and reward buttons. The hero part runs only when at least one hero has
    /// can_exchange 1; otherwise slots stay empty and no log request or event countdown starts.
    /// </summary>
    void show()
    {
        for(int i = 0; i < newHeroList.Count; i++)
        {
            RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
            item.showInfo(null);
        }
        Hashtable ht = Cache.HeroList;
        heroList = new ArrayList();
        foreach (DictionaryEntry newHero in ht)
        {
            hero_info info = (hero_info)newHero.Value;
            if (info.can_exchange == 1)
            {
                heroList.Add(info);
            }
        }

        if (heroList.Count != 0)
        {
            // Bubble sort by ascending discount. Equal discounts are not swapped, so their
            // relative order from the Hashtable walk is kept. Example: 8, 5, 9 becomes 5, 8, 9
            // after the first pass.
            for (int i = 0; i < heroList.Count - 1; i++)
            {
                for (int j = 0; j < heroList.Count - i - 1; j++)
                {
                    if (((hero_info)heroList[j]).discount > ((hero_info)heroList[j + 1]).discount)
                    {
                        object temp = heroList[j + 1];
                        heroList[j + 1] = heroList[j];
                        heroList[j] = temp;
                    }
                }
            }
            string ids = string.Empty;
            Boolean isFirst = true;
            //英雄少于3个时，删除后面多余的item，限定3个item
            if (newHeroList.Count >= 3)
            {
                switch (heroList.Count)
                {
                    case 0:
                        newHeroList.RemoveRange(0, 3);
                        break;
                    case 1:
                        newHeroList.RemoveRange(1, 2);
                        break;
                    case 2:
                        newHeroList.RemoveRange(2, 1);
                        break;
                    default:
                        break;
                }
            }
            for (int i = 0; i < heroList.Count; i++)
            {
                hero_info info = (hero_info)heroList[i];
                // Only the first three heroes fill slots, but every exchangeable hero's uid is
                // added to ids for the log request.
                if (i < 3)
                {
                    RecuitNewHeroItem item = (RecuitNewHeroItem)newHeroList[i];
                    item.showInfo(info);
                }
                if (isFirst)
                {
                    ids = info.uid.ToString();
                    isFirst = false;
                }
                else
                {
                    ids = ids + "," + info.uid.ToString();
                }
            }

            // newHero1 holds the lowest-discount hero. The marker shows when no name is saved yet
            // or when the saved name differs, and the current name is saved in both cases.
            if (newHero1._info != null)
            {
                if (!ES2.Exists("UserInfo.txt?tag=newhero"))
                {
                    ES2.Save(newHero1._info.name, "UserInfo.txt?tag=newhero");
                    tipNum.show(1, true);
                }
                else
                {
                    string storedName = ES2.Load<string>("UserInfo.txt?tag=newhero");
                    if (storedName != newHero1._info.name)
                    {
                        tipNum.show(1, true);
                        ES2.Save(newHero1._info.name, "UserInfo.txt?tag=newhero");
                    }
                }
            }
            JsonData json = new JsonData();
            json["ids"] = ids;

            Socket.Send(CMD.Tavern_getlog, json);
            

            // Cancelling first keeps repeated show() calls from stacking timers. The countdown is
            // drawn at once, then every second.
            CancelInvoke("reduceActTime");
            reduceActTime();
            InvokeRepeating("reduceActTime", 1, 1);
        }

        checkTip1Txt();
        checkTip2Txt();
        // pointTxt shows how many of the item parsed from info1.req_1 are in the bag.
        ItemInfo item1 = ResInfo.str2item(info1.req_1);

        pointTxt.text = Data.bag.getItemCount(item1.sysid) + "个";

        // [00ff00] and [-] are NGUI colour tags around the count.
        if (Data.call.freenum_1 > 0)
        {
            freeTxt.text = "免费：[00ff00]" + Data.call.freenum_1 +"[-]次";
        }
        else
        {
            freeTxt.text = "每日凌晨更新免费次数";            
        }
        if (Data.call.freenum_2 > 0)
        {
            cdTxt.text = "免费：[00ff00]" + Data.call.freenum_2 + "[-]次";
        }
        else
        {
            // Same restart pattern as the event countdown, used only while no type-2 free summon
            // remains.
            CancelInvoke("reduceTime");
            reduceTime();
            InvokeRepeating("reduceTime", 1, 1);
        }
        summonSoulTxt.text = Data.role.summon_soul.ToString();

        // Settings are reloaded on every show(). startCallBack, exchangeBack and giftBack depend
        // on these fields being set.
        summon_normal_res = (setting_info)Cache.SettingInfo["summon_normal_res"];
        summon_pro_res = (setting_info)Cache.SettingInfo["summon_pro_res"];
        getSoul1Txt.text = summon_normal_res.value.Substring(14);
        getSoul2Txt.text = summon_pro_res.value.Substring(14);
        summon_login_daily_res = (setting_info)Cache.SettingInfo["summon_login_daily_res"];
        summon_login_weekend_res = (setting_info)Cache.SettingInfo["summon_login_weekend_res"];
        summon_charge_res = (setting_info)Cache.SettingInfo["summon_charge_res"];
        summon_everyone_res = (setting_info)Cache.SettingInfo["summon_everyone_res"];
        summon_everyone_req_num = (setting_info)Cache.SettingInfo["summon_everyone_req_num"];

        dailyTxt.text = summon_login_daily_res.value.Substring(14);
        weekendTxt.text = summon_login_weekend_res.value.Substring(14);
        chargeTxt.text = summon_charge_res.value.Substring(14);
        allTxt.text = summon_everyone_res.value.Substring(14);
        // Progress text in the form current/required, for example 7/15.
        allDescTxt.text = "当前" + Data.call.all_num + "/" + summon_everyone_req_num.value;

        showBtns();
    }

    private void showBtns()
    {
        // Each reward's claimed marker is the child named getTxt under that reward's label.
        showBtn(dailyBtn, dailyTxt.transform.Find("getTxt").gameObject, Data.call.daily);
        showBtn(weekendBtn, weekendTxt.transform.Find("getTxt").gameObject, Data.call.weekend);
        showBtn(chargeBtn, chargeTxt.transform.Find("getTxt").gameObject, Data.call.charge);
        showBtn(allBtn, allTxt.transform.Find("getTxt").gameObject, Data.call.all);
    }

    /// <summary>
    /// type 0 is unavailable, 1 is claimable and 2 is claimed. In state 0 allBtn is hidden in
    /// favour of its progress text, and chargeBtn shows the go-to-recharge button. State 2 hides
    /// the button and shows getTxt. Any other value changes nothing.
    /// </summary>
    private void showBtn(UIButton btn, GameObject getTxt, int type)
    {
        switch (type)
        {
            case 0:
                btn.gameObject.SetActive(true);
                btn.isEnabled = false;
                getTxt.SetActive(false);
                if (btn == allBtn)
                {
                    btn.gameObject.SetActive(false);
                    allDescTxt.gameObject.SetActive(true);
                }
                else if (btn == chargeBtn)
                {
                    toChargeBtn.SetActive(true);
                }
                break;
            case 1:
                btn.gameObject.SetActive(true);
                btn.isEnabled = true;
                getTxt.SetActive(false);
                if (btn == allBtn)
                {
                    allDescTxt.gameObject.SetActive(false);
                }
                else if (btn == chargeBtn)
                {
                    toChargeBtn.SetActive(false);
                }
                break;
            case 2:
                btn.gameObject.SetActive(false);
                btn.isEnabled = false;
                if (btn == allBtn)
                {
                    allDescTxt.gameObject.SetActive(false);
                }
                else if (btn == chargeBtn)
                {
                    toChargeBtn.SetActive(false);
                }
                getTxt.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void checkTip2Txt()
    {
        // The tip shows only while fewer than 5 paid batch summons are recorded.
        if (Data.call.num_2_10 < 5)
        {
            tipTxt.SetActive(true);
        }
        else
        {
            tipTxt.SetActive(false);
        }
        setting_info info = (setting_info)Cache.SettingInfo["summon_desc_2"];
        // summon_desc_2 holds day:quality pairs separated by semicolons. The first pair whose day
        // is beyond server_day sets the sprite. Example: "3:4;7:5" with server_day 5 gives quality
        // 5. If no pair qualifies, the sprite is unchanged.
        string[] arrStr1 = StringUtil.Split(info.value, ";");
        for (int i = 0; i < arrStr1.Length; i++)
        {
            string[] arrStr2 = StringUtil.Split(arrStr1[i], ":");
            int day = Convert.ToInt32(arrStr2[0]);
            int quality = Convert.ToInt32(arrStr2[1]);
            if (Data.role.server_day < day)
            {
                showQuality(qualityG2, quality);
                break;
            }
        }
    }

    private void checkTip1Txt()
    {
        // Same day:quality rule as checkTip2Txt, using summon_desc_1 and qualityS2.
        setting_info info = (setting_info)Cache.SettingInfo["summon_desc_1"];
        string[] arrStr1 = StringUtil.Split(info.value, ";");
        for (int i = 0; i < arrStr1.Length; i++)
        {
            string[] arrStr2 = StringUtil.Split(arrStr1[i], ":");
            int day = Convert.ToInt32(arrStr2[0]);
            int quality = Convert.ToInt32(arrStr2[1]);
            if (Data.role.server_day < day)
            {
                showQuality(qualityS2, quality);
                break;
            }
        }
    }

    /// <summary>
    /// Qualities of 5 and above use an "s"-suffixed sprite name, for example 6 gives class6s. The
    /// two children are moved further apart as quality grows from 5 to 7. Above 7 the name is still
    /// set but the positions are unchanged.
    /// </summary>
    private void showQuality(UISprite sprite, int quality)
    {
        if (quality < 5)
        {
            sprite.spriteName = "class" + quality;
        }
        else
        {
            sprite.spriteName = "class" + quality + "s";
        }
        Transform quality1 = sprite.transform.Find("quality1");
        Transform quality3 = sprite.transform.Find("Sprite3");
        if (quality < 5)
        {
            quality1.localPosition = new Vector3(-47, 0, 0);
            quality3.localPosition = new Vector3(40, 0, 0);
        }
        else if(quality == 5)
        {
            quality1.localPosition = new Vector3(-57, 0, 0);
            quality3.localPosition = new Vector3(46, 0, 0);
        }
        else if( quality == 6)
        {
            quality1.localPosition = new Vector3(-67, 0, 0);
            quality3.localPosition = new Vector3(57, 0, 0);
        }
        else if(quality == 7)
        {
            quality1.localPosition = new Vector3(-77, 0, 0);
            quality3.localPosition = new Vector3(65, 0, 0);
        }
    }

    private void reduceTime()
    {
        // Counts down by decrementing expire once per call instead of reading a clock. Example:
        // expire 1000 and server_time 997 show 3, 2, then 1, and on the third call the gap reaches
        // 0, so the timer stops and the free-count text appears.
        cdTxt.text = "距下次免费" + StringUtil.timeFormat(Data.call.expire - Data.role.server_time, true, false);
        Data.call.expire--;
        if (Data.call.expire - Data.role.server_time <= 0)
        {
            CancelInvoke("reduceTime");
            cdTxt.text = "您有"+Data.call.freenum_2+"次免费招募机会";
        }
    }

    private void reduceActTime()
    {
        // With every slot trimmed away, the countdown shows the ended text.
        if (newHeroList.Count == 0)
        {
            actTimeTxt.text = "活动倒计时:[00FF00] 0天00时00分结束";
            return;
        }
        hero_info info = ((RecuitNewHeroItem)newHeroList[0])._info;
        //服务器的开服时间是减掉8个小时
        int openTime = ((Data.role.open_time + 8 * 3600) / (3600 * 24)) * 3600 * 24;
        int openTimeNew = openTime - 8 * 3600;

        // Event end is that midnight plus (server_day - 1) days plus exchange_day days, taken from
        // the first slot's hero. Example: midnight 835200, server_day 3 and exchange_day 2 give
        // 835200 + 172800 + 172800 = 1180800.
        int hideTime = openTimeNew + (info.server_day - 1) * 3600 * 24 + info.exchange_day * 3600 * 24;
        // Compared against local_time, not server_time. The last day or less is shown in red.
        int resultTime = hideTime - Data.role.local_time;
        if (resultTime <= 0)
        {
            actTimeTxt.text = "活动倒计时:[00FF00] 0天00时00分结束";
        }
        else if (resultTime <= 1 * 3600 * 24)
        {
            actTimeTxt.text = "活动倒计时:[FF0000] " + StringUtil.timeFormat(resultTime, true, true) + "结束";
        }
        else
        {
            actTimeTxt.text = "活动倒计时:[00FF00] " + StringUtil.timeFormat(resultTime, true, true) + "结束";
        }
    }
}
