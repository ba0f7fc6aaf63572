/*
 * Parses a JSON list of window entries from the first parameter. For each entry it adds or removes
 * that window type from the UI manager's ban list, then opens or closes the window. Afterwards it
 * sets the sprite UI ban flag from the JSON and reports success through the callback.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.CymeRix.HKTest.test_Dalrodex.test_Trigger
{
public class Trigger_T_HideUI : NewTriggerBase
{

    private string Name = "隐藏游戏UI";

    public Trigger_T_HideUI()
    { }
    public override string GetName()
    {
        return Name;
    }


	public override void Executed ( GameObject target, Action<bool> callback )
	{
		WindowItems items = JsonMapper.ToObject<WindowItems>(Params[0]);
		// On a null result it logs an error and returns without ever invoking the callback.
		if (items == null)
		{
			HKDebug.Error("机关 " + target.name + "中的HideUI事件没有重新设置","HKDEBUG");
			return;
		}
		foreach ( var item in items.items )
		{
			// The ban state for an entry is set before that same entry is opened or closed.
			if ( item.Ban )
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(item.type);
			}
			else
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(item.type);
			}

			if ( item.Open )
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(item.type,false);
			}
			else
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(item.type);
			}
		}
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan = items.xuetiaoBan;
		callback(true);
	}
    /// <summary>
    /// This is the shape of the JSON in Params[0]. The field names must match the JSON keys for
    /// JsonMapper to fill them.
    /// </summary>
    [Serializable]
    class WindowItems
    {
        public bool xuetiaoBan = false;
        public List<WindowItem> items = new List<WindowItem>();
        public WindowItems()
        {
        }
    }
    [Serializable]
    class WindowItem
    {
        public HKUIDefine.WindowType type;
        public bool Ban;
        public bool Open;
    }
}
}
