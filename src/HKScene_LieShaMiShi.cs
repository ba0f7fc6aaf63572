/*
 * Sets up the hunt-kill room scene. It loads the UI root and the level whose id HKHuntKillManager
 * holds, then plays the music and puts the hero at the manager's stored position. It also notifies
 * the server and enables position sending. Half a second later, GuanqiaTrap reads three named trap
 * points from the level. HeroLookPoint turns the hero and sets the camera, BossBornPoint records
 * the boss position and adds the boss, and HeroMovePoint records a move target. A point missing
 * from the level just skips its step, so without HeroLookPoint the camera is left unchanged.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HKScene_LieShaMiShi : HKSceneStateBaseModel
{
    public HKScene_LieShaMiShi()
       : base()
    {
    }
    public static Vector3 lookPoint; //朝向点

    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, _loadEndEvent);

        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        //打开UI
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().lieShaAGuanQiaId);

        //创建关卡
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
            {
                // Runs after EnterScene has returned, so the hero has already been placed and the
                // load-end callback has run.
                GuanqiaTrap();
            });


        //播放关卡音乐
        HKAudio.PlayMusic("Sound_BGM_07");

        //重置下主角坐标
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SceneLieShaMiShiPostion;
        HKRequestManager.getInstance().HuntKillEnterScene();
        HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().IsCanSendPostion = true;
        // The same callback was also passed to base.EnterScene above.
        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
    }

    /// <summary>
    /// Called only from GuanqiaTrap once the hero faces HeroLookPoint; sets a fixed pose and a
    /// field of view of 50.
    /// </summary>
    private void setCamera()
    {
        Transform target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
        HKSmoothFollow smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        smoothFollow.distance = 8.12f;
        smoothFollow.height = 6.69f;

        smoothFollow.transform.localPosition = new Vector3(109f, 109f, 93);
        smoothFollow.transform.localEulerAngles = new Vector3(39.48483f, -130, -1.106221f);

        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = target;
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = 50;
    }

    public override void ExitScene()
    {
        base.ExitScene();
    }


    private void GuanqiaTrap()
    {
        //获取HeroLookPoint，玩家角色面向
        List<HKTrapItem> items = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("HeroLookPoint");
        if (items.Count > 0)
        {
            // Only the first trap of each name is used.
            HKTrapItem trap = items[0];
            lookPoint = trap.transform.position;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.LookAt(lookPoint);
            Transform transform = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform;
            // Keeps only the yaw, so the hero stays upright when lookPoint is higher or lower than
            // the hero.
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            
            setCamera();
        }
        items = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("BossBornPoint");
        if (items.Count>0)
        {
            HKTrapItem trap = items[0];
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().huntKillRoomABossPos = trap.transform.position;
            //点选怪物 A BOSS
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().AddRoomABoss();           
        }

        items = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().GetTrap("HeroMovePoint");
        if (items.Count>0)
        {
            HKTrapItem trap=items[0];
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SceneLieShaMovePostion = trap.transform.position;
        }
       

    }

    private void GuanqiaCallBack(int id)
    {
        // Any id other than 0 does nothing.
        if (id == 0)
        {
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().EnterXueXingScene();
        }
    }
}
