/*
 * Parses reward and cost strings. str2info reads one "sysid:num[:prams]" entry, and str2item
 * copies it into an ItemInfo. str2itemList splits on ';' and skips empty entries, and str2text
 * turns the list into one display line.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One entry of a reward or cost string "sysid:num;sysid:num".
/// </summary>
public class ResInfo
{
    public string sysid;
    public int num;
    public string prams;

    public static ResInfo str2info(string str)
    {
        string[] parts = StringUtil.Split(str, ":");
        ResInfo info = new ResInfo();
        info.sysid = parts[0];
        // A missing count means 1, so "abc" gives sysid "abc" and num 1, and a third part goes to
        // prams. A non-numeric count makes Convert.ToInt32 throw.
        info.num = parts.Length > 1 ? Convert.ToInt32(parts[1]) : 1;
        info.prams = parts.Length > 2 ? parts[2] : null;
        return info;
    }

    public static ItemInfo str2item(string str)
    {
        ResInfo res = str2info(str);
        ItemInfo item = new ItemInfo();
        item.sysid = res.sysid;
        item.num = res.num;
        item.prams = res.prams;
        return item;
    }

    public static List<ItemInfo> str2itemList(string str)
    {
        List<ItemInfo> list = new List<ItemInfo>();
        foreach (string entry in StringUtil.Split(str, ";"))
        {
            if (entry.Length > 0)
                list.Add(str2item(entry));
        }
        return list;
    }

    /// <summary>
    /// A reward string "sysid:num;..." as the items' coloured names and counts.
    /// </summary>
    public static string str2text(string str)
    {
        string text = "";
        foreach (ItemInfo item in str2itemList(str))
            text += ItemConstants.getColorNameByQuality(item) + "x" + item.num + " ";
        // Trim drops the space left after the last item.
        return text.Trim();
    }
}
