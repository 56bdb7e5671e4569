/// <summary>
/// Holds one int vip_level with no methods; unset it is zero.
/// </summary>
public class act_vip_reward
{
    public int vip_level;
}
