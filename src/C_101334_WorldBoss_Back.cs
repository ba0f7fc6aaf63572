/*
 * Builds the world boss result screen from one message: outcome, currency rewards, optional goods,
 * damage ranking and kill rewards, read in that order. The filled GradeInfo is then handed to
 * GradeShowManager.ShowWorldBoss.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_101334_WorldBoss_Back
{
    public static void parseData()
    {
        byte isSuccess = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();

        GradeInfo info = new GradeInfo();
        info.showGradeType = HKUIDefine.WindowType.GuildTeamWindow;
        // Outcome 1 maps to the win text and CombatResults 2, 0 to the failure text and 3, and any
        // other value to the timeout text and 4.
        info.winText = isSuccess == 1 ? "胜利" : isSuccess == 0 ? "失败" : "时间超时";
        info.CombatResults = isSuccess == 1 ? 2 : isSuccess == 0 ? 3 : 4;
        info.showMaxParticle = true;
        // Gold, diamond and guild money are read in this fixed order. AddAttrList keeps only
        // positive amounts, so zero rewards do not appear.
        AddAttrList(info.attrList, HKTreaSureDefine.TreaSureType.Gold, HKNetCore.HKNetWorkMessageBack.ReadInt());
        AddAttrList(info.attrList, HKTreaSureDefine.TreaSureType.Diamond, HKNetCore.HKNetWorkMessageBack.ReadInt());
        AddAttrList(info.attrList, HKTreaSureDefine.TreaSureType.GuildMoney, HKNetCore.HKNetWorkMessageBack.ReadInt());
        int goodsType = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int goodsId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int goodsCount = HKNetCore.HKNetWorkMessageBack.ReadByte();
        // Goods enter the list only with an id of 0 or more and a positive count.
        if(goodsId >= 0 && goodsCount > 0) info.goodsList.Add(goodsId, goodsCount);
        info.worldBossRankingCount = HKNetCore.HKNetWorkMessageBack.ReadByte();
        
        // Every field of an entry is read before the hurt check, so skipping leaves no half-read
        // entry, and later entries are still read before the kill reward count.
        for (int i = 0; i < info.worldBossRankingCount; i++)
        {
            int hurt = HKNetCore.HKNetWorkMessageBack.ReadInt();
            string name = HKNetCore.HKNetWorkMessageBack.ReadString();
            int ranking = HKNetCore.HKNetWorkMessageBack.ReadShort();
            if (hurt <= 0) continue;//没人打就跳过
            info.worldBossRankingList.Add(ranking.ToString());
            info.worldBossRankingList.Add(hurt.ToString());
            info.worldBossRankingList.Add(name);
        }
        // The count becomes the flat list length, three strings per kept entry (ranking, hurt,
        // name); e.g. 4 entries with one at 0 hurt give 9.
        info.worldBossRankingCount = info.worldBossRankingList.Count;

        info.worldBossKillRewardCount = HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < info.worldBossKillRewardCount; i++)
        {
            int monsterId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // The monster name comes from local data by id. The killer name is read from the
            // stream inside string.Format, after the id.
            string monsterName = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(monsterId).m_name_i18n;
            info.worldBossKillRewardList.Add(string.Format("[7eadb8]（[c7e8ef]{0}[-]击杀了[c7e8ef]{1}[-]，获得击杀奖励）", HKNetCore.HKNetWorkMessageBack.ReadString(),
                monsterName));
        }
        // Reset to the list length, one line per reward.
        info.worldBossKillRewardCount = info.worldBossKillRewardList.Count;

        GradeShowManager.ShowWorldBoss(info);
    }
    
    /// <summary>
    /// Adds num under type only when it is positive and returns the same dictionary; a type already
    /// present makes Dictionary.Add throw.
    /// </summary>
    private static Dictionary<HKTreaSureDefine.TreaSureType, int> AddAttrList(Dictionary<HKTreaSureDefine.TreaSureType, int> attrList, HKTreaSureDefine.TreaSureType type, int num)
    {
        if (num > 0)
        {
            attrList.Add(type, num );
        }

        return attrList;
    }

}
