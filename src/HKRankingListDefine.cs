using System;
using UnityEngine;

/// <summary>
/// 排行榜相关界面公共数据
/// </summary>
public class HKRankingListDefine
{
    public HKRankingListDefine()
    {
    }

    /// <summary>
    /// 排行榜类型
    /// </summary>
    public enum Type
    {
        None,
        Level,              //等级排行榜
        FightValue,         //战斗力排行榜
        Mercen,             //佣兵排行榜
        Group,              //军团排行榜
        ShiLianPuTong,      //试炼普通
        ShiLianJingYing,    //试炼精英
        ShiLianYingXiong,   //试炼英雄
        HuntKill,           //猎杀排行榜
    }
}
