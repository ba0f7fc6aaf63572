/*
 * Resets entry counts in the chapter data manager; no fields are read from the message.
 */
using UnityEngine;

public class C101104_InstanceEnterNumClear  {
    /// <summary>
    /// 每日清理副本的进入次数  服务器会下发一条  101103 协议
    /// </summary>
    public static void parseData()
    {
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().ResetEnterNum();
    }
}
