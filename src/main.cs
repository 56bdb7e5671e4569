public class main
{
    public int id;
}
