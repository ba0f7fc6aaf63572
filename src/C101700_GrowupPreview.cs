/*
 * Handles the forge upgrade preview. It writes gold, upgrade grade, experience and a fresh
 * attribute dictionary into the forge data manager and closes the waiting window. If the forge
 * window exists, it is then asked to show the preview.
 */
using System;
using UnityEngine;
using HKNetCore;

//强化预览返回.
public class C101700_GrowupPreview
{
    public static void parseData()
    {
        HKDebug.Log("强化预览返回", "g");
        //导回数据.
		HKForgeDataManager instance = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance ();

		instance.p_gold = HKNetWorkMessageBack.ReadInt ();
		instance.p_growup_grade = HKNetWorkMessageBack.ReadShort (); //强化等级.
		instance.p_exp = HKNetWorkMessageBack.ReadInt ();

		int attrNum = HKNetWorkMessageBack.ReadByte ();

        //==============初始化数据.===============
		instance.attrDict = new System.Collections.Generic.Dictionary<int, HKProperty> ();

		//循环属性相关.
		for (int i = 0; i < attrNum; i++) {
			HKProperty property = new HKProperty ();
			property.propertyKey = HKNetWorkMessageBack.ReadInt ();
			HKPropertyType propertyType = HKSpritePropertyDefine.GetPropertyType(property.propertyKey);

			// Each value's width comes from the key's property type: ValueType 1 reads an int, 2 a
			// long, 3 a float. The local property table must match the server's for the stream to
			// stay aligned.
			if (propertyType.ValueType == 1) {
				property.int_value = HKNetWorkMessageBack.ReadInt ();
			} else if (propertyType.ValueType == 2) {
				property.long_value = HKNetWorkMessageBack.ReadLong ();
			} else if (propertyType.ValueType == 3) {
				property.float_value = HKNetWorkMessageBack.ReadFloat ();
			}

			//加入字典.
			instance.attrDict.Add (property.propertyKey, property);
		}
        //==============end.===============

		//关闭.
		HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance ().closeWaittingWindow ();

		//处理UI.
		GameObject UIWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().GetWindow (HKUIDefine.WindowType.ForgeWindow, false);
		// If the forge window does not exist, only the UI refresh is skipped; the data is still
		// stored.
		if (UIWindow != null) {
			HKForgeWindow window = UIWindow.GetComponent<HKForgeWindow> ();
			window.SetGrowupPreview ();
		}
    }
}
