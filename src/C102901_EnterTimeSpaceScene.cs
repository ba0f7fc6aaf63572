/*
 * Reads the entry point as three floats, x then y then z, and hands it to the world boss manager's
 * map entry callback.
 */
using HKNetCore;
using UnityEngine;

public class C102901_EnterTimeSpaceScene
{
    public static void parseData()
    {
        Vector3 _enterPoint;
        _enterPoint = new Vector3();
        _enterPoint.x = HKNetWorkMessageBack.ReadFloat();
        _enterPoint.y = HKNetWorkMessageBack.ReadFloat();
        _enterPoint.z = HKNetWorkMessageBack.ReadFloat();
        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().EnterMapCallBack(_enterPoint); 
    }
  
}
