/*
 * Handles leaving a dungeon. It writes the result fields (grade, entry count, gold, experience,
 * five bonus values and the optional best record) into the stage data created on entry. It then
 * records the clear with the chapter data manager, leaves the stage and syncs the side-dungeon
 * entry count.
 */
using UnityEngine;
using HKNetCore;

public class C101102_InstanceLeave
{
    //离开关卡.
    public static void parseData()
    {
        HKDebug.LogBlue("返回了");
        // Without the entry data, nothing is read from the message and no result is recorded.
        if (HKGuanQiaPlay.Instance.data == null)
        {
            HKDebug.LogOrange("校验失败，进入副本时的信息没了。");
            return;
        }
        var info = HKGuanQiaPlay.Instance.data;

        short instanceId = HKNetWorkMessageBack.ReadShort();
        byte grade = HKNetWorkMessageBack.ReadByte();
        byte enterTimes = HKNetWorkMessageBack.ReadByte();
        info.Grade = grade;
        info.EnterTimes = enterTimes;
        info.Coin = HKNetWorkMessageBack.ReadInt();
        info.Exp = HKNetWorkMessageBack.ReadInt();
        info.threeStarsTime = HKNetWorkMessageBack.ReadInt();

        // Flags are bytes, and only 1 means true; 0, 2 or any other value reads as false.
        info.newRecord = (HKNetWorkMessageBack.ReadByte()==1);

        info.suitAddGold = HKNetWorkMessageBack.ReadByte();
        info.suitAddExp = HKNetWorkMessageBack.ReadByte();
        info.queRomitBuffAddExp = HKNetWorkMessageBack.ReadByte();
        info.guildAddGold = HKNetWorkMessageBack.ReadByte();
        info.guildAddExp = HKNetWorkMessageBack.ReadByte();

        info.isHaveBestRecord = (HKNetWorkMessageBack.ReadByte() == 1);
        // The best-record name, guild name and short time are present on the wire only when this
        // flag is 1.
        if (info.isHaveBestRecord)
        {
            info.bestRecordRoleName = HKNetWorkMessageBack.ReadString();
            info.bestRecordGuildName = HKNetWorkMessageBack.ReadString();
            info.bestRecordTime = HKNetWorkMessageBack.ReadShort();
        }
        
        // Passes true as the open flag, so a cleared dungeon is stored as open together with its
        // new grade and entry count.
        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().UpdateFunBenData(instanceId, true, grade,enterTimes);

        HKDebug.LogBlue(string.Format("副本id:{0},评星:{1},进入次数：{2},三星评级时间规定:{3}", instanceId, grade,
            enterTimes,info.threeStarsTime));

        HKGuanQiaPlay.Instance.LeaveGuanQia(false);

        // Only dungeons already in the side-dungeon table get the new entry count.
        if (HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas.ContainsKey(instanceId))
        {
            HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas[instanceId].HasEnterTimes = enterTimes;
        }
    }
}
