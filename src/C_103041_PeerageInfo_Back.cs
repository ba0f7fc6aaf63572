/*
 * Passes the peerage type and the can-level-up flag, as read, to HKPeerageManager.OnInfoBack.
 */
using UnityEngine;

public class C_103041_PeerageInfo_Back
{
    public static void parseData()
    {
        int peerageTypeInt = HKNetCore.HKNetWorkMessageBack.ReadInt();
        bool isCanLevelUp = HKNetCore.HKNetWorkMessageBack.ReadBool();

        HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance().OnInfoBack(peerageTypeInt, isCanLevelUp);
    }
}
