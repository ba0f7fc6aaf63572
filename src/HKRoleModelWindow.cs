/*
 * Shows a 3D character model inside a UI window. Play resolves an avatar name against a row table,
 * spawns the matching prefab from the EZ pool under ModelRoot and places it from the row's stored
 * transform string. It then strips or disables gameplay parts of the spawned copy. The two
 * four-argument Play overloads first set the camera mode and then call the three-argument one.
 * OnOpen must run before those overloads, because it finds the child camera and loads the plot
 * render texture. ShowModel is reused across calls and is despawned on reopen or when a different
 * model is requested.
 */
using UnityEngine;
using EZ_Pooling;
using System.Collections.Generic;

public class HKRoleModelWindow : HKUIWindowBase
{

    public enum PlayType
    {
        Normal,   //作为模型，选择角色栏模型的
        Plot,     //剧情中的镜头 依附到PlotCamera上
        Guide,    //新手引导中的镜头
    }

    public enum RoleModelSaveType
    {
        Left,
        Right,
        DiLaoMercen,
    }

    /// <summary>
    /// Set only by the four-argument Play overloads; the three-argument overload keeps the previous
    /// value. The final Play adds the collider and SpinWithMouse only when this is Normal.
    /// </summary>
    private PlayType currentPlayType;

    /// <summary>
    /// Loaded lazily by the first Play call and kept for the life of the window.
    /// </summary>
    private HKRoleModelDataTable table;

    //总表
    public HKRoleModelDataTable Table
    {
        get
        {
            return table;
        }
        set
        {
            table = value;
        }
    }

    //当前选择的项
    public HKRoleModelItem currentSelectedItem;

    //镜头根节点
    public GameObject ModelRoot;

    //当前镜头播放模型
    public GameObject ShowModel;

    //渲染相机
    private Camera _camera;

    //剧情黑镜头渲染图片
    private RenderTexture plotRendertexture;

    public override void OnOpen()
    {
        // Returns any model still shown from a previous opening to the pool, so the window starts
        // empty.
        if (ShowModel != null)
        {
            EZ_PoolManager.Despawn(ShowModel.transform);
            ShowModel = null;
        }
        if (_camera == null)
        {
            // The camera is looked up once and cached; later openings reuse it.
            _camera = transform.GetComponentInChildren<Camera>();
        }
        if (plotRendertexture == null)
        {
            plotRendertexture = Resources.Load<RenderTexture>("HKAtlas/UITexture_3/Role3DModelRender");
        }
    }

    /// <summary>
    /// 切换到剧情模式
    /// </summary>
    private void ToPlot()
    {
        // Without the camera found by OnOpen there is nothing to switch, so the call only logs an
        // error.
        if(_camera == null)
        {
            HKDebug.Error("请在窗口打开后再切换", "HKDEBUG");
            return;
        }
        // Plot mode renders the camera into plotRendertexture instead of the screen and clears to
        // a solid colour.
        _camera.targetTexture = plotRendertexture;
        _camera.clearFlags = CameraClearFlags.SolidColor;
    }

    /// <summary>
    /// 切换到普通模式
    /// </summary>
    private void ToNormal()
    {
        if (_camera == null)
        {
            HKDebug.Error("请在窗口打开后再切换", "HKDEBUG");
            return;
        }
        // Normal and Guide modes draw straight to the screen and clear depth only, so the model is
        // layered over what earlier cameras drew.
        _camera.targetTexture = null;
        _camera.clearFlags = CameraClearFlags.Depth;
    }

    /// <summary>
    /// 镜头播放动画
    /// </summary>
    /// <param name="_avatarName">模型名字</param>
    /// <param name="isLeft">是否左边显示</param>
    public void Play(string _avatarName, bool isLeft, int _cameraDepth,PlayType _type)
    {
        currentPlayType = _type;
        switch (_type)
        {
            case PlayType.Normal:
            case PlayType.Guide:
                ToNormal();
                break;
            case PlayType.Plot:
                ToPlot();
                break;
        }
        // isLeft picks only Left or Right; DiLaoMercen can be reached only through the overloads
        // that take a RoleModelSaveType.
        RoleModelSaveType _saveType = RoleModelSaveType.Left;
        if (isLeft)
        {
            _saveType = RoleModelSaveType.Left;
        }
        else
        {
            _saveType = RoleModelSaveType.Right;
        }
        Play(_avatarName, _saveType, _cameraDepth);
    }

    public void Play(string _avatarName, RoleModelSaveType _saveType,int _cameraDepth, PlayType _type)
    {
        currentPlayType = _type;
        switch (_type)
        {
            case PlayType.Normal:
            case PlayType.Guide:
                ToNormal();
                break;
            case PlayType.Plot:
                ToPlot();
                break;
        }
        Play(_avatarName,_saveType, _cameraDepth);
    }

    /// <summary>
    /// 播放镜头
    /// </summary>
    /// <param name="_avatarName">模型名字</param>
    /// <param name="_saveType">保存/读取坐标的位置</param>
    /// <param name="_cameraDepth">镜头深度</param>
    public void Play(string _avatarName, RoleModelSaveType _saveType,int _cameraDepth = 2)
    {
        // The table is loaded once: first through HKResLoad, then from Resources if that returns
        // null. If both fail, the call logs and shows nothing.
        if (Table == null)
        {
            Table = (HKRoleModelDataTable)HKResLoad.GetInstance().LoadConfig("HKRoleModelTable");
            if (Table == null)
            {
                //加载HKAssetBundle资源错误或者为空
                Table = Resources.Load<HKRoleModelDataTable>("DataBaseTables/HKRoleModelTable");
            }
            //加载资源仍然为null
            if (Table == null)
            {
                HKDebug.Error("What's the Fuck BUG ! Connect Programer", "HKDEBUG");
                return;
            }
        }
        currentSelectedItem = null;
        // For "Hero", the row is chosen from the hero's occupation: 100 selects PreName
        // "Assassin", 0 selects "Human" and 101 selects "MoWu". Any other occupation leaves
        // currentSelectedItem null, so the generic lookup below searches for a row named "Hero".
        if (_avatarName == "Hero")
        {
            HKHeroL _hero = HKSpriteManager.GetInstance().Hero;

            //添加职业判断
            switch (_hero.Data.occupation)
            {
                case 100 :
                    // These loops do not break, so when several rows share a PreName the last one
                    // wins.
                    foreach (HKRoleModelItem item in Table.Data)
                    {
                        if (item.PreName == "Assassin")
                        {
                            currentSelectedItem = item;
                        }
                    }
                    break;

                case 0 :
                    foreach (HKRoleModelItem item in Table.Data)
                    {
                        if (item.PreName == "Human")
                        {
                            currentSelectedItem = item;
                        }
                    }
                    break;
                case 101:
                    foreach (HKRoleModelItem item in Table.Data)
                    {
                        if (item.PreName == "MoWu")
                        {
                            currentSelectedItem = item;
                        }
                    }
                    break;
            }
        }
        if (currentSelectedItem == null)
        {
            // Generic lookup by exact PreName match; it also covers a hero whose
            // occupation-specific row was not found.
            foreach (HKRoleModelItem item in Table.Data)
            {
                if (item.PreName == _avatarName)
                {
                    currentSelectedItem = item;
                }
            }
        }
        if (currentSelectedItem == null)
        {
            HKDebug.Error("The avatarID is Error : + " + _avatarName, "HKDEBUG");
            return;
        }
        if (_camera != null)
        {
            _camera.depth = _cameraDepth;
            // DiLaoMercen forces a depth-only clear even after ToPlot set SolidColor.
            if (_saveType == RoleModelSaveType.DiLaoMercen)
            {
                _camera.clearFlags = CameraClearFlags.Depth;
            }
        }

        if(ShowModel != null)
        {
            // Matching is by substring: a shown object whose name contains the row's PreName is
            // kept, and the method returns before any placement or setup. For example, a model
            // named "HumanX" counts as showing PreName "Human".
            if (ShowModel.name.Contains(currentSelectedItem.PreName))
            {
                //缓存池
                return;
            }
            EZ_PoolManager.Despawn(ShowModel.transform);
            ShowModel = null;
        }


        GameObject _prefab = null;
        if (_avatarName != "Hero")
        {
            // Non-hero prefabs are searched in HKNPC, then HKMonster, then HKHero, stopping at the
            // first non-null result.
            _prefab = HKResLoad.GetInstance().Load(_avatarName, false, AssetBundleType.Prefab, "HKSprite/HKNPC",false) as GameObject;
            if (_prefab == null)
            {
                _prefab = HKResLoad.GetInstance().Load(_avatarName, false, AssetBundleType.Prefab, "HKSprite/HKMonster",false) as GameObject;
            }
            if (_prefab == null)
            {
                _prefab = HKResLoad.GetInstance().Load(_avatarName, false, AssetBundleType.Prefab, "HKSprite/HKHero",false) as GameObject;
            }
        }
        else
        {
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;
            int value = (int)(hero.playerState);
            // For the hero, the live scene object itself serves as the spawn template.
            // humanPlayerL's object is used when playerState converts to 1 through 6, and the
            // hero's own object otherwise.
            if (value > 0 && value < 7)
            {
                _prefab = hero.humanPlayerL.gameObject;
            }
            else
            {
                _prefab = HKSpriteManager.GetInstance().Hero.gameObject;
            }
        }
        if (_prefab == null)
        {
            HKDebug.Error("The avatarID is Error : + " + _avatarName, "HKDEBUG");
            return;
        }

        // Spawned at the origin, then parented under ModelRoot. StringToTransform below then
        // overwrites the placement.
        ShowModel = EZ_PoolManager.Spawn(_prefab.transform, Vector3.zero, new Quaternion()).gameObject;
        ShowModel.transform.parent = ModelRoot.transform;

        // This searches under the whole window, not just ShowModel, so every skinned mesh in the
        // window is re-enabled.
        SkinnedMeshRenderer[] _skinMeshs = this.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (_skinMeshs.Length > 0)
        {
            foreach (SkinnedMeshRenderer skin in _skinMeshs)
            {
                if (null != skin)
                    skin.enabled = true;
            }
        }

        // The save type picks which of the row's transform strings places the model; DiLaoMercen
        // falls into the final else.
        if (_saveType == HKRoleModelWindow.RoleModelSaveType.Left)
        {
            HKTranslateTools.StringToTransform(currentSelectedItem.LeftTransform, ShowModel.transform);
            HKDebug.Log("读取到的左边坐标为：" + currentSelectedItem.LeftTransform.Position, "g", "HKDEBUG");
        }
        else if (_saveType == HKRoleModelWindow.RoleModelSaveType.Right)
        {
            HKTranslateTools.StringToTransform(currentSelectedItem.RightTransform, ShowModel.transform);
            HKDebug.Log("读取到的右边坐标为：" + currentSelectedItem.RightTransform.Position, "g", "HKDEBUG");
        }
        else
        {
            HKTranslateTools.StringToTransform(currentSelectedItem.DiLaoMercenTransform, ShowModel.transform);
            HKDebug.Log("读取到的地牢佣兵坐标为：" + currentSelectedItem.RightTransform.Position, "g", "HKDEBUG");
        }

        HKDebug.Log("模型坐标是：" + ShowModel.transform.position, "g", "HKDEBUG");

        //UI跨平台调整

        //黑边
        float _adjust = 16f / 9f - (float)Screen.width / (float)Screen.height;

        Vector3 pos = ShowModel.transform.position;
        // _adjust is zero at 16:9 and grows as the screen gets narrower. At 4:3 it is 16/9 − 4/3 ≈
        // 0.444, so a z of 10 becomes 10 × 0.444 + 10 ≈ 14.44. Wider screens give a negative value
        // and pull z in.
        pos.z = pos.z * _adjust + pos.z;
        ShowModel.transform.position = pos;

        // Every transform returned by GetAllChildren is moved to HKSpriteLayer.
        List<Transform> _models = HKFindTools.GetAllChildren(ShowModel.transform);
        foreach (Transform _transform in _models)
        {
            _transform.gameObject.layer = LayerMask.NameToLayer("HKSpriteLayer");
        }

        Animator _animator = ShowModel.GetComponent<Animator>();
        if (_animator != null)
        {
            // Root motion is turned off so animations play in place at the stored position instead
            // of moving the model.
            _animator.applyRootMotion = false;
        }


        CharacterController _characterController = ShowModel.GetComponent<CharacterController>();
        //给Hero添加一个旋转的组件
        if(currentPlayType == PlayType.Normal)
        {
            // Defaults of height 2, radius 1 and centre (0,1,0) apply when there is no
            // CharacterController. The capsule centre is raised 1.5 on y, so the default becomes
            // (0,2.5,0).
            float _height = 2;
            Vector3 _center = new Vector3(0,1,0);
            float _radius = 1;
            if(_characterController != null)
            {
                _height = _characterController.height;
                _center = _characterController.center;
                _radius = _characterController.radius;
            }
            Collider[] _allcollider = ShowModel.transform.GetComponentsInChildren<Collider>();
            // All colliders, including any existing CapsuleCollider, are disabled first. The
            // capsule is then re-enabled below as the only active one, set as a trigger.
            foreach(Collider _collider in _allcollider)
            {
                _collider.enabled = false;
            }
            CapsuleCollider _ccollider = ShowModel.GetComponent<CapsuleCollider>();
            if(_ccollider == null)
            {
                _ccollider = ShowModel.AddComponent<CapsuleCollider>();
            }
            _ccollider.enabled = true;
            _ccollider.height = _height;
            _ccollider.radius = _radius;
            _ccollider.center = _center + new Vector3(0,1.5f,0);
            _ccollider.isTrigger = true;
            SpinWithMouse _spin = ShowModel.GetComponent<SpinWithMouse>();
            if (_spin == null)
            {
                _spin = ShowModel.AddComponent<SpinWithMouse>();
            }
            // Reuses an existing SpinWithMouse, or adds one, and sets its speed to 2 on every
            // call.
            _spin.speed = 2;

            _camera.gameObject.SetActive(false);
            _camera.gameObject.SetActive(true);
        }



        ParticleSystem[] _pss = ShowModel.transform.GetComponentsInChildren<ParticleSystem>();
        if (_pss != null && _pss.Length > 0)
        {
            foreach (var p in _pss)
            {
                if (null == p)
                    continue;
                // Only particle systems tagged FX_Tuowei are stopped; other effects keep playing
                // on the displayed model.
                if (p.tag == "FX_Tuowei")
                {
                    p.Stop();
                }
            }
        }
        if (_characterController != null)
        {
            // The CharacterController and HKSpriteL are disabled last, after their size values
            // have been read for the capsule.
            _characterController.enabled = false;
        }

        HKSpriteL hkSpriteL = ShowModel.GetComponent<HKSpriteL>();
        if(hkSpriteL != null)
        hkSpriteL.enabled = false;
    }

}
