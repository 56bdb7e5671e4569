/// <summary>
/// Maps item quality numbers 1–8 to colour words, hex colour codes and box or star names, and wraps
/// names in colour tags. HeroConstants builds its quality strings on these public fields. Colour
/// lookups return white for any value outside 1–8. getEquipTypeName turns an item's equip_type into
/// a localised slot name through GetString.
/// </summary>
public class ItemConstants
{
    public static string White = "Ordinary";
    public static string Green = "Green";
    public static string Blue = "Blue";
    public static string Violet = "Violet";
    public static string Orange = "Orange";
    public static string Red = "Red";
    public static string Golden = "Golden";
    public static string DarkGolden = "Razortail";
    private const string BoxStr = "Case";
    private const string StarStr = " Ring";

    public static string getBoxNameByQuality(int quality)
    {
        // Only 0 is remapped; negative values pass through, e.g. -1 gives "quality-1".
        quality = (quality == 0) ? 2 : quality; //宝箱最低为绿色盒子，即quality为2时对应的盒子
        return ("quality" + quality);
    }

    public static string getStarNameByQuality(int quality)
    {
        return ("star" + quality);
    }

    public static string getQualityColor(int quality)
    {
        switch (quality)
        {
            case 1: return "FFFFFF";
            case 2: return "01e402";
            case 3: return "00e4ff";
            case 4: return "d200ff";
            case 5: return "ff8c26";
            case 6: return "ff0808";
            case 7: return "ffc926";
            case 8: return "cfb035";
        }
        return "FFFFFF";
    }

    public static string getColorNameByQuality(string name, int quality)
    {
        // The name is wrapped between a hex colour tag and a closing "[-]", e.g. "Sword" at
        // quality 3 gives "[00e4ff]Sword[-]".
        return ("[" + getQualityColor(quality) + "]" + name + "[-]");
    }

    public static string getColorNameByQuality(ItemInfo info)
    {
        return getColorNameByQuality(info.baseInfo.name, info.baseInfo.appraise);
    }

    public static string getColorNameByQuality(item_info info)
    {
        return getColorNameByQuality(info.name, info.appraise);
    }

    public static string getEquipTypeName(ItemInfo info)
    {
        // Slots are tested in order and mapped to 0–9. An equip_type that matches none keeps 0,
        // the same key as a main-hand item.
        int type = 0;
        if (info.baseInfo.equip_type == ItemInfo.EquipMainhand) type = 0;
        else if (info.baseInfo.equip_type == ItemInfo.EquipOffhand) type = 1;
        else if (info.baseInfo.equip_type == ItemInfo.EquipChest) type = 2;
        else if (info.baseInfo.equip_type == ItemInfo.EquipLegs) type = 3;
        else if (info.baseInfo.equip_type == ItemInfo.EquipBelt) type = 4;
        else if (info.baseInfo.equip_type == ItemInfo.EquipBoots) type = 5;
        else if (info.baseInfo.equip_type == ItemInfo.EquipRing) type = 6;
        else if (info.baseInfo.equip_type == ItemInfo.EquipAmulet) type = 7;
        else if (info.baseInfo.equip_type == ItemInfo.EquipHelm) type = 8;
        else if (info.baseInfo.equip_type == ItemInfo.EquipGlove) type = 9;
        // The slot index is appended to the key, e.g. a ring gives "Bag.equipType.6".
        return UnitySingleton<GameManager>.Instance.Language.GetString("Bag.equipType." + type, string.Empty);
    }
}
