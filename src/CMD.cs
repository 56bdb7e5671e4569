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
    public const string RoleExplore_getlist = "RoleExplore.getlist";
    public const string RoleExplore_start = "RoleExplore.start";
    public const string RoleExplore_event = "RoleExplore.event";
    public const string Rich_event = "Rich.event";
    public const string Maze_run = "Maze.run";
}
