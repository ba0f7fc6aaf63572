/*
 * When this message arrives in the trial scene, shows a role tip suggesting endless mode;
 * elsewhere it does nothing.
 */
using HKNetCore;
public class C_101507_ShowEndlessTip
{
    public static void parseData()
    {
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_ShiLianZhiDi")
            return;
        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("建议开启无尽模式", false);
    }
}
