public class item_info
{
    public string id;
    public string name;
    public int appraise;
    public int equip_type;
    public string desc;
}
