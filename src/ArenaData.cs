using System.Collections;
using LitJson;

/// <summary>
/// The arena (Data.arena): the arena and own rank, fights used today, the challengers, the daily
/// reward, the rank list and the replays.
/// </summary>
public class ArenaData : BaseData
{
    public int id;
    public int rank;
    public int last_rank;
    public int fight_num;
    public int box_num;
    public int luck;
    public int refresh;
    public int like;
    public JsonData members;
    public JsonData reward;
    public RewardInfo rewardInfo = new RewardInfo();
    public ArrayList membersList = new ArrayList();
    public ArrayList rankList = new ArrayList();
    public ArrayList logList = new ArrayList();

    public class PlayerInfo
    {
        public string id;
        public string role_name;
        public string mod;
        public int quality;
        public int level;
        public int cpi;
        public int rank;
    }

    /// <summary>
    /// Yesterday's reward: the rank it was given for (0: none) and whether it was taken.
    /// </summary>
    public class RewardInfo
    {
        public int rank;
        public int done;
    }

    public class ReplayList
    {
        public string combatid;
        public int win;
        public int oldrank;
        public int newrank;
        public string short_name;
        public string role_name;
        public int quality;
        public int level;
        public int time;
        public string mod;
    }

    /// <summary>
    /// Builds the challengers and the reward from the last reply; resetRank also forgets the rank
    /// shown before, as on a first show.
    /// </summary>
    public void init(bool resetRank)
    {
        if (resetRank)
            last_rank = 0;
        membersList = new ArrayList();
        for (int i = 0; members != null && i < members.Count; i++)
            membersList.Add(json2info<PlayerInfo>(members[i]));
        if (reward != null)
            rewardInfo = json2info<RewardInfo>(reward);
    }

    public void initRank(JsonData list)
    {
        rankList = new ArrayList();
        for (int i = 0; i < list.Count; i++)
            rankList.Add(json2info<PlayerInfo>(list[i]));
    }

    public void initLogs(JsonData list)
    {
        logList = new ArrayList();
        for (int i = 0; i < list.Count; i++)
            logList.Add(json2info<ReplayList>(list[i]));
    }

    /// <summary>
    /// Yesterday's reward can be taken when it was given for a rank and is not taken yet.
    /// </summary>
    public bool getCanReward()
    {
        return rewardInfo.rank != 0 && rewardInfo.done == 0;
    }
}
