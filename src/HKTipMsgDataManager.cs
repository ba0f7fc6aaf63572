/*
 * Loads the tip_msg table into tipmsgModels, keyed by message id, wrapping each row's id and
 * localized value in an HKTipsMsg. getTipMsg then looks messages up by id. LoadAllData must run
 * first, because the dictionary starts as null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixion;
/// <summary>
/// 多语言提示信息管理
/// </summary>
public class HKTipMsgDataManager : HKSingletonMonoBehaviour<HKTipMsgDataManager>
{
    public Dictionary<int ,HKTipsMsg> tipmsgModels;

	/// <summary>
	/// 获取多语言提示信息表数据
	/// </summary>
	public void LoadAllData(Action _onLoad)
	{
		if (string.IsNullOrEmpty("DataBaseTables/tip_msg"))
        {
			return;
		}
		if (null == tipmsgModels)
		{
			tipmsgModels = new Dictionary<int, HKTipsMsg>();
		}
		else
		{
			tipmsgModels.Clear();
		}
		// The loaded config is tried first, then the bundled asset. If both are missing, the
		// method returns without invoking the callback.
		var tableModel = (HKTableTipMsgModel)HKResLoad.GetInstance().LoadConfig("tip_msg");
		if (null == tableModel)
        {
			var configModel = Resources.Load<HKTableTipMsgModel>("DataBaseTables/tip_msg");
			if (null == configModel)
			{
				return;
			}
			tableModel = configModel;
        }
		foreach (var data in tableModel.Datas)
		{
			// When ids repeat, only the first row is kept.
			if (!tipmsgModels.ContainsKey(data.id))
			{
				HKTipsMsg _msg = new HKTipsMsg();
				_msg.key = data.id;
				_msg.value = data.value_i18n;
				tipmsgModels.Add(data.id, _msg);
			}
		}
		if (null != _onLoad)
		{
			_onLoad();
		}
	}
    /// <summary>
    /// 获取单条提示信息数据
    /// </summary>
    public HKTipsMsg getTipMsg(int _id)
    {
        HKTipsMsg _table_Tips_Msg = null;
		// An unknown id leaves the out value null, so the method returns null.
		if (tipmsgModels.TryGetValue(_id, out _table_Tips_Msg))
		{
			
		}
        return _table_Tips_Msg;
	}
}
