public class hero_sp_weapon_level
{
    public int level;
}
