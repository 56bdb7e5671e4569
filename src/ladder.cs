public class ladder
{
    public int ladder_rank;
}
