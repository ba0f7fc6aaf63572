/*
 * Reads a player id and a count byte. The rebirth is applied only when CommonTools.IsInRift is
 * true; otherwise the message is read and dropped.
 */
using UnityEngine;
public class C_104016_RiftReborn_Back
{
    public static void parseData()
    {
        int playerID = HKNetCore.HKNetWorkMessageBack.ReadInt();
        //复活次数 
        int num = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKDebug.Log(string.Format("104016时空裂隙复活这id：{0}，复活次数：{1}", playerID, num), "g");
        if (CommonTools.IsInRift())
        {
            HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().PlayerReborn(playerID,num);
        }   
    }
}
