/*
 * Builds the ladder battle scene. It hides the hero, bans gameplay windows and hero actions, and
 * loads level 10005. It then builds a free-orbit camera rig and passes the gear halo effects to
 * HKLadderManager before calling InitScene. setCamera saves the follow camera's damping values in
 * fields and ExitScene writes them back, so ExitScene relies on EnterScene having run on the same
 * instance. ExitScene also removes the swipe handler, unloads the cores, clears the rival layout
 * list and restores the hero's actions and windows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HKScene_Ladder : HKSceneStateBaseModel
{
    public static Vector3 heroEnterPoint = new Vector3(56, 85, 0);

    public GameObject cameraPoint;

    private Camera mainCamera;

    private float heightDamping;
    private float rotationDamping;
    private float fov;


    public HKScene_Ladder()
        : base()
    {
       

    }



    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        // The load-end callback is held back from the base and called only at the very end, after
        // HKLadderManager.InitScene.
        base.EnterScene(_nextName, null);

        HKAi_Behavior.MonsterAi = true;

        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");

        this.mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();

        //打开UI
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
        // Banned windows stay hidden for the whole ladder visit; ExitScene removes every ban
        // added here.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.BossNameHPWinow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);

        //重置下主角坐标
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = heroEnterPoint;
        //隐藏主角模型
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ShowOrHideByMeshRender(false);
        //相机
        setCamera();
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(10005);

        //禁止所有机制允许
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);

        // Passing false turns collisions back on for HKHeroLayer with itself, HKHeroLayer with
        // HKMercenLayer, and HKMercenLayer with itself; ExitScene does not change these settings.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKHeroLayer"), false);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKHeroLayer"), LayerMask.NameToLayer("HKMercenLayer"), false);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("HKMercenLayer"), LayerMask.NameToLayer("HKMercenLayer"), false);

        // 隐藏功能按钮
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.BianShenControlWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.MainHeroInfo);

		
		//获取天梯齿轮的光圈
        GameObject tiantiGearGp = GameObject.Find("PVE_Tianti_Gear");
        // Collects every particle system named FX_Evn_C03_Jiguan_Guangzhen_02 under gears named
        // EVN_C3S2_JiguanA_Bei_Rotation inside PVE_Tianti_Gear; with no match the manager receives
        // an empty list.
        List<HKGearConfig> forGear = NGUITools.FindInChildren<HKGearConfig>(tiantiGearGp);
        List<ParticleSystem> particle = new List<ParticleSystem>();
        List<GameObject> haloList = new List<GameObject>();
        for (int i = 0; i < forGear.Count; i++)
        {
            if (forGear[i].gameObject.name == "EVN_C3S2_JiguanA_Bei_Rotation")
            {
                // Reassigned for each matching gear; only the selected objects are kept, in
                // haloList.
                particle = NGUITools.FindInChildren<ParticleSystem>(forGear[i].gameObject);
                for (int j = 0; j < particle.Count; j++)
                {
                    if (particle[j].name == "FX_Evn_C03_Jiguan_Guangzhen_02")
                    {
                        haloList.Add(particle[j].gameObject);
                    }
                }
            }
        }

        HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().haloList = haloList;
        HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().InitScene();

        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
    }

    /// <summary>
    /// Creates a new CameraPoint on each call and hands it to HKLadderManager, so the manager holds
    /// the rig of the current visit.
    /// </summary>
    private void setCamera()
    {
		//cameraPoint在EndScene清除时会destory,在开启时新创建
        cameraPoint = new GameObject();
		HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().cameraPoint = cameraPoint;
        cameraPoint.name = "CameraPoint";
        GameObject _cameraNode = NGUITools.AddChild(cameraPoint);
        _cameraNode.name = "CameraAnchor";
        MouseOrbit_ForRTS_CSharp mouseOrbit_ForRTS_CSharp = cameraPoint.AddComponent<MouseOrbit_ForRTS_CSharp>();

        // A new delegate built from the same method and instance compares equal, which lets the -=
        // in ExitScene remove this handler.
        EasyTouch.On_Swipe += new EasyTouch.SwipeHandler(On_MyTouchStart);

        //对相机焦距的计算单位是《格》
        cameraPoint.transform.localPosition = new Vector3(HKLadderManager.friendBornPoint.x, HKLadderManager.friendBornPoint.y, 14f);


        Transform target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(cameraPoint);
        HKSmoothFollow smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        smoothFollow.myRotation = 180;
        smoothFollow.distance = 19.0f;
        smoothFollow.height = 11.0f;
        // The follow transform starts at the rig position with zero rotation, viewed from distance
        // 19 and height 11 at rotation 180.
        smoothFollow.transform.localPosition = cameraPoint.transform.localPosition;
        smoothFollow.transform.localEulerAngles = Vector3.zero;

        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = target;

        mouseOrbit_ForRTS_CSharp.camera3d = this.mainCamera;

        // The original FOV and damping values are saved before being overridden; ExitScene writes
        // back the two damping values and sets the FOV to 60.
        fov = mainCamera.fieldOfView;
        heightDamping = smoothFollow.heightDamping;
        rotationDamping = smoothFollow.rotationDamping;

        smoothFollow.heightDamping = 15;
        smoothFollow.rotationDamping = 20;
        mainCamera.fieldOfView = 40;

        //设置锁定区域
        mouseOrbit_ForRTS_CSharp.lockRange = true;
        // Horizontal movement of the rig is limited to the span between the friendly and rival
        // core x values.
        mouseOrbit_ForRTS_CSharp.range_left_x = HKLadderManager.friendlyCorePoint.x;
        mouseOrbit_ForRTS_CSharp.range_right_x = HKLadderManager.rivalCorePoint.x;
        // Both z bounds are 14, the same z the rig was placed at, so the allowed z range is that
        // single value.
        mouseOrbit_ForRTS_CSharp.range_down_z = 14f;
        mouseOrbit_ForRTS_CSharp.range_up_z = 14;

        //设置FOV范围
        mouseOrbit_ForRTS_CSharp.fov_min = 28;
        // Zoom is bounded to a field of view of 28 to 60, starting at the 40 set above.
        mouseOrbit_ForRTS_CSharp.fov_max = 60;
    }

    /// <summary>
    /// Any swipe marks the player as no longer AFK.
    /// </summary>
    void On_MyTouchStart(Gesture gesture)
    {
        HKLadderManager.AFK = false;
    }

    public override void ExitScene()
    {
        // Undoes EnterScene in this order: the cores, the swipe handler, the rival layout list and
        // Banlock first, then the camera values, then the five window bans and the level.
        HKSingletonMonoBehaviour<HKLadderManager>.GetInstance().UnLoadCore();
        EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(On_MyTouchStart);
        HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().rivalEmployeeLayoutList.Clear();
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);

        HKSmoothFollow smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        smoothFollow.heightDamping = heightDamping;
        smoothFollow.rotationDamping = rotationDamping;
        if (this.mainCamera != null)
        {
            // Sets 60 directly rather than the value stored in fov.
            mainCamera.fieldOfView = 60;
        }
       
        //打开UI
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.BossNameHPWinow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.BianShenControlWindow);

        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().ClearGuanQia();
        base.ExitScene();
    }
}
