/// <summary>
/// Plain record with no logic; the req_1 to req_3 and req_extra strings sit beside int step and
/// level bounds, none checked.
/// </summary>
public class new_equip_compose
{
    public int id;
    public int step;
    public int type;
    public string desc;
    public int start_level;
    public int end_level;
    public string req_1;
    public string req_2;
    public string req_3;
    public string req_extra;
    public string luck_desc;
}
