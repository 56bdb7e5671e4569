public class pay_info
{
    public int id;
}
