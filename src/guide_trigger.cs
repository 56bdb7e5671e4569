/// <summary>
/// Maps a string key to an int guide_id, with no lookup logic here.
/// </summary>
public class guide_trigger
{
    public string key;
    public int guide_id;
}
