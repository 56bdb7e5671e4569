public class main_event
{
    public int id;
}
