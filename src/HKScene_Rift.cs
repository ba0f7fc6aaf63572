/*
 * Sets up the hero, camera and windows when the rift scene is entered, and tears down its network
 * activity when the scene is left. Static fields carry the enter point, look-at point and timeout
 * flag across scene loads. On entry, a set timeout flag cuts setup short. Otherwise the hero is
 * placed, and two half-second delays orient the hero and camera, send the ready request and start
 * attack-message sending. Crystals built from network models are kept by id in a shared
 * dictionary.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKScene_Rift : HKSceneStateBaseModel
{
    /// <summary>
    /// Written through HeroEnterPoint, so storing a new point also clears the timeout flag.
    /// </summary>
    private static Vector3 heroEnterPoint = Vector3.zero;
    public static Vector3 heroLookAtPoint = Vector3.zero;
    /// <summary>
    /// When true, EnterScene only closes the process root and broadcasts, skipping hero placement,
    /// timers and the load-end callback.
    /// </summary>
    public static bool isLordSceneTimeOut = false;
    /// <summary>
    /// Static, so entries outlive a single visit; ExitScene does not clear it, and Dictionary.Add
    /// throws if the same crystal id arrives twice.
    /// </summary>
    public static Dictionary<int, HKSpriteMonsterL> crystalDic = new Dictionary<int, HKSpriteMonsterL>();

    public static Vector3 HeroEnterPoint
    {
        get
        {
            return heroEnterPoint;
        }
        // Clearing the flag here means the next entry after a new enter point runs the full setup.
        set
        {
            heroEnterPoint = value;
            isLordSceneTimeOut = false;
        }
    }

    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);
        // Navigation stops on entry, as in an instance, so the old target and NPC do not block the menu's walk later.
        HKEventSystem.getInstance().broadcastEvent(1086, null);
        // The early return also skips _loadEndEvent, so callers get no completion callback on this
        // path.
        if (isLordSceneTimeOut)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseRoot(HKUIDefine.RootType.ProcessUI);
            HKEventSystem.getInstance().broadcastEvent(1123, null);
            return;
        }
        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        Camera mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RiftWindow, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
        HKGuanQiaPlay.Instance.LordGuanQia(0x3f0);
        // The fixed-position branch does not call SetHeroPosition, so OpenOtherWindow and the
        // delayed window reset only run in the else branch.
        if (CommonTools.IsShowTeamHeroListForLord())
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = new Vector3(460f, 419f, 260f);
        }
        else
        {
            SetHeroPosition();
        }
        // Deferred so the hero's facing and the camera settings are applied after the placement
        // above.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate
        {
            this.GuanqiaTrap();
        });
        vp_Timer.In(0.5f, delegate {
            HKRequestManager.getInstance().RiftReadyEnterScene(HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().MeanwhileIntoSceneNum);
            HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StartSendAttackMessage();
        }, null);
        // Runs at once, before either half-second delayed step has fired.
        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
    }

    /// <summary>
    /// Places the hero at the stored enter point facing the look-at point, resets the transform
    /// window's gauge after 8 seconds if that window exists, then opens the scene's windows.
    /// </summary>
    public static void SetHeroPosition()
    {
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = heroEnterPoint;
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(heroLookAtPoint);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(8f, delegate
        {
            HKUIBianShenControlWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIBianShenControlWindow>(HKUIDefine.WindowType.BianShenControlWindow, false);
            if (window != null)
            {
                window.ResetToMax();
            }
        });
        OpenOtherWindow(0.5f);
    }

    /// <summary>
    /// Gives the follow camera fixed distance, height, damping and a starting pose, then points it
    /// at the hero's follow target.
    /// </summary>
    private void setCamera()
    {
        Transform cameraFloowTarget = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
        HKSmoothFollow smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        smoothFollow.distance = 7f;
        smoothFollow.height = 5f;
        smoothFollow.heightDamping = 16f;
        smoothFollow.rotationDamping = 15f;
        smoothFollow.myRotation = 90f;
        smoothFollow.transform.localPosition = new Vector3(475f, 440f, 230f);
        smoothFollow.transform.localEulerAngles = new Vector3(35f, 90f, 0f);
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = cameraFloowTarget;
    }

    /// <summary>
    /// The GuanQiaUI root opens immediately; the combat windows and team info open only after _f
    /// seconds.
    /// </summary>
    public static void OpenOtherWindow(float _f = 0.5f)
    {
        HKUIXiHun.isWork = true;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI, true);
        vp_Timer.In(_f, delegate {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.RiftSceneWin, false);
            HKSingletonMonoBehaviour<HKGuildBossManager>.GetInstance().OpenTeamHeroInfoWin();
        }, null);
    }

    public override void ExitScene()
    {
        // Resetting the simultaneous-entry count before the base exit means the next
        // RiftReadyEnterScene does not reuse this visit's count.
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().MeanwhileIntoSceneNum = 0;
        HKSingletonMonoBehaviour<HKAttackMessageSendManager>.GetInstance().StopSendAttackMessage();
        base.ExitScene();
    }

    /// <summary>
    /// Spawns the crystal as a friendly monster with the model's current HP. It replaces the
    /// monster's behaviour with one stripped of all sub-nodes and an empty death action, then
    /// registers the crystal under the model id.
    /// </summary>
    public static void AddCrystal(RiftAddCrystalModel _model)
    {
        HKSpriteMonsterL crystal = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(_model.monsterId, new Vector3(_model.x, _model.y, _model.z), Vector3.zero, _model.id, true);
        crystal.IsHitAfter = false;
        crystal.Data.hp = (ObscuredInt)_model.currHP;
        crystal.power = HKSpriteDefine.HKSpritePower.Friendly;
        crystal.Behavior = new HKAi_Behavior(crystal);
        crystal.Behavior.RemoveAllSubNodes();
        crystal.Behavior.DeadActions.Add(delegate {
        });
        crystalDic.Add(_model.id, crystal);
    }

    private void GuanqiaTrap()
    {
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(heroLookAtPoint);
        Transform hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform;
        // LookAt can tilt the hero when the look-at point is higher or lower, so only the yaw is
        // kept to leave the hero upright.
        hero.eulerAngles = new Vector3(0f, hero.eulerAngles.y, 0f);
        setCamera();
    }

    private void GuanqiaCallBack(int id)
    {
        if (id == 0)
        {
        }
    }
}
