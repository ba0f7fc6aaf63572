using UnityEngine;
using HKNetCore;
/// <summary>
/// 101601 返回
/// </summary>
public class C101601_ApplayEnterQueRomit
{
    public static void parseData()
    {
        // Passed through unchanged; 0 enter, 1 refused, 2 cleared, 3 dropped.
        byte _state = HKNetWorkMessageBack.ReadByte();//0.可以进入 1.不能进入 2.副本通关 3.掉线过
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().OnGetCityInfo_Back(_state);
    }
}
