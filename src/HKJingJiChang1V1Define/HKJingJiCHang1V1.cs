/*
 * Plain data holders for the one-on-one arena: the player's own level, daily allowance,
 * win/draw/loss counts and points, a role's name, power and level, and one leaderboard row with
 * current and previous rank.
 */
namespace HKJingJiChang1V1Define
{
    public class HKSingleFightData
    {
        public int CurrentPvPLv;
        public int CanGetPerDay;
        public int VictoryTimes;
        public int LostTimes;
        public int CurrentPvpPoint;
        public int MaxPvpPoint;
        public int DrawnTimes;


    }
    public class RoelInfo
    {
        public string Name;
        public int Power;
        public int Level;

        public int occ;
    }
    public class RankingData
    {
        public int RankingIndex;
        public int LastRankingIndex;
        public string RoleName;
        /// <summary>
        /// Typed as HKSpriteDefine.HKPlayerState, whereas RoelInfo.occ is a plain int.
        /// </summary>
        public HKSpriteDefine.HKPlayerState occ;
        public int Level;
        public int CompetitivePoints;
        public int VictoryTimes;
        public int DrawTimes;
        public int LostTimes;
    }
}
