/*
 * Controls the find-enemy layer, which switches between choosing a search method and a name-search
 * form. Enabling it always starts on the choice view. Entering the search form needs at least one
 * of item 9406. Searching sends the typed name to the server unless the field is empty or still
 * shows the prompt text.
 */
using UnityEngine;

public class HKDungeonFindEnemyLayer : MonoBehaviour
{
	public GameObject m_selectFindWay;
	public GameObject m_searchObject;
	public UIInput m_playerNameInput;
	public UIButton m_backMercenLayer;
	public UIButton m_backSelectSearchWayLayer;

	void Awake ()
	{
		
		EventDelegate.Add (m_backMercenLayer.onClick, BackMercenLayer);
		EventDelegate.Add (m_backSelectSearchWayLayer.onClick, BackSelectSearchWayLayer);
	}	
	void OnEnable ()
	{
		
	
		// Resets to the choice view on every enable, so a form left open last time is not shown.
		m_selectFindWay.SetActive (true);
		m_searchObject.SetActive (false);
	}
		
	void  CloseTips ()
	{
	
	}
	//进入搜索敌人界面
	void  EnterSearchEnemyLayer ()
	{
		int itemNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance ().getCountByItemModelId (9406);
		// A count of zero shows a translated notice and keeps the choice view.
		if (itemNum == 0) {
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance ().sendRoleMsg (HKI18NDefine.Translate_52, false);
			return;
		}
		m_selectFindWay.SetActive (false);
		m_searchObject.SetActive (true);
	
	}
	//根据名字搜索玩家
	public void  SearchEnemyByPlayerName ()
	{
		// The prompt text is compared because an empty input shows it, so clicking without typing
		// would otherwise search for the prompt.
		if (m_playerNameInput.label.text == HKI18NDefine.Translate_8 || m_playerNameInput.label.text == string.Empty) {
			HKSingletonMonoBehaviour < HKMsgTipsTools >.GetInstance ().sendRoleMsg (HKI18NDefine.Translate_8, false);
			return;
		}
		HKRequestManager.getInstance () .DungeonSreachByPlayerName (m_playerNameInput.label.text);
	
	}
	void BackMercenLayer ()
	{
		// Leaving broadcasts event 1048 with argument 0 and does not deactivate this layer itself.
		HKEventSystem.getInstance ().broadcastEvent (1048, 0);
		
	}
	
	void BackSelectSearchWayLayer ()
	{
		m_selectFindWay.SetActive (true);
		m_searchObject.SetActive (false);
	}
}
