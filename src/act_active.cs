public class act_active
{
    public int id;
}
