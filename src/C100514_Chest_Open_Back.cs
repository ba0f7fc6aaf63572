using System.Collections.Generic;
using HKNetCore;
using LitJson;

using jaldatec.events;

public class C100514_Chest_Open_Back
{
	public static void parseData()
	{
        int num = HKNetWorkMessageBack.ReadByte();
        int itemModelId;
        int itemNum;
        List<HKItemDataL> GetItemList = new List<HKItemDataL>();

        // The count is one byte, so at most 255 items per chest.
        for (int i = 0; i < num; i++)
        {
            itemModelId = HKNetWorkMessageBack.ReadInt();
            itemNum = HKNetWorkMessageBack.ReadShort();
            HKItemDataL item = new HKItemDataL();
            item.itemModelId = itemModelId;
            item.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemModelId);
            item.num = itemNum;
            GetItemList.Add(item);
        }

        if (GetItemList.Count > 0)
        {
            HKGetItemWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, true);
            // When the window is already showing, the new batch is queued instead of replacing
            // what is on screen.
            if (!win.IsOpen)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GetItemWindow, false);
                win.SetItems(GetItemList);
            }
            else
            {
                win.repeatDataList.Add(GetItemList);
            }
        }
	}	
}
