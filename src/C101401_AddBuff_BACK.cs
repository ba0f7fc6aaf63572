/*
 * Adds one buff to a sprite: the buff id and level are looked up in the local buff table, the
 * extra fields are read, and the result goes to the team list data together with its duration.
 */
using UnityEngine;
using HKNetCore;

public class C101401_AddBuff_BACK
{
    public static void parseData()
    {
        //spriteId
        //addBuffId int
        //addBuffLevel byte

        HKSpriteDefine.ServerSpriteType serverType = (HKSpriteDefine.ServerSpriteType)HKNetWorkMessageBack.ReadByte();
        int spriteId = HKNetWorkMessageBack.ReadInt();
        int addBuffId = HKNetWorkMessageBack.ReadInt();
        byte addBuffLevel = HKNetWorkMessageBack.ReadByte();
        HKBuffData data = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(addBuffId, addBuffLevel);
        if (data == null)
        {
            HKDebug.LogBlue("服务器返回的 id=" + addBuffId + " level=" + addBuffLevel + "不存在");
            return;
        }
        
        int costTime = 0;
        // The message layout depends on the table entry: only a time_type of 3 has a duration int
        // on the wire, and otherwise the duration stays 0.
        if (data.time_type == 3)//需要服务器额外传入
        {
            costTime = HKNetWorkMessageBack.ReadInt();
        }
        HKDebug.Log(string.Format("101401服务器返回，spriteId：{0}添加的buffid:{1},bufflevel:{2}，持续时间：{3}", spriteId, addBuffId, addBuffLevel, costTime));
		string parmas = HKNetWorkMessageBack.ReadString();
		if (!string.IsNullOrEmpty(parmas))
		{
			data.parmams = parmas;
		}
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().AddHeroBuff(serverType, spriteId, data, costTime);
    }
}
