/// <summary>
/// Socket commands as "Controller.method".
/// </summary>
public class CMD
{
    public const string Role_version = "Role.version";
    public const string Role_getUid = "Role.getUid";
    public const string Role_logins = "Role.logins";
    public const string Role_loginr = "Role.loginr";
    public const string Role_create = "Role.create";
    public const string Role_rename = "Role.rename";
    public const string Role_sign = "Role.sign";
    public const string Role_head = "Role.head";
    public const string League_change = "League.change";
    public const string League_changeinfo = "League.changeinfo";
    public const string Notice_getinfo = "Notice.getinfo";
    // forging and the tavern
    public const string RoleMerge_composeInfo = "RoleMerge.composeInfo";
    public const string RoleMerge_compose = "RoleMerge.compose";
    public const string RoleMerge_decompose = "RoleMerge.decompose";
    public const string RoleMerge_composeexchange = "RoleMerge.composeexchange";
    public const string RoleMerge_composebuy = "RoleMerge.composebuy";
    public const string RoleMerge_heroInfo = "RoleMerge.heroInfo";
    public const string RoleMerge_heroFlush = "RoleMerge.heroFlush";
    public const string RoleMerge_exchangeHero = "RoleMerge.exchangeHero";
    public const string RoleMerge_addNegotiate = "RoleMerge.addNegotiate";
    public const string RoleMerge_exchangeNegotiate = "RoleMerge.exchangeNegotiate";
    public const string RoleMerge_delNegotiate = "RoleMerge.delNegotiate";
    public const string RoleMerge_buyRoom = "RoleMerge.buyRoom";
}
