/*
 * A byte-counted list of item id and amount pairs is read, and each pair becomes an item entry
 * whose model is looked up in the item data manager. The batch is then shown in the get-item
 * window. If that window is already open, the batch is queued on its repeat list instead of
 * replacing what it shows. An empty list opens nothing.
 */
using System.Collections.Generic;
using HKNetCore;
using LitJson;

using jaldatec.events;

public class C100514_Chest_Open_Back
{
	public static void parseData()
	{
        int itemCount = HKNetWorkMessageBack.ReadByte();
        int itemModelId;
        int itemNum;
        List<HKItemDataL> gotItemList = new List<HKItemDataL>();

        for (int i = 0; i < itemCount; i++)
        {
            itemModelId = HKNetWorkMessageBack.ReadInt();
            // Amounts arrive as shorts and are widened to int.
            itemNum = HKNetWorkMessageBack.ReadShort();
            HKItemDataL item = new HKItemDataL();
            item.itemModelId = itemModelId;
            item.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemModelId);
            item.num = itemNum;
            gotItemList.Add(item);
        }

        if (gotItemList.Count > 0)
        {
            // The window is fetched before IsOpen is checked. The same instance is then either
            // opened and filled, or given the batch to queue.
            HKGetItemWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, true);
            if (!win.IsOpen)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.GetItemWindow, false);
                win.SetItems(gotItemList);
            }
            else
            {
                win.repeatDataList.Add(gotItemList);
            }
        }
	}	
}
