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
    public const string Role_getinfo = "Role.getinfo";
    public const string Gem_wake = "Gem.wake";
    public const string Gem_up = "Gem.up";
    public const string RoleWake_merge = "RoleWake.merge";
    public const string Collect_set = "Collect.set";
    public const string RoleMerge_hero = "RoleMerge.hero";
}
