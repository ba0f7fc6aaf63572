namespace HKJingJiChang1V1Define
{
    /// <summary>
    /// 1v1竞技场界面状态
    /// </summary>
    public enum HKSingleFightingUIState
    {
        Menu,           //主菜单
        Matching,       //匹配中
        Matched,        //匹配成功
        RankingList,    //排行榜
        RankingReward,  //排行奖励
    }
}
