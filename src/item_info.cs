/// <summary>
/// Plain record with no logic; id, loot_id and dungeon_id are strings while the other numeric
/// fields are ints defaulting to zero.
/// </summary>
public class item_info
{
    public string id;
    public string name;
    public int appraise;
    public int equip_type;
    public int type;
    public string loot_id;
    public int hero_compose_index;
    public string dungeon_id;
    public int use_level;
    public string equip_effect_base;
    public int effect_base;
    public string desc;
    public int kind;
}
