/// <summary>
/// 秘境: the mystery realm's floors, as far as the stone crafting reads them.
/// </summary>
public class MysteryData : BaseData
{
    /// <summary>
    /// The highest floor cleared.
    /// </summary>
    public int maxid;

    /// <summary>
    /// The floor the realm opens at.
    /// </summary>
    public int id;
}
