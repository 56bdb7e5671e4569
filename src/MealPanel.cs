/*
 * Shows the meal activity list. On enable it registers reward and info callbacks, fills the
 * description once from a setting, requests info and clears Data.role.act_meal. An info reply
 * stores the data, rebuilds the list and starts a timer that adds 1 to mealInfo.online every 60
 * seconds and refreshes the list times. The list holds every type-1 entry active on the current
 * server day plus only the lowest-id unclaimed type-2 entry.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;

public class MealPanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public MealScrollView list;

    private setting_info act_meal_desc;

    void Awake()
    {
        
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActMeal_reward, onReward);
            Socket.addCallBack(CMD.ActMeal_getinfo, onInfo);

            if (act_meal_desc == null)
            {
                act_meal_desc = (setting_info)Cache.SettingInfo["act_meal_desc"];
                // Regex.Unescape turns escape sequences such as \n in the setting text into real
                // characters.
                descTxt.text = Regex.Unescape(act_meal_desc.value);
            }

            Socket.Send(CMD.ActMeal_getinfo, null, null);
            Data.role.act_meal = 0;
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            // Stops the online timer; it only runs when Socket is present.
            CancelInvoke();
            Socket.removeCallBack(CMD.ActMeal_reward, onReward);
            Socket.removeCallBack(CMD.ActMeal_getinfo, onInfo);
        }
    }

    void onInfo(JsonData msg)
    {
        Data.activity.initMeal(msg["data"]);
        
        CancelInvoke();
        // Lowered by one because the updateTime call right after adds one back, leaving the server
        // value shown at first.
        Data.activity.mealInfo.online--;
        show();
        updateTime();
        InvokeRepeating("updateTime", 60, 60);
    }

    void updateTime()
    {
        Data.activity.mealInfo.online++;
        list.updateTime();
    }

    void onReward(JsonData msg)
    {
        // Every entry is scanned with no early exit; the last entry with this id wins, and current
        // stays null when none matches.
        int id = System.Convert.ToInt32(msg["data"]["id"].ToString());
        Hashtable actMealList = Cache.ActMealList;
        act_meal current = null;
        foreach (DictionaryEntry entry in actMealList)
        {
            act_meal actM = (act_meal)entry.Value;
            if (actM.id == id)
            {
                current = actM;
            }
        }
        //下一个
        act_meal next = null;
        // For a type-2 entry the successor is the entry with id + 1; next stays null when none
        // exists.
        if (current != null && current.type == 2)
        {
            foreach (DictionaryEntry entry in actMealList)
            {
                act_meal actM = (act_meal)entry.Value;
                if (actM.id == (id + 1))
                {
                    next = actM;
                }
            }
        }
        // The claimed entry and its successor, or null for either, go to the list to update.
        list.showUpdate(current, next);
    }

    public void show()
    {
        Hashtable actMealList = Cache.ActMealList;
        list.removeItems();
        ArrayList onlineList = new ArrayList();
        foreach (DictionaryEntry entry in actMealList)
        {
            act_meal actM = (act_meal)entry.Value;
            // Only entries whose start_day to end_day range holds the current server day, ends
            // included, are listed.
            if (Data.role.server_day >= actM.start_day && Data.role.server_day <= actM.end_day)
            {
                if (actM.type == 1)
                {
                    list.addItem(actM);
                }
                else if (actM.type == 2)
                {
                    onlineList.Add(actM);
                }
            }
        }
        // Sorting by ascending id lets the loop below pick the earliest unclaimed type-2 entry,
        // then break so at most one is added.
        onlineList.Sort(new OrderCompare());
        for (int i = 0; i < onlineList.Count; i++)
        {
            act_meal temp = (act_meal)onlineList[i];
            if (!Data.activity.checkMealGet(temp.id))
            {
                list.addItem(temp);
                break;
            }
        }
        list.Reposition();
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
    }

    internal class OrderCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            act_meal a = (act_meal)x;
            act_meal b = (act_meal)y;
            // A negative difference places a before b, giving ascending id order.
            return a.id - b.id;
        }
    }
}
