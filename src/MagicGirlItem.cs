/*
 * Drives one witch card: show fills its art and power label and swaps between one challenge button
 * and two pillage buttons, and onClick turns a press into a server request. Before sending, a
 * press checks whether attempts (level 1) or challenge books (levels 2 and 3) run short. If they
 * do, it checks the 100-purchase cap, prices the shortfall from the buy table and opens a diamond
 * confirmation to buy it. needTip must run first, since it sets showType, which CaculateGold and
 * showTip both read.
 */
using UnityEngine;
using LitJson;

public class MagicGirlItem : BaseMonoBehaviour
{
    public GameObject pillageSign;
    public GameObject challengeBtn1;
    public GameObject pillageBtn1;
    public GameObject pillageBtn2;
    public UILabel cpiTxt;
    public UISprite nameSp;
    public UITexture girl;

    /// <summary>
    /// Card level, 1 to 3, set by show. It picks the resource that is checked (attempts for 1, book
    /// 2 or 3 otherwise) and is the "level" sent to the server.
    /// </summary>
    private int _level;
    /// <summary>
    /// Kind of shortfall that needTip found: 1 for attempts, 2 for books, 3 for both. It keeps its
    /// last value when needTip finds nothing short.
    /// </summary>
    private int showType;
    /// <summary>
    /// Total diamond price of the current shortfall, summed by CaculateGold and shown in the
    /// dialog.
    /// </summary>
    private long all;
    /// <summary>
    /// Attempts to buy, set by CaculateGold.
    /// </summary>
    private int needBuyNum1;
    /// <summary>
    /// Books to buy, set by CaculateGold.
    /// </summary>
    private int needBuyNum2;

    public void Awake()
    {
        // All three buttons share onClick, which tells them apart by reference.
        UIEventListener.Get(challengeBtn1).onClick = onClick;
        UIEventListener.Get(pillageBtn1).onClick = onClick;
        UIEventListener.Get(pillageBtn2).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == challengeBtn1)
        {
            // A challenge needs 1 unit. When short, a priced purchase dialog opens instead of a
            // request. If CheckNumCanBuy refuses, it has already shown a tip, so the press just
            // ends.
            if (needTip(_level, 1))
            {
                if (CheckNumCanBuy(1, _level))
                {
                    CaculateGold(_level, 1);
                    // Tag "1" makes the panel's buy handler resend a challenge at this level once
                    // the purchase reply arrives.
                    this.showTip("1", DiamondsTip.WitchChallengeBuy, _level);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Enough on hand, so the challenge is sent at once and the reply reaches the
                // panel's fire callback.
                JsonData param = new JsonData();
                param["level"] = _level;
                Socket.Send(CMD.ActMagicalGirl_fire, param, null);
            }
        }
        else if (go == pillageBtn1)
        {
            if (needTip(_level, 1))
            {
                // The cap check uses the action's unit count (1 here), compared with purchases
                // already made.
                if (CheckNumCanBuy(1, _level))
                {
                    CaculateGold(_level, 1);
                    // Tag "2" resends a single pillage (batch 0) after the purchase.
                    this.showTip("2", DiamondsTip.WitchPillageBuy1, _level);
                }
                else
                {
                    return;
                }
            }
            else
            {
                JsonData param = new JsonData();
                param["level"] = _level;
                param["batch"] = 0;
                Socket.Send(CMD.ActMagicalGirl_pillage, param, null);
            }
        }
        else if (go == pillageBtn2)
        {
            // A batch pillage needs 10 units, so a player holding 4 falls short by 6.
            if (needTip(_level, 10))
            {
                if (CheckNumCanBuy(10, _level))
                {
                    CaculateGold(_level, 10);
                    // Tag "3" resends a batch pillage (batch 1) after the purchase.
                    this.showTip("3", DiamondsTip.WitchPillageBuy2, _level);
                }
                else
                {
                    return;
                }
            }
            else
            {
                JsonData param = new JsonData();
                param["level"] = _level;
                param["batch"] = 1;
                Socket.Send(CMD.ActMagicalGirl_pillage, param, null);
            }
        }
    }

    /// <summary>
    /// Builds the confirmation text for showType and, on confirm, sends the buy requests. from is
    /// the action tag and type the card level; they are joined as "from:type", e.g. "2:3", which
    /// the panel splits on ':' to resend the action. When the dialog's check flag comes back true,
    /// Data.addDiamondsTip records diamonsTip.
    /// </summary>
    public void showTip(string from, string diamonsTip, int type)
    {
        if (showType == 1)
        {
            DiamondsDialog.show("提示", "需要[FF3BFF]" + all + "[-]彩钻(只消耗彩钻)购买[00FF00]" + needBuyNum1 + "[-]魔女次数才能继续, 是否补足?", Data.checkDiamondsTip(diamonsTip), (boo, check) =>
            {
                if (boo)
                {
                    JsonData param = new JsonData();
                    // Buy level 1 always means attempts, whatever card asked.
                    param["level"] = 1;
                    param["num"] = needBuyNum1;
                    param["from"] = from + ":" + type;
                    Socket.Send(CMD.ActMagicalGirl_buy, param, null);
                    if (check)
                    {
                        Data.addDiamondsTip(diamonsTip);
                    }
                }
            }, null);
        }
        else if (showType == 2)
        {
            string str = string.Empty;
            // Chooses the book name for levels 2 and 3; any other level leaves the name empty.
            if (type == 2)
            {
                str = "资深挑战书";
            }
            else if (type == 3)
            {
                str = "传说挑战书";
            }
            DiamondsDialog.show("提示", "需要[FF3BFF]" + all + "[-]彩钻(只消耗彩钻)购买[00FF00]" + needBuyNum2 + "[-]" + str + "才能继续, 是否补足?", Data.checkDiamondsTip(diamonsTip), (boo, check) =>
            {
                if (boo)
                {
                    JsonData param = new JsonData();
                    // For books, the buy level is the card level, 2 or 3, matching the bag item
                    // suffix.
                    param["level"] = type;
                    param["num"] = needBuyNum2;
                    param["from"] = from + ":" + type;
                    Socket.Send(CMD.ActMagicalGirl_buy, param, null);
                    if (check)
                    {
                        Data.addDiamondsTip(diamonsTip);
                    }
                }
            }, null);
        }
        else if (showType == 3)
        {
            string str = string.Empty;
            if (type == 2)
            {
                str = "资深挑战书";
            }
            else if (type == 3)
            {
                str = "传说挑战书";
            }
            DiamondsDialog.show("提示", "需要[FF3BFF]" + all + "[-]彩钻(只消耗彩钻)购买[00FF00]" + needBuyNum1 + "[-]魔女次数和[00FF00]" + needBuyNum2 + "[-]" + str + "才能继续, 是否补足?", Data.checkDiamondsTip(diamonsTip), (boo, check) =>
            {
                if (boo)
                {
                    JsonData param = new JsonData();
                    param["level"] = 1;
                    param["num"] = needBuyNum1;
                    // The attempts purchase carries an empty tag so the panel does not resend on
                    // its reply. Only the book purchase carries the tag, so the action is resent
                    // once.
                    param["from"] = "";
                    Socket.Send(CMD.ActMagicalGirl_buy, param, null);
                    JsonData param1 = new JsonData();
                    param1["level"] = type;
                    param1["num"] = needBuyNum2;
                    param1["from"] = from + ":" + type;
                    Socket.Send(CMD.ActMagicalGirl_buy, param1, null);
                    if (check)
                    {
                        Data.addDiamondsTip(diamonsTip);
                    }
                }
            }, null);
        }
    }

    public void show(int level, string npc, bool canPillage)
    {
        _level = level;
        nameSp.spriteName = "witchword" + level;
        // npc must be numeric text, or Convert.ToInt32 throws; the number is the key into
        // MonsterTeamList.
        monster_team monster = Cache.MonsterTeamList[System.Convert.ToInt32(npc)];
        cpiTxt.text = monster.cpi.ToString();
        // The texture name joins "witchnpc" with the activity type, so every card shows the same
        // art within one activity.
        Res.showUIbgTexture(girl, string.Format("{0}{1}", "witchnpc", Data.activity.actMagicGirl.type));
        // When pillage is allowed, the sign and both pillage buttons appear and the challenge
        // button hides; otherwise the reverse.
        if (canPillage)
        {
            pillageSign.SetActive(true);
            pillageBtn1.SetActive(true);
            pillageBtn2.SetActive(true);
            challengeBtn1.SetActive(false);
        }
        else
        {
            pillageSign.SetActive(false);
            pillageBtn1.SetActive(false);
            pillageBtn2.SetActive(false);
            challengeBtn1.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true when fewer than num units are on hand (count &lt;= num - 1); type is the card
    /// level. Example: level 2, num 10, 7 books gives 7 &lt;= 9, so showType becomes 2 and true is
    /// returned. Other levels return false.
    /// </summary>
    public bool needTip(int type, int num)
    {
        bool boo = false;
        if (type == 1)
        {
            if (Data.activity.actMagicGirl.num <= num - 1)
            {
                showType = 1;
                boo = true;
            }
        }
        else if (type == 2 || type == 3)
        {
            string str = "magical_girl_book_2";
            if (type == 3)
            {
                str = "magical_girl_book_3";
            }
            if (Data.bag.getItemCount(str) <= num - 1)
            {
                showType = 2;
                boo = true;
            }
        }
        return boo;
    }

    /// <summary>
    /// Prices the shortfall per purchase index. buyList[key] counts purchases already made, and the
    /// next ones are rows start+1 to start+end of ActMagicalGirlBuyList, whose req_1, req_2 and
    /// req_3 give each purchase's price.
    /// </summary>
    public void CaculateGold(int type, int num)
    {
        if (showType == 1)
        {
            int start = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
            // Example: 3 bought before, num 10, 4 attempts left: end = 6, rows 4 to 9 are summed,
            // needBuyNum1 = 6. With end <= 0 the loop never runs and the total is 0.
            int end = num - Data.activity.actMagicGirl.num;
            long tempResNum = 0;
            for (int i = start + 1; i <= start + end; ++i)
            {
                act_magical_girl_buy buy = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                ItemInfo tempItem = ResInfo.str2item(buy.req_1);
                tempResNum += tempItem.num;
            }
            all = tempResNum;
            needBuyNum1 = end;
        }
        else if (showType == 2)
        {
            // buyList is keyed by the level as a string, so "2" or "3" here.
            int start = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList[type.ToString()].ToString());
            int end = 0;
            if (type == 2)
            {
                end = num - Data.bag.getItemCount("magical_girl_book_2");
            }
            else if (type == 3)
            {
                end = num - Data.bag.getItemCount("magical_girl_book_3");
            }
            long tempResNum = 0;
            for (int i = start + 1; i <= start + end; ++i)
            {
                act_magical_girl_buy buy = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                if (type == 2)
                {
                    ItemInfo tempItem = ResInfo.str2item(buy.req_2);
                    tempResNum += tempItem.num;
                }
                else if (type == 3)
                {
                    ItemInfo tempItem = ResInfo.str2item(buy.req_3);
                    tempResNum += tempItem.num;
                }
            }
            all = tempResNum;
            needBuyNum2 = end;
        }
        else if (showType == 3)
        {
            // Both prices are computed as in the two branches above and added into one total.
            int start1 = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
            int end1 = num - Data.activity.actMagicGirl.num;
            long tempResNum1 = 0;
            for (int i = start1 + 1; i <= start1 + end1; ++i)
            {
                act_magical_girl_buy buy = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                ItemInfo tempItem = ResInfo.str2item(buy.req_1);
                tempResNum1 += tempItem.num;
            }

            int start2 = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList[type.ToString()].ToString());
            int end2 = 0;
            if (type == 2)
            {
                end2 = num - Data.bag.getItemCount("magical_girl_book_2");
            }
            else if (type == 3)
            {
                end2 = num - Data.bag.getItemCount("magical_girl_book_3");
            }
            long tempResNum2 = 0;
            for (int i = start2 + 1; i <= start2 + end2; ++i)
            {
                act_magical_girl_buy buy = (act_magical_girl_buy)Cache.ActMagicalGirlBuyList[i];
                if (type == 2)
                {
                    ItemInfo tempItem = ResInfo.str2item(buy.req_2);
                    tempResNum2 += tempItem.num;
                }
                else if (type == 3)
                {
                    ItemInfo tempItem = ResInfo.str2item(buy.req_3);
                    tempResNum2 += tempItem.num;
                }
            }
            all = tempResNum1 + tempResNum2;
            needBuyNum1 = end1;
            needBuyNum2 = end2;
        }
    }

    /// <summary>
    /// Purchases of each kind are capped at 100. Only the key matching type is tested: with 95
    /// bought, buyNum 10 gives 105 &gt; 100, so a red tip shows and false is returned; buyNum 5
    /// passes.
    /// </summary>
    public bool CheckNumCanBuy(int buyNum, int type)
    {
        // All three keys are read whatever the type, so buyList must hold "1", "2" and "3".
        int num1 = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
        int num2 = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["2"].ToString());
        int num3 = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList["3"].ToString());
        if (num1 + buyNum > 100 && type == 1)
        {
            Tip.show("[FF0000]魔女挑战购买次数已达上线", 20);
            return false;
        }
        if (num2 + buyNum > 100 && type == 2)
        {
            Tip.show("[FF0000]资深挑战书购买次数已达上线", 20);
            return false;
        }
        if (num3 + buyNum > 100 && type == 3)
        {
            Tip.show("[FF0000]传说挑战书购买次数已达上线", 20);
            return false;
        }
        return true;
    }
}
