/*
 * Records one claimed star box. It reads the dungeon id as an int, updates the box data, then
 * broadcasts event 1085 carrying that id.
 */
using UnityEngine;
using HKNetCore;

public class C101115_InstanceStarBox_Back  {
    public static void parseData()
    {
        int instanceId = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>.GetInstance().UpdateData(instanceId);
        HKEventSystem.getInstance().broadcastEvent(1085, instanceId);
    }
}
