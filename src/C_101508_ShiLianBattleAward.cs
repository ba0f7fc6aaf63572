/*
 * Handles the end of a trial battle: updates the stored best wave and entry count, then reacts
 * according to groupType when the trial scene is running.
 */
using System;
using HKNetCore;
public class C_101508_ShiLianBattleAward
{
    public static void parseData()
    {
        int shiLianId = HKNetWorkMessageBack.ReadByte();
        Byte groupType = HKNetWorkMessageBack.ReadByte();
        //返回的战斗到达的最大波数
        int maxGroup = HKNetWorkMessageBack.ReadShort();
        // isAdd, the result of updating the best wave for this trial id, is later passed to the
        // result screen.
        bool isAdd = HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeShilianMaxGroup(shiLianId, maxGroup);
        // All fields are read before the scene check, so the stored records update even outside
        // the trial scene.
        int plotId = HKNetWorkMessageBack.ReadInt();
        //故事书id
        int storyId = HKNetWorkMessageBack.ReadInt();
        //故事表id
        HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().AddEnterNum(HKNetWorkMessageBack.ReadByte());
        // 进入次数
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() != "HKScene_ShiLianZhiDi")
            return;
        // groupType 1 does nothing more, 2 broadcasts the death event, and any other value opens
        // the result screen with the trial id, the wave, and the story and plot ids.
        if (groupType == 1)
        {
            return;
        }
        else if (groupType == 2)
        {
            //主角死亡
            HKEventSystem.getInstance().broadcastEvent(EventIDDefine.SHILIAN_SHENFUDEAD);

        }
        else
        {
            //战斗失败：跳转界面
            GradeShowManager.ShowShilian(isAdd, shiLianId, maxGroup, storyId, plotId);

        }
    }
}
