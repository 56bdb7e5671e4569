/// <summary>
/// Holds one int id and nothing else; unset it reads zero.
/// </summary>
public class act_goblin_shop
{
    public int id;
}
