/*
 * Reads an int, a short, an int and another int, widens all four into one list in that order, and
 * broadcasts it as event 0x410.
 */
using System.Collections.Generic;

public class C101210_MercenUpdatePreview_Back
{
    // Methods
    public static void parseData()
    {
        List<int> list = new List<int>();
        int firstValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int secondValue = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int thirdValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int fourthValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
        list.Add(firstValue);
        list.Add(secondValue);
        list.Add(thirdValue);
        list.Add(fourthValue);
        HKEventSystem.getInstance().broadcastEvent(0x410, list);
    }
}
