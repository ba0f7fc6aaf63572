/*
 * Sets up the world boss scene. Entering loads a fixed stage, places the hero at EnterPos, which
 * must be set before entry, and points the smooth-follow camera at it. It then spends one
 * GuildTeamEnterLastNum, resets rebirth counts, tells the server it is ready with instance type 1,
 * adds mercenaries, runs the entry camera and starts sending attack messages; ExitScene stops that
 * sending.
 */
using UnityEngine;

public class HKScene_WorldBoss01 : HKSceneStateBaseModel
{
	public static Vector3 EnterPos;

	/// <summary>
	/// 进入场景
	/// </summary>
	public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
	{
		base.EnterScene(_nextName, _loadEndEvent);


		HKDebug.Log("进入世界boss场景", "g");

		// Monster AI is switched back on here, since BossBirth in the ShiLian scene turns it off.
		HKAi_Behavior.MonsterAi = true;
		HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");

		HKUIXiHun.isWork = true;
		//开启战斗ui
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI, true);
		//开启UI
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI, true);
		HKGuanQiaPlay.Instance.LordGuanQia(10013);


		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.localEulerAngles = Vector3.zero;
		// The hero's rotation is cleared and it is lifted 0.2 above EnterPos.
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = new Vector3(EnterPos.x, EnterPos.y + 0.2f, EnterPos.z);

		HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().transform.position = new Vector3(0f, 111, 6);

		HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
		//扣除重生次数
		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamEnterLastNum--;
		HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ResetHeroRebornNum();
		//客户端准备好进入副本 1世界boss
		HKRequestManager.getInstance().clientReadyenterPvpInstance(1);
		HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().AddMyMercenL();

		//出前动画 传送镜头
		HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().EnterSceneCamera();



		//切换到最大限制
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(8f,
		() =>
		{
			// Runs eight seconds after entry and resets BianShenControlWindow to max only if it
			// exists.
			HKUIBianShenControlWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow, false);
			if (window != null)
			{
				window.ResetToMax();
			}
		});
		//开战sendMess
		HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StartSendAttackMessage();

		if (_loadEndEvent != null)
		{
			_loadEndEvent();
		}
	}

	/// <summary>
	/// 退出场景
	/// </summary>
	public override void ExitScene()
	{
		base.ExitScene();
		// Attack sending stops after the base exit has run.
		HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
		HKDebug.Log("离开世界boss场景", "g");
	}


}
