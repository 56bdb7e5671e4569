public class pay_info
{
    public int id;
    public string name;
    public int price;
}
