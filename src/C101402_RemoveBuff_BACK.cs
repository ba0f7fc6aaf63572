/*
 * Reads the sprite type, sprite id, buff id and buff level of a removed buff and passes them
 * unchanged to the team list data's RemoveHeroBuff; no table lookup is done here.
 */
using UnityEngine;
using HKNetCore;

public class C101402_RemoveBuff_BACK
{
    public static void parseData()
    {
        HKSpriteDefine.ServerSpriteType serverType = (HKSpriteDefine.ServerSpriteType)HKNetWorkMessageBack.ReadByte();
        int spriteId = HKNetWorkMessageBack.ReadInt();
        int removeBuffId = HKNetWorkMessageBack.ReadInt();
        byte removeBuffLevel = HKNetWorkMessageBack.ReadByte();
        HKDebug.Log(string.Format("-101402服务器通知移除一个buff，spriteId：{0}添加的buffid:{1},bufflevel:{2}", spriteId, removeBuffId, removeBuffLevel));
        HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().RemoveHeroBuff(serverType, spriteId, removeBuffId, removeBuffLevel);
    }
}
