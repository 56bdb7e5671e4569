public class act_active_box
{
    public int id;
}
