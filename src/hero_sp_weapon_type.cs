/// <summary>
/// Plain record with no logic; type, name and desc are fields while the effect and req strings are
/// auto-properties, which reflection reports apart.
/// </summary>
public class hero_sp_weapon_type
{
    public int type;
    public string name;
    public string desc;
    public string effect_1 { get; set; }
    public string effect_2 { get; set; }
    public string effect_3 { get; set; }
    public string req_1 { get; set; }
    public string req_2 { get; set; }
    public string req_3 { get; set; }
}
