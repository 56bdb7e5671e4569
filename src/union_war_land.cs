public class union_war_land
{
    public int id;
}
