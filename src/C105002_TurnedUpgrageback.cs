/*
 * Handles a turned-form upgrade reply. It reads a count byte and one form item, then replaces or
 * adds that item in the hero's turned data. The pending finish callback, if any, is then told
 * whether the form's id changed, with the count as its second argument.
 */
using HKNetCore;
using System;

using UnityEngine;

/// <summary>
/// 形态升级
/// </summary>
public class C105002_TurnedUpgrageback
{
    public static void parseData()
    {
        HKDebug.LogOrange("强化返回");
        byte count = HKNetWorkMessageBack.ReadByte();

        HKTurnedData turnedData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData;

        HKTurnedDefine.HkTurnedItem data = new HKTurnedDefine.HkTurnedItem();
        data.turnedType = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
        data.id = HKNetWorkMessageBack.ReadShort();
        data.exp = HKNetWorkMessageBack.ReadInt();
        data.addGs = HKNetWorkMessageBack.ReadInt();
        data.IsOpen = true;

        // An existing form keeps its stored Index, since this message carries none, and its old
        // exp becomes lastExp. The callback gets true when the id changed and false when it is the
        // same. A form not yet stored is added and reports true. The callback is not cleared here,
        // unlike in the info and unlock handlers.
        if (turnedData.turnedItems.ContainsKey(data.turnedType))
        {
            data.Index = turnedData.turnedItems[data.turnedType].Index;

            data.lastExp = turnedData.turnedItems[data.turnedType].exp;

            //数据ID 不相同是升阶
            //ID相同
            if (turnedData.turnedItems[data.turnedType].id != data.id)
            {
                turnedData.turnedItems[data.turnedType] = data;
                if (turnedData.turnedInfoFinishUpdate != null)
                {
                    turnedData.turnedInfoFinishUpdate(true, count);
                }
            }
            else
            {
             

                turnedData.turnedItems[data.turnedType] = data;
                if (turnedData.turnedInfoFinishUpdate != null)
                {
                    turnedData.turnedInfoFinishUpdate(false, count);

                }
            }
        }
        else
        {
            turnedData.turnedItems.Add(data.turnedType, data);

            if (turnedData.turnedInfoFinishUpdate != null)
            {
                turnedData.turnedInfoFinishUpdate(true, count);
            }
        }
    }
}
