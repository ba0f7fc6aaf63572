using UnityEngine;
using HKNetCore;
 
/// <summary>
/// Reads the cancel result, always closes the waiting window, and tells the 1v1 manager that
/// matching was cancelled only when the result is 1.
/// </summary>
public class C_101307_CancelMatchingBack {

    public static void parseData()
    {
        byte result = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        if (result == 1)
        {
            HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().CancelMatching_Back();
        }
	}
}
