/*
 * Loads the list of claimed star boxes: a short count, then that many int dungeon ids. Each id is
 * passed to UpdateData, and no event is broadcast.
 */
using UnityEngine;
using HKNetCore;

public class C101116_HasGetInstanceStarBox_Back  {
    public static void parseData()
    {
        int num = HKNetWorkMessageBack.ReadShort();
        for (int i = 0; i < num; i++)
        {
            int instanceId = HKNetWorkMessageBack.ReadInt();
            HKSingletonMonoBehaviour<HKInstanceStarsBoxNetDataManager>.GetInstance().UpdateData(instanceId);
        }
    }
}
