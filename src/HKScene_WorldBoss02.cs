/*
 * World boss scene state. On entry it opens the 3D UI and the combat UI roots and loads level
 * 10006. It then places the hero at the boss manager's born position, points the follow camera at
 * it, tells the server it is ready and starts sending attack messages. The loading manager's
 * callback is called last. Exit stops the attack messages before running the base exit.
 */
using UnityEngine;

public class HKScene_WorldBoss02 : HKSceneStateBaseModel
{
    public static Vector3 EnterPos;

    public HKScene_WorldBoss02()
    {
    }

    public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);

        HKDebug.Log("进入世界boss场景","g");

        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");

        HKUIXiHun.isWork = true;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);

        HKGuanQiaPlay.Instance.LordGuanQia(10006);

        Vector3 enterPosition = HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().Data.BornPos;
        // Raises the spawn point 0.2 above the born position. Only the local copy changes, not the
        // manager's stored value, since Vector3 is a struct.
        enterPosition.y += 0.2f;
        // Rotation is zeroed so the hero always spawns facing the same way.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.localEulerAngles = Vector3.zero;

        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = enterPosition;
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);

        HKRequestManager.getInstance().clientReadyenterPvpInstance(1);

        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().AddMyMercenL();

        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().EnterSceneCamera();

        // Eight seconds after entry, HKUIBianShenControlWindow, if found, is reset through
        // ResetToMax.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(8.0f, () =>
        {
            HKUIBianShenControlWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow);
            if (window != null)
            {
                window.ResetToMax();
            }
        });
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StartSendAttackMessage();

        // Invoked after all setup, so the process UI closes only once the scene is ready.
        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
    }

    public override void ExitScene()
    {
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
        base.ExitScene();
        HKDebug.Log("离开世界boss场景", "g");
    }
}
