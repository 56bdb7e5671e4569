/*
 * Static helpers that turn hero quality, class, weapon type, type and sex numbers into display
 * text, sprite-style names and colours. They also parse an effect string and look up heroes by id.
 * Localised text comes from the GameManager singleton's Language.GetString, with keys built by
 * appending the number to a prefix. Frame, tray, ring and grade names join getQualityStr's colour
 * word to a fixed suffix. Coloured names are built by ItemConstants, and id lookups read
 * CacheData.Instance.HeroList.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroConstants
{
    /// <summary>
    /// The key is the prefix plus the number, e.g. quality 5 gives "Hero.Quality.5"; string.Empty
    /// is passed as the second argument.
    /// </summary>
    public static string getHeroRarityByQuality(int quality)
    {
        return (UnitySingleton<GameManager>.Instance.Language.GetString("Hero.Quality." + quality, string.Empty));
    }

    public static string getHeroQualityColorName(int quality)
    {
        return (UnitySingleton<GameManager>.Instance.Language.GetString("Hero.Color." + quality, string.Empty));
    }

    /// <summary>
    /// getQualityStr falls back to White outside 1–8, so quality 9 yields "Ordinary Frame", the
    /// same as quality 1.
    /// </summary>
    public static string getQualityBG(int quality)
    {
        return getQualityStr(quality) + " Frame";
    }

    public static string getQualityPan(int quality)
    {
        return getQualityStr(quality) + " Tray";
    }

    public static string getBoxNameByQuality(int quality)
    {
        return ItemConstants.getBoxNameByQuality(quality);
    }

    public static string getQualityRing(int quality)
    {
        return getQualityStr(quality) + " Magic";
    }

    public static string getQualityGradeUp(int quality)
    {
        return getQualityStr(quality) + " Ring";
    }

    public static string getMajor(hero_info info)
    {
        return getMajor(info.weapon_type);
    }

    /// <summary>
    /// No range check: type 2 gives "type2", and a negative type gives e.g. "type-1".
    /// </summary>
    public static string getMajor(int type)
    {
        return "type" + type;
    }

    /// <summary>
    /// When is_better is 1, appraise 3 and 4 both give "class3s". In every other case the label is
    /// appraise plus "s" when is_better is 1, e.g. appraise 2 better gives "class2s" and appraise 4
    /// not better gives "class4".
    /// </summary>
    public static string getClassStr(hero_info info)
    {
        string tStar = (info.is_better == 1 ? "s" : string.Empty);
        if (info.appraise == 3 || info.appraise == 4)
        {
            if (info.is_better == 1)
            {
                return "class" + 3 + tStar;
            }
        }
        return "class" + info.appraise + tStar;
    }

    /// <summary>
    /// Qualities 1–8 map to ItemConstants colour words; 0, negatives and anything above 8 return
    /// White.
    /// </summary>
    public static string getQualityStr(int quality)
    {
        switch (quality)
        {
            case 1:
                return (ItemConstants.White);
            case 2:
                return (ItemConstants.Green);
            case 3:
                return (ItemConstants.Blue);
            case 4:
                return (ItemConstants.Violet);
            case 5:
                return (ItemConstants.Orange);
            case 6:
                return (ItemConstants.Red);
            case 7:
                return ItemConstants.Golden;
            case 8:
                return ItemConstants.DarkGolden;
        }
        return (ItemConstants.White);
    }

    /// <summary>
    /// Each channel is a 0–255 byte divided by 255 into the 0–1 range Color expects, e.g. 234/255 ≈
    /// 0.918, and alpha is left at its default of 1. Quality 5 and every value other than 6–8 give
    /// the same orange.
    /// </summary>
    public static Color getHeroColor(int quality)
    {
        Color tColor;
        switch (quality)
        {
            case 5:
                tColor = new Color(234f / 255f, 172f / 255f, 79f / 255f);
                break;
            case 6:
                tColor = new Color(255f / 255f, 92f / 255f, 92f / 255f);
                break;
            case 7:
                tColor = new Color(255f / 255f, 236f / 255f, 82f / 255f);
                break;
            case 8:
                tColor = new Color(253f / 255f, 143f / 255f, 182f / 255f);
                break;
                
            default:
                tColor = new Color(234f / 255f, 172f / 255f, 79f / 255f);
                break;
        }

        return tColor;
    }

    public static string getHeroName(string name, int quality)
    {
        return ItemConstants.getColorNameByQuality(name, quality);
    }

    public static string getHeroName(hero_info info)
    {
        // A hero's appraise value is used as the quality that picks the name colour.
        return ItemConstants.getColorNameByQuality(info.name, info.appraise);
    }

    public static string getHeroName(HeroInfo info)
    {
        return ItemConstants.getColorNameByQuality(info.name, info.baseInfo.appraise);
    }

    /// <summary>
    /// The type selects one of five class labels for 1–5. Any other value
    /// returns an empty string.
    /// </summary>
    public static string getTypeStr(int type)
    {
        switch (type)
        {
            case 1:
                return ("刺客");
            case 2:
                return ("弓手");
            case 3:
                return ("法师");
            case 4:
                return ("战士");
            case 5:
                return ("医者");
            default:
                return (string.Empty);
        }
    }

    /// <summary>
    /// Only 0, 1 and 2 have labels; any other value returns an empty string.
    /// </summary>
    public static string getSexStr(int sex)
    {
        switch (sex)
        {
            case 0:
                return "女性";
            case 1:
                return "男性";
            case 2:
                return "未知";
        }
        return (string.Empty);
    }

    /// <summary>
    /// Parses text such as "a:1;b:2" by splitting on ';' and then each part on ':'. The key is the
    /// localised name for "Equip.prop." plus the first piece, and the value is the raw second
    /// piece. Dictionary.Add throws if two parts localise to the same text. A part with fewer than
    /// two pieces throws IndexOutOfRangeException at item[1].
    /// </summary>
    public static Dictionary<string, string> getFightEffect(string value)
    {
        string[] infoArray = StringUtil.Split(value, ";");
        Dictionary<string, string> tDictionary = new Dictionary<string, string>();
        for (int i = 0; i < infoArray.Length; i++)
        {
            string[] item = StringUtil.Split(infoArray[i], ":");
            tDictionary.Add(UnitySingleton<GameManager>.Instance.Language.GetString("Equip.prop." + item[0], string.Empty), item[1]);
        }
        return tDictionary;
    }

    public static hero_info getHeroInfo(int id)
    {
        // Reads the shared cache entry for this id and casts it to hero_info.
        return (hero_info)CacheData.Instance.HeroList[id];
    }

    public static hero_info[] getHeroArray(string str)
    {
        // string.Split keeps empty entries, so a trailing comma gives an empty piece, and
        // Convert.ToInt32 throws FormatException on it or on any non-numeric piece. For "3,7", the
        // result holds two heroes in that order.
        string[] ids = str.Split(",".ToCharArray());
        hero_info[] infos = new hero_info[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            infos[i] = getHeroInfo(System.Convert.ToInt32(ids[i]));
        }
        return infos;
    }
}
