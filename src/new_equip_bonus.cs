public class new_equip_bonus
{
    public int id;
}
