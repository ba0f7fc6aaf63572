/*
 * Updates the attack-progress HUD with defeated rooms out of the rooms open at the current dungeon
 * level, plus gold looted. A particle effect is replayed when the defeat count changes, and a tip
 * reports the gold gained since the previous refresh.
 */
using UnityEngine;

public class HKDungeonAttackProgressWindow : HKUIWindowBase
{
	public UILabel m_attackProgress;
	public UILabel m_coinNum;
	//特效
	public ParticleSystem m_effectObject;
	/// <summary>
	/// The last defeat count and gold total seen, kept between calls so each refresh can detect a
	/// change.
	/// </summary>
	private int m_defeatNum;
	private int m_currentCoinCount;
	private int m_addCoinCount;

	void Start ()
	{
	}
	//刷新进度
	public void  RefreshProgress ()
	{
		HKDungeonAttackData m_dungeonAttackData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonAttackData;
		if (m_dungeonAttackData == null) {
			return;
		}
		int m_dungeonLevel = m_dungeonAttackData.m_dungeonLevel;
		Table_DungeonModel model = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance ().GetDungeOnModelByLevel (m_dungeonLevel);
		int allRoomCount = model.open_room_count;
		bool isAllDefeat = false;
		int defeatRoomNum = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().DefeatRoomNum ();
		// isAllDefeat is set when every open room is defeated, but nothing else in this method
		// reads it.
		if (defeatRoomNum == allRoomCount) {
			isAllDefeat = true;
		}
		// The effect replays only when at least one room is down and the count differs from the
		// last refresh; repeated calls with the same count stay quiet.
		if (defeatRoomNum >= 1 && m_defeatNum != defeatRoomNum) {
			m_defeatNum = defeatRoomNum;
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().PlayUIEffect (m_effectObject, false, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().PlayUIEffect (m_effectObject, true, false);
		}
		m_attackProgress.text = defeatRoomNum + "/" + allRoomCount;
		m_coinNum.transform.parent.gameObject.SetActive (true);
		int attackGetGoldCount = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_attackGetGoldCount;
		m_coinNum.text = attackGetGoldCount.ToString ();
		// Gold gained is the difference from the previous refresh, for example 300 before and 500
		// now gives 200; on the first refresh the stored total is 0, so the whole amount counts.
		m_addCoinCount = attackGetGoldCount - m_currentCoinCount;
		m_currentCoinCount = attackGetGoldCount;
		// Only a positive gain produces a tip, so an unchanged or lower gold total shows nothing.
		if (m_addCoinCount > 0 && m_defeatNum <= allRoomCount) {
			HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance ().sendRoleMsg (HKI18NDefine.Translate_51 + m_addCoinCount, false);
		}
	}
}
