public class union_war_card
{
    public int id;
}
