/*
 * In the trial scene, clears mercenary targets before running the manager's reconnection step;
 * outside the scene the message is ignored.
 */
using HKNetCore;
public class C_101509_ShiLianReconnection
{
    public static void parseData()
    {
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_ShiLianZhiDi")
            return;
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ClearMercenTarget();
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Reconnection();
    }
}
