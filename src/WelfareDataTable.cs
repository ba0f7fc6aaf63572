/*
 * ScriptableObject table of welfareData rows. GetDatas exposes Datas to the base class, and
 * GetAssistNameByServer returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class WelfareDataTable : HKScriptableObject<welfareData> 
{
	public List<welfareData> Datas = new List<welfareData>();

	protected override List<welfareData> GetDatas ()
	{
		return Datas;
	}

	public override string GetAssistNameByServer ()
	{
		return null;
	}
}
