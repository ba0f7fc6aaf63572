using UnityEngine;
using HKNetCore;

/// <summary>
/// Reads the match-start result byte, always closes the waiting window, and tells the 1v1 manager
/// that matching began only when the result is 1.
/// </summary>
public class C_101301_StartMathTarget{
    public static void parseData ()
    {
        //开始匹配 成功后服务端发送另外一条消息
        byte result = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();
        if (result == 1)
        {
            HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().Matching_Back();
        }
    }
}
