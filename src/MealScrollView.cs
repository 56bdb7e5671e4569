using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// The meal event's rows: a meal (type 1) is claimed between its hours, an online reward (type 2)
/// once today's minutes online reach its need. Each row shows its rewards as dish items.
/// </summary>
public class MealScrollView : DynamicScrollView
{
    public GameObject itemObject;

    private Hashtable rows = new Hashtable();

    public GameObject addItem(act_meal info)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject, itemObject);
        item.name = "meal" + info.id;
        rows[info.id] = item;
        label(item, "nameTxt").text = info.name;
        GameObject icons = item.transform.FindChild("icons").gameObject;
        foreach (ItemInfo res in ResInfo.str2itemList(info.res))
        {
            SmallIconItem icon = NGUITools.AddChild(icons).AddComponent<SmallIconItem>();
            icon.name = "icon" + icons.transform.childCount;
            icon.show(res);
        }
        icons.GetComponent<UIGrid>().Reposition();
        UIEventListener.Get(item.transform.FindChild("getBtn").gameObject).onClick = go =>
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            JsonData param = new JsonData();
            param["id"] = info.id;
            Socket.Send(CMD.ActMeal_reward, param);
        };
        showState(item, info);
        return item;
    }

    /// <summary>
    /// A minute more online: the rows may be claimed now.
    /// </summary>
    public void updateTime()
    {
        foreach (DictionaryEntry entry in rows)
        {
            showState((GameObject)entry.Value, (act_meal)Cache.ActMealList[entry.Key]);
        }
    }

    /// <summary>
    /// A row was claimed: an online reward gives way to the next one, when there is one.
    /// </summary>
    public void showUpdate(act_meal current, act_meal next)
    {
        Data.activity.mealInfo.getList.Add(current.id);
        GameObject item = (GameObject)rows[current.id];
        if (next != null)
        {
            rows.Remove(current.id);
            removeItem(item);
            addItem(next);
            Reposition();
        }
        else
        {
            showState(item, current);
        }
    }

    private void showState(GameObject item, act_meal info)
    {
        GameObject getBtn = item.transform.FindChild("getBtn").gameObject;
        GameObject getTxt = item.transform.FindChild("getTxt").gameObject;
        bool got = Data.activity.checkMealGet(info.id);
        bool can;
        if (info.type == 1)
        {
            int hour = StringUtil.ConvertIntDateTime(Data.role.local_time).Hour;
            can = hour >= info.start_hour && hour < info.end_hour;
            label(item, "timeTxt").text = string.Format("{0:00}:00-{1:00}:00", info.start_hour, info.end_hour);
        }
        else
        {
            can = Data.activity.mealInfo.online >= info.online;
            label(item, "timeTxt").text = string.Format("在线{0}/{1}分钟", Math.Min(Data.activity.mealInfo.online, info.online), info.online);
        }
        getBtn.SetActive(!got);
        getBtn.GetComponent<UIButton>().isEnabled = can;
        getTxt.SetActive(got);
        label(item, "getTxt").text = "已领取";
    }

    private UILabel label(GameObject item, string name)
    {
        return item.transform.FindChild(name).GetComponent<UILabel>();
    }
}
