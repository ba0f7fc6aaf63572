using UnityEngine;
using HKNetCore;

/// <summary>
/// Writes the victory, loss and draw counts from the message, in that order, into the 1v1 manager's
/// existing data object, then asks the UI manager to update the matching window.
/// </summary>
public class C_101308_SingleFightingDataBack {

    public static void parseData()
    {
        // 献血对决作战数据返回
        HKJingJiChang1V1Define.HKSingleFightData figthData = HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().data;
        figthData.VictoryTimes =HKNetCore.HKNetWorkMessageBack.ReadInt();
        figthData.LostTimes = HKNetCore.HKNetWorkMessageBack.ReadInt();
        figthData.DrawnTimes = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
	}
}
