/*
 * Applies a skill release confirmed by the server, first checking the shared random sequence and
 * the manager's skill rules.
 */
using System;
using HKNetCore;
public class C_101510_ShiLianReleaseSkill
{
    public static void parseData()
    {

        // This check comes before any read, so outside the trial nothing in the message is
        // consumed.
        if (!CommonTools.IsInShilian())
        {
            return;
        }
        int id = HKNetWorkMessageBack.ReadByte();
        Byte type = HKNetWorkMessageBack.ReadByte();
        Byte cost = HKNetWorkMessageBack.ReadByte();
        HKDebug.Log(string.Format("101501释放技能：技能id：{0}，使用类型：{1}，消耗钻石使用技能次数：{2}", id, type == 0 ? "CD后" : "消耗钻石", cost), "g");
        short random = HKNetWorkMessageBack.ReadShort();
        // With the random seed option on, the client draws its own next short and must match the
        // server's value; on a mismatch the skill is not released.
        if (HKDevSystemConfig.RandomSeed)
        {
            short tmp = HKRandom.NextShort();
            if (random != tmp)
            {
                UnityEngine.Debug.LogError("101510释放技能，客户端随机数和服务器随机数不同");
                return;
            }
        }
        //如果前端点击钻石使用（则钻石需已被消耗），则无论服务端判定是否钻石使用成功，都需还原前端CD时间：【CD后才可使用】
        if (!HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().VerifyIsCanUseSkill(id, type, cost))
        {
            return;
        }
        // Type 1 means a diamond use, so the diamond-clear count is updated with cost before the
        // release.
        if (type == 1)
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeUseDiamondForClearCD(id, cost);
        }
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ReleaseShilianSkill(id);
    }
}
