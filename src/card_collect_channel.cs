public class card_collect_channel
{
    public int id;
    public string channel;
}
