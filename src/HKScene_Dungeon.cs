/*
 * Scene state for the dungeon, which has two modes chosen by HKDungeonNetData.m_attackDungeon.
 * Attacking loads level 10000 with a fight setup in which the hero's death requests the attack
 * reward. The player's own dungeon clears cached box data, requests battle data and opens the
 * dungeon window. Both modes hide the hero info window's top-right group on entry; ExitScene shows
 * it again after the base cleanup.
 */
using UnityEngine;

public class HKScene_Dungeon : HKSceneStateBaseModel
{
	public static int instanceModelId = 1;

	public static Vector3 heroEnterDungeonPosition = Vector3.zero;

	public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
	{
		// Runs before either mode replaces GuanQiaPlayData, so pool setup in the base uses the
		// data from before this entry.
		base.EnterScene(_nextName, _loadEndEvent);
		bool _isAttackDungeon = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_attackDungeon;
		if (_isAttackDungeon)
		{
			LoadEnemyDungeon();
		}
		else
		{
			LoadMyselfDungeon();
		}
		if (_loadEndEvent != null)
		{
			_loadEndEvent();
		}
		ShowOrHideTopRight(false);
	}

	private void LoadEnemyDungeon()
	{
		// A fresh GuanQiaPlayData is created before the load, and guanQiaId is set to 10000 only
		// after LordGuanQia returns.
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data = new GuanQiaPlayData();
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(10000);
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.guanQiaId = 10000;
		HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI, true);
		HKEventSystem.getInstance().broadcastEvent(1106, null);
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = new Vector3(148.1f, 0f, 95.4f);
		HKAudio.PlayMusic("Sound_BGM_08", 1f);
		HKUIXiHun.isWork = false;
		HKGuanQiaPlay.Instance.data.BianShenLimit = false;
		// The reward request is added to the hero's death actions, so it runs when the hero dies
		// in the attack.
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Behavior.DeadActions.Add(delegate
		{
			HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().DungeonAttackGetAward();
		});
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ShowOrHideOhterPlyaer(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, true, true);
		HKUIBianShenControlWindow _window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow, false);
		_window.DungeonInit();
	}

	private void LoadMyselfDungeon()
	{
		HKRequestManager.getInstance().reqOpenOrCloseView(false);
		// Coin boxes and surprise indexes from an earlier visit are cleared before new battle data
		// is requested.
		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_coinBoxDic.Clear();
		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_getDiamondSurpriseIndexList.Clear();
		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_chekNewBattleData = true;
		HKRequestManager.getInstance().DungeonBattleData();
		HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI, true);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow, true);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data = new GuanQiaPlayData();
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(10000);
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.guanQiaId = 10000;
		HKGuanQiaPlay.LordTrap(33);
		// After a 0.6 s delay, the music starts and the hero moves to the dungeon start point,
		// once the level load has had time to run.
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.6f, delegate
		{
			HKAudio.PlayMusic("Sound_BGM_07", 1f);
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.position = new Vector3(113f, -13f, 103f);
		});
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.DungeonWindow, false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MainHeroInfo, true);
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().ShowOrHideOhterPlyaer(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, false, true);
	}

	public override void ExitScene()
	{
		base.ExitScene();
		ShowOrHideTopRight(true);
	}

	/// <summary>
	/// Toggles the parent of topRightOffset; nothing happens if the hero info window is not open.
	/// </summary>
	private void ShowOrHideTopRight(bool _show)
	{
		GameObject _top = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
		if (_top != null)
		{
			HKHeroInfoWindow _window = _top.GetComponent<HKHeroInfoWindow>();
			_window.topRightOffset.transform.parent.gameObject.SetActive(_show);
		}
	}
}
