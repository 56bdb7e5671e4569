using UnityEngine;

/// <summary>
/// A nation's power stone on the nation war battlefield, which the other side strikes.
/// </summary>
public class LeagueWarStone : BaseMonoBehaviour
{
    public UISprite stone;
}
