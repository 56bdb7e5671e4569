using System.Text.RegularExpressions;

public class Skill_info
{
    public int id;
    public string name;
    public int icon;
    public int appraise;
    /// <summary>
    /// The effect text; each {formula} in it is worked out with the skill's level and the hero's atk.
    /// </summary>
    public string desc;
    /// <summary>
    /// The awakening (wake_level) that activates the skill.
    /// </summary>
    public int wake;
    public static Expression.Formula fm;

    public string skillDesc(int level, int atk)
    {
        return Regex.Replace(desc, @"\{([^}]*)\}", m =>
            fm.Evaluate(m.Groups[1].Value.Replace("level", level.ToString()).Replace("atk", atk.ToString())).ToString("0.#"));
    }
}
