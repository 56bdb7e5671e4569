public class Skill_info
{
    public int id;
    public static Expression.Formula fm;
}
