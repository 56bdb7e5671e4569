/// <summary>
/// Plain record with no logic; every int reads zero and every string null until assigned, so fields
/// such as is_new and can_exchange start at zero.
/// </summary>
public class hero_info
{
    public int uid;
    public string name;
    public int appraise;
    public int weapon_type;
    public int is_better;
    public int is_new;
    public int can_exchange;
    public int server_day;
    public int exchange_day;
    public string model;
    public int sp_weapon_type;
    public int sp_weapon_icon;
    public string weapon;
    public int discount;
    public int king_limit;
    public int kind;
    public int comprehensive;
    public string skill;
}
