public class act_active_day
{
    public int id;
}
