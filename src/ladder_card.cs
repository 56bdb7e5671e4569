/// <summary>
/// Holds an id, a name and an int debuff, without methods.
/// </summary>
public class ladder_card
{
    public int id;
    public string name;
    public int debuff;
}
