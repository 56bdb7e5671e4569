public class mall
{
    public int rank;
}
