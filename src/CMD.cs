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
    public const string Chat_send = "Chat.send";
    public const string Chat_logs = "Chat.logs";
    public const string Chat_msg = "Chat.msg";
    public const string Chat_all = "Chat.all";
    public const string Chat_getredpacket = "Chat.getredpacket";
    public const string Chat_sendredpacket = "Chat.sendredpacket";
    public const string Chat_recvredpacket = "Chat.recvredpacket";
    public const string Friend_addFriend = "Friend.addFriend";
    public const string Friend_addBlack = "Friend.addBlack";
    public const string Friend_online = "Friend.online";
    public const string Role_info = "Role.info";
    public const string Arena_combatlog = "Arena.combatlog";
}
