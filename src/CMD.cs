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
    public const string Arena_getinfo = "Arena.getinfo";
    public const string Arena_fight = "Arena.fight";
    public const string Arena_refresh = "Arena.refresh";
    public const string Arena_box = "Arena.box";
    public const string Arena_reward = "Arena.reward";
    public const string Arena_getrank = "Arena.getrank";
    public const string Arena_new = "Arena.new";
    public const string Arena_getlog = "Arena.getlog";
    public const string Arena_combatlog = "Arena.combatlog";
    public const string Ladder_getinfo = "Ladder.getinfo";
    public const string Ladder_getrank = "Ladder.getrank";
    public const string Ladder_card = "Ladder.card";
    public const string Ladder_reward = "Ladder.reward";
    public const string Ladder_clearcd = "Ladder.clearcd";
}
