/*
 * Fills one row of the dungeon output ranking and forwards clicks on its attack button, with the
 * row itself, to the list's onItemClick handler. InitWityItem stores the row's player id and hides
 * the attack button on the local hero's own row. It marks ranks 1 to 3 with a medal sprite and
 * shows how far the rank moved since the previous day. It also writes the level, name, head icon,
 * league and output.
 */
using UnityEngine;

public class HKDungeonSortItem : BaseListItem {
	public UISprite m_rankSort;
	public UISprite m_playerIconSprite;
	public UIButton m_attackButton;
	public UILabel m_sort;
	public UILabel m_floatingNum;
	public UISprite m_sortState;
	public UILabel m_level;
	public UILabel m_playerName;
	public UILabel m_league;
	public UILabel m_outputCount;
	/// <summary>
	/// Read by the sort layer after a click to know which player to attack.
	/// </summary>
	public int m_playerId;
	void Awake(){
		EventDelegate.Add(m_attackButton.onClick, AttackOtherDungeon);
	}
	public override void OnSetItemData(int index, object obj)
	{
		base.OnSetItemData (index, obj);
		HKDungeonOutputSortBaseData _tempBaseDatas = (HKDungeonOutputSortBaseData)obj;
		InitWityItem (_tempBaseDatas);
	}
	#region 产量排序
	/// <summary>
	/// 攻击别人地牢
	/// </summary>
	private void AttackOtherDungeon(){
		// With no handler attached the click does nothing.
		if (onItemClick == null) {
			return;
		}
		onItemClick (this);
	}
	/// <summary>
	/// 初始化内部数据
	/// </summary>
	/// <param name="_tempBaseDatas">Temp base datas.</param>
	public void InitWityItem(HKDungeonOutputSortBaseData _tempBaseDatas){
		m_playerId = _tempBaseDatas.playerId;
		int _mainPlayerId = HKSpriteManager.GetInstance().Hero.Data.id;
		if (m_playerId == _mainPlayerId) {
			m_attackButton.gameObject.SetActive (false);
		} else {
			m_attackButton.gameObject.SetActive (true);
		}
		// Hidden first, so a reused row that showed a medal loses it when its new rank is above 3.
		m_rankSort.gameObject.SetActive (false);
		switch (_tempBaseDatas.toDaySort) {
		case 1:
			m_rankSort.gameObject.SetActive (true);
			m_rankSort.spriteName = "UI_Ranking_01";
			break;
		case 2:
			m_rankSort.gameObject.SetActive(true);
			m_rankSort.spriteName = "UI_Ranking_02";
			break;
		case 3:
			m_rankSort.gameObject.SetActive(true);
			m_rankSort.spriteName = "UI_Ranking_03";
			break;
		default :
				break;
		}
		m_sort.text = _tempBaseDatas.toDaySort.ToString ();
		//浮动值
		int _tempFloating = _tempBaseDatas.lastDaySort - _tempBaseDatas.toDaySort;
		string _floatStr = string.Empty;
		if (_tempFloating == 0) {
			HKIconManager.SetImage (m_sortState, HKAtlasDefine.COMMON_ICON, "Icon_Peer");
			// Only the state icon is moved here; m_floatingNum keeps the position from an earlier
			// fill, but its text is empty.
			m_sortState.transform.localPosition = new Vector3(-592f,0f,0f);
			_floatStr = string.Empty;
		} else if (_tempFloating > 0) {
			_floatStr = "[2FDCD6]" + _tempFloating + "[-]";
			HKIconManager.SetImage (m_sortState, HKAtlasDefine.COMMON_ICON, "Icon_PowerUp");

			// For a rise the number sits below the icon; for a drop the two positions are swapped.
			m_floatingNum.transform.localPosition = new Vector3(-592.3f,-22f,0f);
			m_sortState.transform.localPosition = new Vector3(-592.3f,9.22f,0f);
		} else {
			_floatStr = "[AA1236]" + (-_tempFloating) + "[-]";
			HKIconManager.SetImage (m_sortState, HKAtlasDefine.COMMON_ICON, "Icon_PowerDown");

			m_floatingNum.transform.localPosition = new Vector3(-592.3f,9.22f,0f);
			m_sortState.transform.localPosition = new Vector3(-592.3f,-15.2f,0f);
		}
		m_floatingNum.text = _floatStr;
		m_level.text = _tempBaseDatas.playerLevel.ToString ();
		m_playerName.text = _tempBaseDatas.playerName;
		string _playerIcon = HKIconDefine.getHeadIconByOcc(_tempBaseDatas.occupation);
		HKIconManager.SetImage(m_playerIconSprite, HKAtlasDefine.COMMON_ICON, _playerIcon);
		m_league.text = _tempBaseDatas.leagueName;
		m_outputCount.text = HKNumberUtil.ItemValueFormat_Gold(_tempBaseDatas.outputCount , true);
	}
	#endregion
}
