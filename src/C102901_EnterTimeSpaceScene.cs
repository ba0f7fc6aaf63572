using HKNetCore;
using UnityEngine;

public class C102901_EnterTimeSpaceScene
{
    public static void parseData()
    {
        Vector3 _v;
        _v = new Vector3();
        // Three floats in x, y, z order give the entry position.
        _v.x = HKNetWorkMessageBack.ReadFloat();
        _v.y = HKNetWorkMessageBack.ReadFloat();
        _v.z = HKNetWorkMessageBack.ReadFloat();
        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().EnterMapCallBack(_v); 
    }
  
}
