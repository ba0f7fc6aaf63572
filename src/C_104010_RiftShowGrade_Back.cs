/*
 * Reads a grade byte, stops the rift fight timer through CloseFightTime, then shows the grade with
 * GradeShowManager.ShowRift.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class C_104010_RiftShowGrade_Back
{
    /// <summary>
    /// 解析
    /// </summary>
    public static  void parseData()
    {
        int grade = HKNetCore.HKNetWorkMessageBack.ReadByte();

        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().CloseFightTime();//关闭时间计时器
        GradeShowManager.ShowRift(grade);
    }
}
