public class ladder_card
{
    public int id;
}
