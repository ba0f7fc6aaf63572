/*
 * Scene state for a hunt-kill battlefield. Entry loads the level whose id the hunt-kill manager
 * holds, sets it running, places the hero at the manager's stored position and enables position
 * and attack message sending. Half a second later, GuanqiaTrap uses the level's traps to turn the
 * hero, set the camera and rebuild the drop positions, and then the server is asked to enter. The
 * joystick appears after one second.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKScene_XueXingZhiDi : HKSceneStateBaseModel
{
    public static Vector3 lookPoint;
    public HKScene_XueXingZhiDi()
    {
    }

    public override void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);

        HKDebug.Log("猎杀战场血腥之地场景", "g");
        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().xueXingGuanQiaId);
        // Switches the level straight to the running state right after loading it.
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
        // Trap processing waits half a second instead of running now, and the enter request is
        // sent only after the traps are handled.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
        {
            GuanqiaTrap();
            HKRequestManager.getInstance().HuntKillEnterScene();
        });
        HKAudio.PlayMusic("Sound_BGM_07");
        // The hero is placed before the delayed trap step, so the later LookAt turns it from this
        // spot.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SceneLieShaMiShiPostion;
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SetRoomHeroData(true);
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().ChangeRoomName(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id);
        vp_Timer.In(1f, () =>
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
        });
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StartSendAttackMessage();
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsCanSendPostion = true;
        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
    }
    /// <summary>
    /// Fixes the follow camera's distance, height, local position and angles, targets the hero's
    /// follow point and narrows the field of view to 50. It is called only from GuanqiaTrap, after
    /// a look point is found.
    /// </summary>
    void setCamera()
    {
        Transform player = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
        HKSmoothFollow cameraTarget = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        cameraTarget.distance = 8.12f;
        cameraTarget.height = 6.69f;
        cameraTarget.transform.localPosition = new Vector3(110,62,110);
        cameraTarget.transform.localEulerAngles = new Vector3(39.48483f, -130f, -1.106221f);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = player;
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = 50f;
    }
    /// <summary>
    /// The base exit runs before attack messages stop.
    /// </summary>
    public override void ExitScene()
    {
        base.ExitScene();
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
    }

    /// <summary>
    /// The first "HeroLookPost" trap, if there is one, sets lookPoint, turns the hero to face it
    /// and sets the hero's power and camera. With no such trap, the hero's direction and the camera
    /// are left unchanged.
    /// </summary>
    void GuanqiaTrap()
    {
        List<HKTrapItem> posts = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("HeroLookPost");
        if (posts.Count > 0)
        {
            HKTrapItem lookTrap = posts[0];
            lookPoint = lookTrap.transform.position;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.LookAt(lookPoint);
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.power = HKSpriteDefine.HKSpritePower.Scuffle;
            Transform player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform;
            // LookAt can pitch the hero toward a higher or lower point; keeping only the yaw
            // stands it upright again.
            player.eulerAngles = new Vector3(0,player.eulerAngles.y);
            setCamera();
        }
        // Drop positions and buff items are cleared before refilling, so entries from an earlier
        // visit do not remain.
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SceneXueXingDropPostion.Clear();
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().ClearAllBuffShenfu();
        posts = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("ShenFu");
        foreach (HKTrapItem shenfuTrap in posts)
        {
            // Each "ShenFu" trap adds its position under its trap id.
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SceneXueXingDropPostion.Add(shenfuTrap.id, shenfuTrap.transform.position);
        }
    }
}
