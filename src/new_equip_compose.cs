public class new_equip_compose
{
    public int id;
}
