/// <summary>
/// Single int id record with no logic.
/// </summary>
public class hero_awake_skill_level
{
    public int id;
}
