/// <summary>
/// Plain record of an int id and five strings that stay null until assigned.
/// </summary>
public class card_collect_channel
{
    public int id;
    public string channel;
    public string icon;
    public string model;
    public string image;
    public string desc_2;
}
