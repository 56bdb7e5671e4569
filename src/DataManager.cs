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
    public ArrayList serverAllList = new ArrayList();
    public ArrayList serverSelfList = new ArrayList();
    public CallData call = new CallData();

    public void clearAllData()
    {
        role = new RoleData();
        bag = new BagData();
        hero = new HeroData();
        serverAllList.Clear();
        serverSelfList.Clear();
        call = new CallData();
    }

    /// <summary>
    /// The "change" that a reply or push carries: {"role": {field: value}, "bag": {sysid: num},
    /// "hero": {pid: hero}}.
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
            }
            else
            {
                hero.heroUpdate(msg["change"]["hero"]);
            }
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
