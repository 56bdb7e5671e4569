/// <summary>
/// Carries only an int id, which defaults to zero.
/// </summary>
public class close_beta_reward
{
    public int id;
}
