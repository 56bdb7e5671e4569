using System.Collections;
using LitJson;

/// <summary>
/// The player's data from the server.
/// </summary>
public class DataManager : UnitySingleton<DataManager>
{
    public RoleData role = new RoleData();
    public BagData bag = new BagData();
    public HeroData hero = new HeroData();
    public KnightDuelData knightDuel = new KnightDuelData();
    public CollectData collect = new CollectData();
    public MysteryData mystery = new MysteryData();
    public MergyData mergy = new MergyData();
    public EquipData equip = new EquipData();
    public RecuitData recuit = new RecuitData();
    public ArrayList serverAllList = new ArrayList();
    public ArrayList serverSelfList = new ArrayList();
    public ArenaData arena = new ArenaData();
    public LadderData ladder = new LadderData();
    public ActivityData activity = new ActivityData();
    public SignInData signIn = new SignInData();
    public ChatData chat = new ChatData();
    public FirendData firend = new FirendData();
    public FirendFightData firendFight = new FirendFightData();
    public LandWarData landWar = new LandWarData();
    public AdventureData adventure = new AdventureData();
    public CallData call = new CallData();
    public MallData mall = new MallData();
    public LeagueData league = new LeagueData();

    public void clearAllData()
    {
        role = new RoleData();
        bag = new BagData();
        hero = new HeroData();
        knightDuel = new KnightDuelData();
        collect = new CollectData();
        mystery = new MysteryData();
        mergy = new MergyData();
        equip = new EquipData();
        recuit = new RecuitData();
        serverAllList.Clear();
        serverSelfList.Clear();
        arena = new ArenaData();
        ladder = new LadderData();
        activity = new ActivityData();
        signIn = new SignInData();
        chat = new ChatData();
        firend = new FirendData();
        firendFight = new FirendFightData();
        landWar = new LandWarData();
        adventure = new AdventureData();
        call = new CallData();
        mall = new MallData();
        league = new LeagueData();
    }

    /// <summary>
    /// The "change" that a reply or push carries: {"role": {field: value}, "bag": {sysid: num},
    /// "hero": {pid: hero}, "equip": {id: piece}, "recuit": {field: value}}.
    /// </summary>
    public void onChange(JsonData msg)
    {
        IDictionary change = msg["change"];
        if (change.Contains("role"))
            role.initData(msg["change"]["role"]);
        if (change.Contains("bag"))
            bag.itemUpdate(msg["change"]["bag"]);
        if (change.Contains("hero"))
        {
            if (hero.list == null)
            {
                hero.list = msg["change"]["hero"];
                hero.init();
                hero.Init = true;
            }
            else
            {
                hero.heroUpdate(msg["change"]["hero"]);
            }
        }
        if (change.Contains("equip"))
            bag.equipUpdate(msg["change"]["equip"]);
        if (change.Contains("recuit"))
        {
            foreach (string key in msg["change"]["recuit"].Keys)
                recuit.update(key, msg["change"]["recuit"][key]);
        }
    }

    public bool checkDiamondsTip(string key)
    {
        return ES2.Exists("UserInfo.txt?tag=diamondstip_" + key);
    }

    public void addDiamondsTip(string key)
    {
        ES2.Save(1, "UserInfo.txt?tag=diamondstip_" + key);
    }
}
