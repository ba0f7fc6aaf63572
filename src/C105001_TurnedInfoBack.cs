/*
 * Handles the initial turned-form info. It reads a count of form items into the hero's turned
 * data, keyed by form type, so a repeated type overwrites the earlier entry. It then reads the
 * column unlock conditions into HKTurnManager's condition table the same way. A count of zero
 * replaces the item table with an empty one and reads nothing else, not even the condition list. A
 * pending finish callback runs once with true and is then cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HKNetCore;

/// <summary>
/// 初始化变身系统信息返回
/// </summary>
public class C105001_TurnedInfoBack
{
    public static void parseData()
    {
        byte count = HKNetWorkMessageBack.ReadByte();

        if (count > 0)
        {
            HKTurnedData turnedData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData;

            for (int i = 0; i < count; i++)
            {
                HKTurnedDefine.HkTurnedItem item = new HKTurnedDefine.HkTurnedItem();
                item.turnedType = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
                item.id = HKNetWorkMessageBack.ReadShort();
                item.exp = HKNetWorkMessageBack.ReadInt();
                // The wire index is one-based, with 0 meaning not placed. Byte 0 gives Index -1
                // and IsOpen false; byte 3 gives Index 2 and IsOpen true.
                item.Index = HKNetWorkMessageBack.ReadByte() - 1;
                item.IsOpen = item.Index == -1 ? false : true;
                item.addGs = HKNetWorkMessageBack.ReadInt();

                HKDebug.Log("形态" + item.turnedType + ":" + item.IsOpen + "Index:" + item.Index, "灵魂双生");

                // Checking ContainsKey first avoids Add throwing on a key already present, so
                // later replies refresh existing entries.
                if (turnedData.turnedItems.ContainsKey(item.turnedType))
                {
                    turnedData.turnedItems[item.turnedType] = item;
                }
                else
                {
                    turnedData.turnedItems.Add(item.turnedType, item);
                }
            }


            //解锁数据更新
            Dictionary<int, HKTurnedDefine.HkTurnedOpenCondition> conditonDic =
                HKTurnManager.GetInstance().data.turnedColumnConditions;

            byte conditionCount = HKNetWorkMessageBack.ReadByte();

            for (int i = 0; i < conditionCount; i++)
            {
                HKTurnedDefine.HkTurnedOpenCondition condition =
                    new HKTurnedDefine.HkTurnedOpenCondition();

                condition.ID = HKNetWorkMessageBack.ReadByte();
                condition.Des = HKNetWorkMessageBack.ReadString();

                if (conditonDic.ContainsKey(condition.ID))
                {
                    conditonDic[condition.ID] = condition;
                }
                else
                {
                    conditonDic.Add(condition.ID, condition);
                }
            }

            //返回多次的 在关闭升级界面的时候通知状态 获取变身技能信息
            if (turnedData.turnedInfoFinishUpdate != null)
            {
                // Clearing it after the call makes the callback fire for just one reply.
                turnedData.turnedInfoFinishUpdate(true, 0);
                turnedData.turnedInfoFinishUpdate = null;
            }
        }
        else
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems = new Dictionary<HKSpriteDefine.HKPlayerState, HKTurnedDefine.HkTurnedItem>();
        }
    }
}
