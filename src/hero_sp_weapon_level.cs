/// <summary>
/// Plain record mixing public fields with auto-properties; reflection lists these two kinds
/// separately.
/// </summary>
public class hero_sp_weapon_level
{
    public int level;
    public int awake_level;
    public int effect_rate;
    public int num_5 { get; set; }
    public int coin_num_5 { get; set; }
}
