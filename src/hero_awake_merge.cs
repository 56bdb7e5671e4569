public class hero_awake_merge
{
    public int id;
}
