/// <summary>
/// Holds a set of string keys as public static fields, and each field's value spells its own name
/// exactly, so code can use a member instead of retyping the literal. The fields are neither const
/// nor readonly, so any code can reassign them at run time, and readers then see the new value. The
/// class has no methods and only holds these names.
/// </summary>
public class DiamondsTip
{
	/// <summary>
	/// Each value is compared as an exact string, so case and spelling must match wherever the key
	/// is used.
	/// </summary>
	public static string MerchantBuy = "MerchantBuy";
	public static string MerchantFresh = "MerchantFresh";
	public static string GoldDice = "GoldDice";
	public static string KeepBuy = "KeepBuy";
	public static string TavernFresh = "TavernFresh";
	public static string ArenaCD = "ArenaCD";
	/// <summary>
	/// CallPay and CallPay10 are separate keys; nothing here ties the suffixed one to the plain
	/// one.
	/// </summary>
	public static string CallPay = "CallPay";
	public static string CallPay10 = "CallPay10";
	/// <summary>
	/// The value keeps the field's own spelling, so any lookup by this key must use "Firend" as
	/// written.
	/// </summary>
	public static string FirendFightFresh = "FirendFightFresh";
	public static string SignIn = "SignIn";
	public static string ArenaBuy = "ArenaBuy";
	public static string MazeCD = "MazeCD";
	public static string MazeSearch = "MazeSearch";
	public static string MazeLight = "MazeLight";
	public static string MazeClear = "MazeClear";

	public static string LeagueWarMorale = "LeagueWarMorale";
	public static string LeagueWarClearCD = "LeagueWarClearCD";
	public static string LeagueDonate = "LeagueDonate";

	public static string LeagueDonate10 = "LeagueDonate10";



	public static string LeagueWarLife= "LeagueWarLife";

	public static string SevenDaysBuy = "SevenDaysBuy";

	public static string CatBuy= "CatBuy";

	public static string AddPayBuy= "AddPayBuy";

	public static string KnightMarketFresh= "KnightMarketFresh";
	public static string KnightDonate1= "KnightDonate1";
	public static string KnightDonate2= "KnightDonate2";
	public static string CatchupBuy = "CatchupBuy";
	public static string ActSpecialBuy = "ActSpecialBuy";
	public static string LandWarCD = "LandWarCD";

	public static string WitchChallengeBuy = "WitchChallengeBuy";
	public static string WitchPillageBuy1  = "WitchPillageBuy1";
	public static string WitchPillageBuy2  = "WitchPillageBuy2";

	public static string RoleChangeName  = "RoleChangeName";
	public static string RoleChangeLeague  = "RoleChangeLeague";

	public static string HeroLock = "HeroLock";

	public static string ActMallExchange = "ActMallExchange";
//活动指引
    public static string ActGuideBuy= "ActGuideBuy";
	// 卡牌探险
	public static string LuckCardExplore1  = "LuckCardExplore1";
	/// <summary>
	/// The numbered variants LuckCardExplore1 and LuckCardExplore2 are independent keys with no
	/// shared state.
	/// </summary>
	public static string LuckCardExplore2  = "LuckCardExplore2";
	public static string CardCollectSign = "CardCollectSign";
}
