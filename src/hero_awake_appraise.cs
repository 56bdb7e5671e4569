/// <summary>
/// Holds a single int appraise and nothing else.
/// </summary>
public class hero_awake_appraise
{
    public int appraise;
}
