/*
 * Reads one int id and passes it to HKRiftNetData.RiftHandleApplyDefenseBack.
 */
using UnityEngine;
public class C_104004_RiftHandleApplyDefense_Back
{
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().RiftHandleApplyDefenseBack(id);
    }
}
