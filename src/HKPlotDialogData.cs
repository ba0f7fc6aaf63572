/*
 * Holds one row of a plot dialog table and the ScriptableObject table that stores its rows. The
 * row exposes id as its primary key and string ID. The table lists the field names to sync with
 * the server and gives its rows to the base class through GetDatas.
 */
using System;
using jaldatec.events;
using System.Collections.Generic;

/// <summary>
/// 剧情Dialog配置表格数据结构
/// </summary>
[System.Serializable]
public class HKPlotDialogData : HKDataModelInterface
{
	public int id;
	//
	public int m_belong;
	public string m_name_i18n;
	public string m_icon;
	public string m_text_i18n;
	public string m_audio;
	//
	public int m_eventTrapID = -1;//话后移动的触发器ID，摄像机跟随主角
	public float m_stayTime = 0.3f; //话后停留时间，0-不停留
	//
	public int m_FocusPlotId = -1; //关注当前 剧情对话  被 哪个剧情 等待 剧情 堵塞住
	/// <summary>
	/// Reading or writing PRIMARY_KEY goes straight through to id.
	/// </summary>
	public int PRIMARY_KEY { get { return id; } set {id = value;} }
	/// <summary>
	/// Has its own storage, separate from every other field.
	/// </summary>
	public int ASSIST_KEY { get; set;} 
	//
	public string LUID { get { return id.ToString(); } set{	} }
	//
	/// <summary>
	/// 兼容本地字段
	/// </summary>
	/// <returns><c>true</c>, if local filed was compatibled, <c>false</c> otherwise.</returns>
	public bool CompatibleLocalFiled(string _filedName,object _fieldValue)
	{
		// Always returns false, so no local field is handled here.
		return false;
	}
}

[System.Serializable]
public class HKPlotDialogTable : HKScriptableObject<HKPlotDialogData>
{
    #region 同步服务器
    /// <summary>
    /// Names match the row's field names exactly. Renaming a field in HKPlotDialogData without
    /// updating this array breaks the match.
    /// </summary>
    public static string[] syncFields = new string[] {
		"id",
		"m_belong",
		"m_name_i18n",
		"m_icon",
		"m_text_i18n",
		"m_audio",
		"m_eventTrapID",
		"m_stayTime",
		"m_FocusPlotId"
	};
    /// <summary>
    /// Returns null because this table has no assist key.
    /// </summary>
    public override string GetAssistNameByServer()
    {
		return null;
    }
    #endregion
    public List<HKPlotDialogData> Datas = new List<HKPlotDialogData>();
    /// <summary>
    /// Returns the live list, so changes the base class makes affect Datas directly.
    /// </summary>
    protected override List<HKPlotDialogData> GetDatas()
    {
   	   return Datas;
    }
}
