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
    public const string UnionWar_getinfo = "UnionWar.getinfo";
    public const string UnionWar_enterland = "UnionWar.enterland";
    public const string UnionWar_leaveland = "UnionWar.leaveland";
    public const string UnionWar_sync = "UnionWar.sync";
    public const string UnionWar_syncdouble = "UnionWar.syncdouble";
    public const string UnionWar_occupy = "UnionWar.occupy";
    public const string UnionWar_leave = "UnionWar.leave";
    public const string UnionWar_fire = "UnionWar.fire";
    public const string UnionWar_kill = "UnionWar.kill";
    public const string UnionWar_clearcd = "UnionWar.clearcd";
    public const string UnionWar_speed = "UnionWar.speed";
    public const string UnionWar_ahead = "UnionWar.ahead";
    public const string UnionWar_card = "UnionWar.card";
    public const string UnionWar_cardlog = "UnionWar.cardlog";
    public const string UnionWar_cardinfo = "UnionWar.cardinfo";
    public const string UnionWar_usecard = "UnionWar.usecard";
    public const string UnionWar_refresCard = "UnionWar.refresCard";
    public const string UnionWar_close = "UnionWar.close";
    public const string UnionWar_balance = "UnionWar.balance";
    public const string UnionWar_push = "UnionWar.push";
    public const string UnionWar_notify = "UnionWar.notify";
    public const string UnionWar_buyspeed = "UnionWar.buyspeed";
    public const string UnionWar_select = "UnionWar.select";
    public const string UnionWar_relation = "UnionWar.relation";
}
