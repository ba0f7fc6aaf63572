/*
 * Two equipment refining replies act on the equip magic window when it exists. The first reads a
 * result byte. On failure it resets the window to its current equipment and stops. On success it
 * reads the item guid and a counted list of properties, where each value's width depends on the
 * property's value type, and passes them to the window in an event tagged 100515. The save reply
 * reads no fields and only sends the window an event tagged 100516.
 */
using System;
using System.Collections.Generic;
using HKNetCore;
using LitJson;

using jaldatec.events;

//装备精炼
public class C100515_ItemRefinerly
{
    public static void parseData()
    {
        // A result of 0 means failure. The window is refreshed with its own equipData, and no
        // further fields are read.
        int result = HKNetWorkMessageBack.ReadByte();
        HKEquipMagicWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKEquipMagicWindow>(HKUIDefine.WindowType.EquipMagicWindow, false);
        if (result == 0)
        {
            if (win != null)
            {
                win.SetData(win.equipData, false);
            }
            return;
        }
        int itemGuid = HKNetWorkMessageBack.ReadInt();
        // A count of 0 reads nothing more and leaves the window untouched.
        int count = HKNetWorkMessageBack.ReadByte();
        {
            if (count > 0)
            {
                Dictionary<int, HKProperty> refinerlyProDic = new Dictionary<int, HKProperty>();
                for (int i = 0; i < count; i++)
                {
                    int index = HKNetWorkMessageBack.ReadByte();
                    int proKey = HKNetWorkMessageBack.ReadByte();
                    HKPropertyType proType = HKSpritePropertyDefine.GetPropertyType(proKey);
                    HKProperty prop = new HKProperty();
                    prop.propertyKey = proKey;
                    // Value type 1 reads an int, 2 reads a long and any other type reads a float.
                    // Taking the wrong branch would misalign every later field in the message.
                    if (proType.ValueType == 1)//int
                    {
                        prop.int_value = HKNetWorkMessageBack.ReadInt();
                    }
                    else if (proType.ValueType == 2)//long
                    {
                        prop.long_value = HKNetWorkMessageBack.ReadLong();
                    }
                    else//float
                    {
                        prop.float_value = HKNetWorkMessageBack.ReadFloat();
                    }
                    // Properties are keyed by the slot index from the message, and Dictionary.Add
                    // throws if an index repeats.
                    refinerlyProDic.Add(index, prop);
                    HKDebug.Log("洗炼属性 index = " + index + "   key = " + proKey + "   value =" + prop.strValue, "g");
                }
                if (win != null)
                {
                    // The window is looked up only once, before the reads. If it is null, the
                    // parsed properties are discarded.
                    win.RefinerlyItemDataBack(new BaseEvent(HKApplicationDefine.HKSystemEvent.RefinerlyItemDataBack, itemGuid, refinerlyProDic, 100515));
                }
            }
        }
    }
}
//装备精炼
public class C100516_RefinerlySave
{
    public static void parseData()
    {
        // 保存精炼装备属性
        HKEquipMagicWindow win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKEquipMagicWindow>(HKUIDefine.WindowType.EquipMagicWindow, false);
        if(win != null)
        {
            win.RefinerlyItemDataBack(new BaseEvent(HKApplicationDefine.HKSystemEvent.RefinerlyItemDataBack, 100516));
        }
    }
}
