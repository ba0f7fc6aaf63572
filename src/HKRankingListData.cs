/*
 * One row of a ranking list: player identity and online state, rank and ranked value, plus
 * mercenary, group and hunt fields. It holds data only.
 */
using UnityEngine;

public class HKRankingListData
{
    public HKRankingListDefine.Type rankType;
    public int Id;
    public string name;
    public int job;
    public int ranking;
    public int rankingValue;
    public bool onLine;
    public bool isShiLian;
    public int mercenID;
    public int mercenStar;
    public int mercenLevel;
    public int mercenFightValue;
    public string groupName;
    public int groupLevel;
    public int iconID;
    public int huntKillLevel;
    public int huntKillNum;
    public int huntIntegral;

    public HKRankingListData()
    {
    }
}
