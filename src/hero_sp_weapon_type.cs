public class hero_sp_weapon_type
{
    public int type;
}
