/*
 * Takes the server's next dice value for the current step and shifts the dice queue. The stored
 * next number becomes the current one, the new value becomes next, and then the in-game dice info
 * is refreshed.
 */
using UnityEngine;
using HKNetCore;

/// <summary>
/// 申请下次骰到的数
/// </summary>
public class C101603_ApplayNextDice : MonoBehaviour
{
    public static void parseData()
    {
        byte _preIndex = HKNetWorkMessageBack.ReadByte();
        byte _newNumber = HKNetWorkMessageBack.ReadByte();

        if (null == HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map)
        {
            HKDebug.Error(" 发生了奇怪的错误。联系Alex");
            return;
        }
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.Dice_666 = HKNetWorkMessageBack.ReadShort();
        
        // A reply whose index differs from the local current index belongs to an earlier step. It
        // has already updated Dice_666 above, but it leaves the dice numbers unchanged.
        if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentIndex != _preIndex)
        {
            HKDebug.Error("不是这一次的消息，如果多次打印此条联系Alex");
            HKDebug.Error("本地ID:"+ HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentIndex + " 远程ID:" + _preIndex);
            return;
        }

        HKDebug.Log("下个骰子数有了："+ _newNumber.ToString() +"666:"+ HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.Dice_666);

        // For example, with NextNumber 3 and a new value of 5, CurrentNumber becomes 3 and
        // NextNumber becomes 5.
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentNumber = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.NextNumber;
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.NextNumber = _newNumber;
        //游戏中更新骰子信息
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeGQTaskInfo();
    }
}
