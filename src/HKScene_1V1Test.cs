/*
 * Scene state for the 1v1 arena. Its static fields hold the entry point, spawn points and flags
 * between scene loads. EnterScene sets up the arena UI, places the hero and faces it toward the
 * other door, points the camera, loads level 10001 and runs the load-end callback. ExitScene
 * resets the flags, destroys the target sprite, queues the match window to reopen if matching is
 * still on, and then runs the base cleanup.
 */
using UnityEngine;

public class HKScene_1V1Test : HKSceneStateBaseModel
{
	public static HKSpriteL targetSprite;

	/// <summary>
	/// Z positions of the two spawn doors; the hero's side is found by comparing z against
	/// oneDoorBronPoint.
	/// </summary>
	public static Vector3 oneDoorBronPoint = new Vector3(-3f, 2f, 35f);

	public static Vector3 twoDoorBronPoint = new Vector3(-3f, 2f, -35f);

	/// <summary>
	/// Zero means no entry point was given, and the hero stays at the fixed start position.
	/// </summary>
	public static Vector3 heroEnterPoint = Vector3.zero;

	public static int instanceModelId = 1;

	public static bool isRobot = false;

	public static bool IsBronInOneDoor = false;

	public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
	{
		base.EnterScene(_nextName, _loadEndEvent);
		HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
		Camera mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow, true);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI, true);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = new Vector3(0f, 0.5f, 0f);
		HKRequestManager.getInstance().enterZhanChang();
		if (Vector3.zero != heroEnterPoint)
		{
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.position = heroEnterPoint;
			// Within 5 units on z of the first door counts as spawning there. For example, z = 33
			// gives |33 − 35| = 2, so the hero faces the second door; z = −35 gives 70, so it
			// faces the first.
			float _distance = Mathf.Abs(heroEnterPoint.z - oneDoorBronPoint.z);
			if (_distance < 5f)
			{
				IsBronInOneDoor = true;
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(twoDoorBronPoint);
			}
			else
			{
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(oneDoorBronPoint);
			}
		}
		// Runs after IsBronInOneDoor is set, because setCamera reads it.
		setCamera();
		HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(10001);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JingJiChang1V1FuBenWindow, false);
		HKUIXiHun.isWork = false;
		if (_loadEndEvent != null)
		{
			_loadEndEvent();
		}
	}

	private void setCamera()
	{
		Transform _floowTarget = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
		HKSmoothFollow _smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
		_smoothFollow.distance = 8.12f;
		_smoothFollow.height = 6.69f;
		if (!IsBronInOneDoor)
		{
			// The extra rotation is applied only when the hero is not at the first door.
			_smoothFollow.myRotation = 420f;
		}
		_smoothFollow.transform.localPosition = new Vector3(3.220281f, 9.528059f, 40.21943f);
		_smoothFollow.transform.localEulerAngles = new Vector3(39.48483f, -130f, -1.106221f);
		HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = _floowTarget;
	}

	public override void ExitScene()
	{
		// Only these flags are reset; heroEnterPoint and instanceModelId keep their values for the
		// next entry.
		isRobot = false;
		IsBronInOneDoor = false;
		if (targetSprite != null)
		{
			Object.Destroy(targetSprite.gameObject);
			targetSprite = null;
		}
		if (HKSingletonMonoBehaviour<HKJingJiChang1V1Manager>.GetInstance().isMacth)
		{
			HKSingletonMonoBehaviour<HKInstanceToCityManager>.GetInstance().AddInstanceToCityOpenWin(HKUIDefine.WindowType.JingJiChang1V1MathWindow);
		}
		HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
		// The base cleanup runs last, after the arena's own state is cleared.
		base.ExitScene();
	}
}
