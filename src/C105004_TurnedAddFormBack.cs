/*
 * Handles unlocking a turned form. It reads the form's slot index, type, id, exp and addGs value
 * and stores them in the hero's turned data by type. It then fires and clears any pending finish
 * callback with false and 0. Finally it opens the unlock window, filled with the model data for
 * the form's id.
 */
using System;
using System.Linq;

using HKNetCore;

public class C105004_TurnedAddFormBack
{
    public static void parseData()
    {
        HKTurnedData turnedData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData;

        HKTurnedDefine.HkTurnedItem data = new HKTurnedDefine.HkTurnedItem();

        // Unlike in the info reply, the index comes first here; a wire value of 0 gives Index -1
        // and a closed form.
        data.Index = HKNetWorkMessageBack.ReadByte() - 1;
        data.IsOpen = data.Index == -1 ? false : true;
        data.turnedType = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
        data.id = HKNetWorkMessageBack.ReadShort();
        data.exp = HKNetWorkMessageBack.ReadInt();
        data.addGs = HKNetWorkMessageBack.ReadInt();

        if (turnedData.turnedItems.ContainsKey(data.turnedType))
        {
            turnedData.turnedItems[data.turnedType] = data;
        }
        else
        {
            turnedData.turnedItems.Add(data.turnedType, data);
        }

        HKDebug.Log("解锁一个形态：" + data.turnedType + "索引:" + data.Index, "灵魂双生");

        if (turnedData.turnedInfoFinishUpdate != null)
        {
            turnedData.turnedInfoFinishUpdate(false, 0);
            turnedData.turnedInfoFinishUpdate = null;
        }

        //解锁一个形态
        HKUITurnedModelUnLockWindow unlockWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().
            OpenWindow<HKUITurnedModelUnLockWindow>(HKUIDefine.WindowType.TurnedModelOpenWindow);

        unlockWindow.currentData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(data.id);
        unlockWindow.OnUpdateInfo();
    }

}
