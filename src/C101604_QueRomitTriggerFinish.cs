/*
 * Reads the triggered position, the trigger id, the dice value and the trigger's result string, in
 * that order, and passes them unchanged to the manager so it can show the rewards.
 */
using UnityEngine;
using HKNetCore;
/// <summary>
/// 回调触发器完成
/// </summary>
public class C101604_QueRomitTriggerFinish
{
    public static void parseData()
    {
        //本次触发物游戏所在的位置
        int _index = HKNetWorkMessageBack.ReadInt();
        //本次触发器的ID
        int _triggerId = HKNetWorkMessageBack.ReadInt();
        //骰子的值
        int _diceNum = HKNetWorkMessageBack.ReadInt();
        //触发器成功返回的参数
        string _str = HKNetWorkMessageBack.ReadString();

        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ShowRewardItems(_index, _triggerId, _diceNum, _str);
    }
}
