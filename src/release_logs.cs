/// <summary>
/// Carries just an int id, with no logic.
/// </summary>
public class release_logs
{
    public int id;
}
