public class league_godness_info
{
    public int id;
    public string name;
    // The skill text with {0} for its value; the value grows by value_add each level
    public string desc;
    public int value_add;

    public string skillDesc(int level)
    {
        return string.Format(desc, value_add * level);
    }
}
