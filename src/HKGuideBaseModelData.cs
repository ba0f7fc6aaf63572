/*
 * Holds one guide step: the setting-table fields, plus runtime references to the guided object and
 * its component and flags for highlight and dialog state. ClearData resets the runtime part, and
 * recomputes whether the highlight mask may show from whether a start dialog is configured.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 当脚本执行完毕时，事件引导对象 包含setting项
/// </summary>
public class HKGuideBaseModelData
{
	//设置表字段
	public int step;
	public int sequence;
	public int subseq;
	public string scene_name;
	public string script_name;
	public string highlight_name;
	public string tip_type1;
	public string tip_type2;
	public bool showmask;
	public string offset;

	//增加引导字段
	public string openwindow_auto;
	public string talksomehting_start;
	public string talksomehting_end;
	public string event_type;			// 触发这个引导的事件
	public string tip_font;
	public string anchor;
	//行走文字提示
	public string showjoy;
	public string offset_x;
	public string mask_guidestart;
	public string window_name;
	public string highlight_offeset;
	public float waittime_action;
	public string showJoy_finish;
	public string waittime_search;
	public bool pause;	// 是否暂停后面的剧情，默认会暂停
	public bool commit;	// 是否提请脚本执行

	/// <summary>
	/// These runtime fields are filled while the guide runs and are not table columns.
	/// </summary>
	public GameObject m_guideObject = null;
	public HKGuideCommpant m_guideCommpant = null;
	public bool AddHighLight = false;
	public bool m_canShowHighLight = false;
	public bool m_finishShowDialog = false;

	/// <summary>
	/// Clears the object, component and AddHighLight fields so the step can be run again.
	/// m_finishShowDialog is not touched here and keeps its last value.
	/// </summary>
	public void ClearData()
	{
		m_guideObject = null;
		m_guideCommpant = null;
		AddHighLight = false;

		//剧情对话开始时 不显示高亮遮罩
		if (string.IsNullOrEmpty(talksomehting_start))
		{
			m_canShowHighLight = true;
		}
		else
		{
			m_canShowHighLight = false;
		}
		
	}

}
