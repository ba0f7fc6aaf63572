/*
 * Reads the boss hit points and, only while the trial scene is loaded, writes them to the shenfu
 * data.
 */
using HKNetCore;
public class C_101506_UpdateBossHP
{
    public static void parseData()
    {
        int hp = HKNetWorkMessageBack.ReadInt();
        //boss生命同步
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_ShiLianZhiDi")
            return;
        HKScene_ShiLianZhiDi.shenfu.Data.hp = hp;
    }
}
