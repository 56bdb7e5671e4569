public class new_equip_exchange
{
    public int id;
}
