public class card_collect_list
{
    public int id;
}
