/*
 * A singleton for camera access and camera effects. It finds the main camera by tag on first use
 * and caches both that object and its HKSmoothFollow. ScreenShake uses iTween. FoCus runs a
 * scripted shot: it freezes monsters and player input, tweens the camera to a pose, and after set
 * delays restores time scale, follow and input. Other cameras are kept in a registry that
 * RegistCamera fills and that is searched by name or layer.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 摄像机操作管理类
/// </summary>
public class HKCameraManager : HKSingletonMonoBehaviour<HKCameraManager>
{
    /// <summary>
    /// 主摄像机游戏对象
    /// </summary>
    private GameObject mainCameraGameObject;
    /// <summary>
    /// 主摄像机
    /// </summary>
    private Camera mainCamera;
    /// <summary>
    /// 平滑跟随摄像机
    /// </summary>
    private HKSmoothFollow smoothFollow;
    /// <summary>
    /// 平滑跟随摄像机上绑定的跟随目标
    /// </summary>
    private GameObject cameraFloowTarget;

    /// <summary>
    /// Holds no duplicates. A destroyed camera can remain as an entry that compares equal to null,
    /// and GetCameraByLayer skips such entries.
    /// </summary>
    private List<Camera> Cameras = new List<Camera>();

    ///<summary>
    ///得到主摄像机
    ///</summary>
    public GameObject GetMainCameraGameObject()
    {
        // A destroyed camera compares equal to null in Unity, so the tag lookup runs again after a
        // scene change.
        if (mainCameraGameObject == null)
        {
            mainCameraGameObject = GameObject.FindWithTag("MainCamera");
        }

        return mainCameraGameObject;
    }

    public void ResetMainCamera()
    {
        // Only the object cache is cleared here; smoothFollow and mainCamera keep their old
        // values.
        mainCameraGameObject = null;
    }

    /// <summary>
    /// 获得相机摄的底层组件
    /// </summary>
    /// <returns></returns>
    public Camera GetMainCamera()
    {
        GameObject gameObject = GetMainCameraGameObject();
        if (null != gameObject)
        {
            // When no main camera object is found, the method returns whatever mainCamera held
            // from an earlier call.
            mainCamera = mainCameraGameObject.camera;
        }
        return mainCamera;
    }

    public HKSmoothFollow GetSmoothFollow()
    {
        // Once found, the component is kept and is searched for again only if it is destroyed.
        if (null == smoothFollow)
        {
            GameObject cameraObject = GetMainCameraGameObject();
            if (null != cameraObject)
            {
                smoothFollow = cameraObject.GetComponent<HKSmoothFollow>();
            }
        }

        return smoothFollow;
    }

    /// <summary>
    /// 是否把摄像机放到地下隐藏起来了
    /// </summary>
    /// <param name="_enable"></param>
    public void SetCameraEnable(bool _enable)
    {
        // This reads the cached field directly, so it does nothing if the main camera has not been
        // looked up yet.
        if (null != mainCameraGameObject)
        {
            mainCameraGameObject.SetActive(_enable);
        }
    }

    /// <summary>
    /// 屏幕震动
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    /// <param name="_z"></param>
    /// <param name="_duration"></param>
    public void ScreenShake(float _x = 0.08f, float _y = 0.08f, float _z = 0.08f, float _duration = 0.08f)
    {
        string sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
        // Shaking is turned off in multi-player PVP and in these two scenes.
        if (CommonTools.IsInMorePVP() || sceneName == "HKScene_PveTianTi" || sceneName == "HKScene_ShiLianZhiDi")
        {
            return;
        }

        if (GetMainCameraGameObject() != null)
        {
            iTween.ShakePosition(GetMainCameraGameObject(), new Vector3(_x, _y, _z), _duration);
        }
    }

    /// <summary>
    /// Sequence: monster behaviours, the joystick and fight buttons are turned off and the hero
    /// idles. Smooth follow is disabled while the camera tweens over _flyTime to a temporary pose.
    /// At _flyTime the time scale is set. At _flyTime + _stayTime follow is turned back on, and
    /// unless endKeep is set the UI, time scale 1 and monster behaviours are restored. With endKeep
    /// those stay off for the caller to restore.
    /// </summary>
    public void FoCus(Transform _transform, Vector3 _offset, Vector3 _lookAtOffset, float _stayTime, float _flyTime,float _timeSpeed = 1,bool endKeep = false)
    {
        //屏蔽怪物的行为树
        foreach (var a in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters)
        {
            if (null != a.Value && a.Value.gameObject != null && a.Value.Behavior != null)
            {
                a.Value.Behavior.Enable = false;
            }
        }

        //屏蔽玩家控制
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton, true);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Idle();//英雄播放idle动作

        //获取摄像机控制组件
        GameObject cameraGameObject = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject();
        cameraGameObject.GetComponent<HKSmoothFollow>().enabled = false;
        // A new tween component is added on each call and is removed in onFinished, together with
        // the temporary pose object.
        TweenTransform tween = cameraGameObject.AddComponent<TweenTransform>();
        tween.from = cameraGameObject.transform;
        // This temporary object holds the end pose: it sits at the target plus _offset and faces
        // the target plus _lookAtOffset.
        GameObject to = new GameObject();
        to.transform.position = _transform.position + _offset;
        to.transform.LookAt(_transform.position + _lookAtOffset);
        tween.to = to.transform;
        tween.style = UITweener.Style.Once;
        tween.duration = _flyTime;
        tween.steeperCurves = false;
        // Two keys, (0,0) and (1,1), give linear motion from start to end.
        tween.animationCurve = new AnimationCurve();
        tween.animationCurve.AddKey(new Keyframe(0, 0));
        tween.animationCurve.AddKey(new Keyframe(1, 1));
        EventDelegate.Add(tween.onFinished, delegate()
        {
            GameObject.Destroy(to);
            GameObject.Destroy(tween);
        });
        tween.PlayForward();

        // Example: a _timeSpeed of 0.3 plays the stay part in slow motion once the camera arrives.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_flyTime, delegate() { Time.timeScale = _timeSpeed; });

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_flyTime + _stayTime, delegate()
        {
            cameraGameObject.GetComponent<HKSmoothFollow>().enabled = true;

            // With endKeep true, input, monster behaviour and time scale are left as the shot set
            // them.
            if (!endKeep)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel,false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton,false);
                Time.timeScale = 1;
                //打开怪物行为树
                foreach (var a in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters)
                {
                    if (null != a.Value && a.Value.gameObject != null && a.Value.Behavior != null)
                    {
                        a.Value.Behavior.Enable = true;
                    }
                }
            }

        });
    }

    /// <summary>
    /// 得到平滑跟随摄像机上绑定的跟随目标
    /// </summary>
    /// <returns></returns>
    public Transform GetCameraFloowTarget(GameObject _gameObject)
    {
        // The anchor is looked up on the given object only when a Hero exists; otherwise the
        // result is whatever SetCameraFloowGameObject or an earlier call stored.
        if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            cameraFloowTarget = HKFindTools.GetControlInChildren(_gameObject.transform, "CameraAnchor").gameObject;
        }

        if (cameraFloowTarget != null)
        {
            return cameraFloowTarget.transform;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 设置摄像机绑定在对象跟随目标
    /// </summary>
    /// <param name="_cameraFloow"></param>
    public void SetCameraFloowGameObject(GameObject _cameraFloow)
    {
        // A null argument leaves the previous target in place.
        if (null != _cameraFloow)
        {
            cameraFloowTarget = _cameraFloow;
        }
    }

    /// <summary>
    /// 修改摄像机高度
    /// </summary>
    /// <param name="_heightDamping"></param>
    public void ModifyHeightDamping(float _heightDamping)
    {
        // Values that are zero or negative are ignored.
        if (_heightDamping <= 0) return;

        HKSmoothFollow hkSmoothFollow = GetSmoothFollow();
        if (null == hkSmoothFollow)
        {
            return;
        }
        hkSmoothFollow.heightDamping = _heightDamping;
    }

    public void RegistCamera(Camera _camera)
    {
        if (!Cameras.Contains(_camera))
        {
            Cameras.Add(_camera);
        }
    }

    public Camera GetCamera(string _name)
    {
        // Returns the first registered camera with this name, or null if there is none.
        return Cameras.FirstOrDefault(_camera1 => _camera1.name == _name);
    }

    public List<Camera> GetCameras()
    {
        // This is the live list, so changes made by callers change the registry.
        return Cameras;
    }

    public Camera GetCameraByLayer(string _cameraLayer)
    {
        foreach (var _camera in Cameras)
        {
            if (null == _camera)
            {
                continue;
            }

            // Returns the first match. An unknown layer name gives -1, which matches no layer, so
            // the result is null.
            if (_camera.gameObject.layer == LayerMask.NameToLayer(_cameraLayer))
            {
                return _camera;
            }
        }

        return null;
    }

}
