/// <summary>
/// Holds an int id and an int server_day; no behavior.
/// </summary>
public class chat_robot
{
    public int id;
    public int server_day;
}
