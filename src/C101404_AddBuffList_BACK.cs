/*
 * Adds several buffs to one sprite in a single message: a count byte, then an id, level, duration
 * and parameter string for each buff. Each buff is looked up in the local table and kept with its
 * duration, and both lists go to AddHeroBuffList together.
 */
using UnityEngine;
using HKNetCore;
using System.Collections.Generic;

public class C101404_AddBuffList_BACK
{
    public static void parseData()
    {
        //spriteType byte
        //spriteId int
        //buff数量 byte
        //addBuffId int
        //addBuffLevel byte
        //buff持续时间:int
        HKSpriteDefine.ServerSpriteType serverType = (HKSpriteDefine.ServerSpriteType)HKNetWorkMessageBack.ReadByte();
        int spriteId = HKNetWorkMessageBack.ReadInt();
        byte buffNumber = HKNetWorkMessageBack.ReadByte();
        // A byte can't be negative, so this only stops on a count of zero.
        if (buffNumber <= 0)
        {
            HKDebug.LogOrange("服务器通知我添加多个buff，但是buff的数量小于1，消息号101404");
            return;
        }
        List<HKBuffData> buffData = new List<HKBuffData>();
        int addBuffId = 0;
        byte addBuffLevel = 0;
        int costTime = 0;
        string parmas;
        List<int> timeList = new List<int>();
        for (int i = 0; i < buffNumber; i++)
        {
            // All four fields are read before the lookup, so a missing table entry skips only that
            // buff and does not shift later reads.
            addBuffId = HKNetWorkMessageBack.ReadInt();
            addBuffLevel = HKNetWorkMessageBack.ReadByte();
            costTime = HKNetWorkMessageBack.ReadInt();
			parmas = HKNetWorkMessageBack.ReadString();
            HKBuffData data = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(addBuffId, addBuffLevel);
            if (data == null)
            {
                HKDebug.LogBlue("服务器返回的 buffId=" + addBuffId + " buffLevel=" + addBuffLevel + "不存在");
                continue;
            }
            else
            {
                HKDebug.Log(string.Format("101404服务器返回，spriteId：{0}添加的buffid:{1},bufflevel:{2}，持续时间：{3}", spriteId, addBuffId, addBuffLevel, costTime));
				if (!string.IsNullOrEmpty(parmas)) data.parmams = parmas;
                buffData.Add(data);
                // buffData and timeList grow together, so index i in one matches index i in the
                // other; three buffs with the middle one unknown give two entries in each.
                timeList.Add(costTime);
            }
        }
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().AddHeroBuffList(serverType, spriteId, buffData, timeList);
    }
}
