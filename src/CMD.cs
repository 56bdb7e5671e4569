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
    public const string UnionRace_getinfo = "UnionRace.getinfo";
    public const string UnionRace_getlist = "UnionRace.getlist";
    public const string UnionRace_auto = "UnionRace.auto";
    public const string UnionRace_save = "UnionRace.save";
    public const string UnionRace_agree = "UnionRace.agree";
    public const string UnionRace_getrewardlist = "UnionRace.getrewardlist";
    public const string UnionRace_reward = "UnionRace.reward";
    public const string Arena_combatlog = "Arena.combatlog";
    public const string Role_getinfo = "Role.getinfo";
    public const string Gem_wake = "Gem.wake";
    public const string Gem_up = "Gem.up";
    public const string RoleWake_merge = "RoleWake.merge";
    public const string Collect_set = "Collect.set";
    public const string RoleMerge_hero = "RoleMerge.hero";
    public const string Arena_getinfo = "Arena.getinfo";
    public const string Arena_fight = "Arena.fight";
    public const string Arena_refresh = "Arena.refresh";
    public const string Arena_box = "Arena.box";
    public const string Arena_reward = "Arena.reward";
    public const string Arena_getrank = "Arena.getrank";
    public const string Arena_new = "Arena.new";
    public const string Arena_getlog = "Arena.getlog";
    public const string Ladder_getinfo = "Ladder.getinfo";
    public const string Ladder_getrank = "Ladder.getrank";
    public const string Ladder_card = "Ladder.card";
    public const string Ladder_reward = "Ladder.reward";
    public const string Ladder_clearcd = "Ladder.clearcd";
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
    public const string Role_quick = "Role.quick";
    public const string ActActive_getinfo = "ActActive.getinfo";
    public const string ActActive_box = "ActActive.box";
    public const string ActActive_reward = "ActActive.reward";
    public const string Sign_start = "Sign.start";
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
    public const string LuckCard_getinfo = "LuckCard.getinfo";
    public const string LuckCard_wish = "LuckCard.wish";
    public const string LuckCard_shop = "LuckCard.shop";
    public const string LuckCard_search = "LuckCard.search";
    public const string LuckCard_notify = "LuckCard.notify";
}
