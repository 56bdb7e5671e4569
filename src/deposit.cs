public class deposit
{
    public int id;
}
