public class new_equip_guide
{
    public int id;
}
