public class hero_level_bonus
{
    public int id;
}
