public class act_meal
{
    public int id;
}
