/*
 * Keeps a singleton registry of UI windows keyed by window type, and of roots (the parent objects
 * windows live under), and drives their opening and closing. Windows register through
 * RegistWindow, which copies their configured lists into a WindowItem. OpenWindow instantiates a
 * prefab under the matching open root when needed, opens that root, claims or queues the single
 * modal slot, closes conflicting windows, opens prerequisite windows, then shows the window and
 * runs its hooks. CloseWindow undoes this: it hands the modal slot to the queued window with the
 * lowest priority value and, while isAutoOpenCloseWindow is on, cascades closes and reopens
 * through preWindowDictionary and the per-item lists. Fog and JoyPanel are handled as pseudo
 * windows that toggle scene fog and the joystick, and a particle table keeps copied UI effects
 * following, and shown only with, their source.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.CymeRix.HKModel.HKUI.L;
using System;
using Assets.CymeRix.HKUI.Test;
using System.Linq;
using Assets.CymeRix.HKModel;
using Assets.HKBaseRes.HKArtScripts;

/// <summary>
/// HK界面管理
/// </summary>
public class HKUIManager : HKSingletonMonoBehaviour<HKUIManager>
{
    #region 成员变量

    // 当前点击的按钮脚本
    public UIButton currentClick;

    // 界面传入的参数
    public object callParam;

    // 界面返回的参数
    public object returnParam;

    public bool SpriteUIBan;

    /// <summary>
    /// 界面特效挂载节点
    /// </summary>
    private GameObject mEffectRoot;

    /// <summary>
    /// 窗口集合,使用字典类型方便查询
    /// </summary>
    private Dictionary<HKUIDefine.WindowType, WindowItem> _hkWidnows = new Dictionary<HKUIDefine.WindowType, WindowItem>();

    /// <summary>
    /// 当前模态窗口
    /// </summary>
    HKUIDefine.WindowType currentModelWindow = HKUIDefine.WindowType.None;
    /// <summary>
    /// 缓存模态窗口
    /// </summary>
    List<HKUIDefine.WindowType> ModelWindowList = new List<HKUIDefine.WindowType>();

    /// <summary>
    /// 该字段被用于实现窗口打开时自动打开或者关闭窗口
    /// </summary>
    Dictionary<HKUIDefine.WindowType, List<HKUIDefine.WindowType>> preWindowDictionary = new Dictionary<HKUIDefine.WindowType, List<HKUIDefine.WindowType>>();

    /// <summary>
    /// Root集合,使用字典类型方便查询
    /// </summary>
    private Dictionary<HKUIDefine.RootType, RootItem> _hkRoots = new Dictionary<HKUIDefine.RootType, RootItem>();

    /// <summary>
    /// 是否自动打开关闭窗口
    /// </summary>
    bool isAutoOpenCloseWindow = true;
    /// <summary>
    /// 全局是否自动打开关闭窗口
    /// </summary>
    public static bool IsAutoOpenCloseWindow
    {
        get
        {
            return GetInstance().isAutoOpenCloseWindow;
        }
        set
        {
            HKDebug.LogBlue("全局是否自动打开关闭窗口被设置为了:" + value, "UI");
            // The flag is stored on the singleton, so every caller shares it. It gates conflict
            // closing and prerequisite opening in OpenWindow, and the dependent, reopen and
            // reclose cascades in CloseWindow. Closes made with isAutoSet false skip those
            // cascades whatever this flag says.
            GetInstance().isAutoOpenCloseWindow = value;
        }
    }

    /// <summary>
    /// UI挂载Root节点
    /// </summary>
    public static UIRoot Root2D;

    /// <summary>
    /// UI特效对象池
    /// </summary>
    public static Transform UIPool;

    /// <summary>
    /// 隐藏界面偏移位置
    /// </summary>
    Vector3 OuterSpacePosition = new Vector3(17000f, 0, 0);

    /// <summary>
    /// 当前激活的Root
    /// </summary>
    public List<HKUIRoot> currentRoots = new List<HKUIRoot>();


    /// <summary>
    /// 禁止的窗口
    /// 被该集合记录的窗口，禁止打开，详情不处理
    /// </summary>
    public readonly List<HKUIDefine.WindowType> BanWindows = new List<HKUIDefine.WindowType>();

    /// <summary>
    /// 界面中保存的特效
    /// </summary>
    Dictionary<ParticleSystem, ParticleSystem> saveDictionary = new Dictionary<ParticleSystem, ParticleSystem>();
    #endregion
    /// <summary>
    /// 再Awake中查找2DRoot路径
    /// </summary>
    void Awake()
    {
        GameObject root2d = GameObject.Find("HKUI Root(2D)");
        // Root2D stays null when no object with this exact name exists at Awake; nothing else here
        // reassigns it.
        if (root2d != null) Root2D = root2d.GetComponent<UIRoot>();

        // Requires an object named HKUIPool to exist in the scene when this component awakes,
        // since .transform is read straight off the Find result.
        UIPool = GameObject.Find("HKUIPool").transform;
    }

    /// <summary>
    /// 打开摇杆.
    /// 该处需要提取抽象.2016,5,3
    /// </summary>
    public void JoyOpen()
    {
        HKGuanQiaPlay.Log("临时函数,一定要记得替换。打个日志提醒自己。 by Sam 2016,4,30");
        // OpenWindow calls this right after the joystick manager shows the joystick, so the
        // city-main manager is switched on together with the joystick.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShowCityMainPar(true);
    }

    /// <summary>
    /// 关闭摇杆
    /// </summary>
    public void JoyClose()
    {
        // CloseWindow(JoyPanel) calls this after hiding the joystick, the counterpart of JoyOpen.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShowCityMainPar(false);
    }

    /// <summary>
    /// 注册窗口
    /// </summary>
    /// <param name="_window"></param>
    public void RegistWindow(HKUIWindow _window)
    {
        // On a repeat registration only the window component is replaced. The root, the four
        // window lists, the sound and both flags keep the values from the first registration,
        // which is how a re-instantiated window is reattached to its entry.
        if (_hkWidnows.ContainsKey(_window.windowType))
        {
            WindowItem item = _hkWidnows[_window.windowType];
            item.win = _window.gameObject.GetComponent<HKUIWindowBase>();
            //取消重复注册错误,不知道为啥导致重复了.不影响正常功能.
            HKDebug.Log("Register window : " + _window.windowType, "g", "UI");
            return;
        }

        // Each list is built with new List<T>(...), so the WindowItem owns copies and later
        // changes to them do not write back into the window's own arrays.
        WindowItem windowItem = new WindowItem();
        windowItem.win = _window.gameObject.GetComponent<HKUIWindowBase>();
        windowItem.root = _window.Root;
        // openWindows are opened before this window while auto handling is on. closeWindows are
        // closed when it opens. reOpenWindows are opened after it closes, unless the window
        // reopened something itself. reCloseWidnows are closed after it closes.
        windowItem.openWindows = new List<HKUIDefine.WindowType>(_window.前置窗口);
        windowItem.closeWindows = new List<HKUIDefine.WindowType>(_window.冲突窗口);
        windowItem.reOpenWindows = new List<HKUIDefine.WindowType>(_window.关闭时打开窗口);
        windowItem.reCloseWidnows = new List<HKUIDefine.WindowType>(_window.关闭时关闭窗口);
        windowItem.openSound = _window.打开音效;
        windowItem.isMaximize = _window.是否全屏窗口;
        // isModelWindow makes OpenWindow route this window through the single currentModelWindow
        // slot and the ModelWindowList queue.
        windowItem.isModelWindow = _window.是否队列弹窗;

        _hkWidnows.Add(_window.windowType, windowItem);
        HKDebug.Log("Register window : " + _window.windowType, "g", "UI");
    }

    /// <summary>
    /// 打开Root,如果已经打开,则刷新窗口到默认窗口
    /// </summary>
    /// <param name="_type"></param>
    public void OpenRoot(HKUIDefine.RootType _type, bool _ForceRefresh = true)
    {
        GameObject instance = null;
        //首先从内存中查找,如果没有则复制预设
        HKUIRoot tempRoot = null;
        // Looks for an already instantiated root of this type. Roots stay in currentRoots after
        // being closed, so a closed root is found here and reused.
        for (int i = 0; i < currentRoots.Count; i++)
        {
            if (currentRoots[i].RootType == _type)
            {
                tempRoot = currentRoots[i];
                break;
            }
        }
        // First use of this root type: it is built from a Resources prefab under the scene's 2D UI
        // root, its settings are recorded, and other roots that may not coexist with it are
        // closed.
        if (tempRoot == null)//说明没有找到,找不到就创建新的
        {
            HKDebug.LogOrange("打开Root:" + _type, "UI");
            GameObject obj = GameObject.Find("HKUI Root(2D)");
            GameObject prefab = Resources.Load("HKUI/HKUIRoot/" + HKUIDefine.HKUiRootPath[_type]) as GameObject;

            instance = NGUITools.AddChild(obj, prefab);
            HKDebug.Log("打开Root:" + _type + "成功", "g", "UI");
            //得到gameobject的UIroot脚本组件
            tempRoot = instance.GetComponent<HKUIRoot>();

            if (_hkRoots == null)
            {
                _hkRoots = new Dictionary<HKUIDefine.RootType, RootItem>();
            }
            // The RootItem is recorded once per root type, copying the default window list and the
            // coexisting root list from the first instance.
            if (!_hkRoots.ContainsKey(tempRoot.RootType))
            {
                RootItem ri = new RootItem();
                ri.defaultWindow = new List<HKUIDefine.WindowType>(tempRoot.默认窗口);
                ri.withRoot = new List<HKUIDefine.RootType>(tempRoot.可共生窗口);
                _hkRoots.Add(tempRoot.RootType, ri);
            }
            // The new root is added before the loop below, which then skips it because its type
            // matches.
            currentRoots.Add(tempRoot);
            //暂时方式
            foreach (HKUIRoot root in currentRoots)
            {
                if (root.RootType == tempRoot.RootType)
                {
                    continue;
                }
                // A root survives only if its type appears in the new root's coexist list.
                // Example: the new root lists [A] while roots A and B exist, so B is closed and A
                // is kept. In this branch roots are closed even if already closed; CloseWindow
                // returns early for windows that are not open, so the only effect is IsOpen =
                // false.
                if (!tempRoot.可共生窗口.Any(_rootType =>
                {
                    return root.RootType == _rootType;
                }))
                {
                    CloseRoot(root);
                }
            }
            //首次打开root仅打开默认窗口
            foreach (var def in tempRoot.默认窗口)
            {
                // OpenWindow calls OpenRoot(root, false) for each window. The root is already in
                // currentRoots but IsOpen is still false, so that inner call takes the else
                // branch, skips the defaults and marks the root open. Later defaults then hit the
                // IsOpen early return.
                OpenWindow(def, true);
            }
            //刷新后不产生禁用窗口.
            BanWindows.Clear();
        }
        else//已经有Root
        {
            // An open root returns at once, even when _ForceRefresh is true. The default-window
            // refresh only happens when a closed root is reopened.
            if (tempRoot.IsOpen)
            {
                return;
            }
            HKDebug.LogOrange("打开Root:" + _type, "UI");
            foreach (HKUIRoot root in currentRoots)
            {
                if (root.RootType == tempRoot.RootType)
                {
                    continue;
                }
                if (!tempRoot.可共生窗口.Any(_rootType =>
                {
                    return root.RootType == _rootType;
                }))
                {
                    // Unlike first creation, this pass closes only incompatible roots that are
                    // currently open.
                    if (root.IsOpen)
                    {
                        CloseRoot(root);
                    }
                }
            }
            // OpenWindow passes false here so that opening a single window reopens its root
            // without also reopening the root's default windows.
            if (_ForceRefresh)
            {
                //首次打开root仅打开默认窗口
                foreach (var def in tempRoot.默认窗口)
                {
                    OpenWindow(def, true);
                }
                //刷新后不产生禁用窗口.
                BanWindows.Clear();
            }
        }
        // Marked open last, after incompatible roots were closed and the defaults opened.
        tempRoot.IsOpen = true;
    }

    //查询方法
    public List<HKUIDefine.WindowType> GetAllOpenWindowByRoot(HKUIDefine.RootType _root)
    {
        List<HKUIDefine.WindowType> wins = new List<HKUIDefine.WindowType>();
        foreach (var item in _hkWidnows)
        {
            if (item.Value.root != _root)
            {
                continue;
            }
            // Entries whose window object is missing or destroyed compare equal to null in Unity
            // and are left out.
            if (item.Value.win != null && item.Value.win.IsOpen)
            {
                wins.Add(item.Key);
            }
        }
        return wins;
    }

    /// <summary>
    /// 关闭Root,并关闭所有Root下的窗口
    /// </summary>
    /// <param name="_type"></param>
    public void CloseRoot(HKUIDefine.RootType _type)
    {
        // Returns silently when no root of this type has been instantiated.
        HKUIRoot Root = currentRoots.FirstOrDefault<HKUIRoot>(root =>
        {
            return root.RootType == _type;
        });
        if (Root != null)
        {
            CloseRoot(Root);
        }
    }

    /// <summary>
    /// 通过Root得到正在激活的窗口
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public List<HKUIDefine.WindowType> GetActiveWindowByRoot(HKUIDefine.RootType _type)
    {
        List<HKUIDefine.WindowType> window = new List<HKUIDefine.WindowType>();
        foreach (var item in _hkWidnows)
        {
            // Same result as GetAllOpenWindowByRoot, with an extra guard against a null
            // WindowItem.
            if (item.Value != null && item.Value.win != null && item.Value.root == _type && item.Value.win.IsOpen && !window.Contains(item.Key))
            {
                window.Add(item.Key);
            }
        }
        return window;
    }

    /// <summary>
    /// 关闭Root下的所有窗口
    /// </summary>
    /// <param name="_root"></param>
    private void CloseRoot(HKUIRoot _root)
    {
        // Windows are matched by the root recorded at registration. CloseWindow is called with
        // isAutoSet false, so no reopen, dependent or cascade closes run. Modal-slot handoff and
        // LifeByScene destruction inside CloseWindow still happen.
        foreach (var item in _hkWidnows)
        {
            if (item.Value.root == _root.RootType)//Root的类型从窗口取途径
            {
                CloseWindow(item.Key, false);
            }
        }
        // The HKUIRoot object itself stays instantiated and stays in currentRoots; only its flag
        // changes, so OpenRoot can reuse it.
        _root.IsOpen = false;
        HKDebug.Log("关闭了Root:" + _root.RootType, "g", "UI");
    }

    /// <summary>
    /// 删除Root
    /// </summary>
    /// <param name="_type"></param>
    public void DelRoot(HKUIDefine.RootType _type)
    {
        //改用 from 方式获 得gameobject.
        HKUIRoot root = currentRoots.FirstOrDefault<HKUIRoot>(_root =>
        {
            // Only a root already in currentRoots counts; otherwise the failure is just logged.
            return _root.RootType == _type;
        });
        if (root != null)
        {
            HKDebug.Log("删除了Root:" + root.RootType, "g", "UI");
            // Only window objects are destroyed. The WindowItem entries stay registered, and once
            // Unity destroys the objects the win null checks elsewhere treat them as missing, so
            // OpenWindow instantiates them again. The root object stays in currentRoots.
            var keys = _hkWidnows.Keys.ToArray();
            foreach (var item in keys)
            {
                if (_hkWidnows[item].root == _type)
                {
                    //限制只能删除目标Root下的信息。
                    DestoryWindow(item);//删除Root管理下的内容
                }
            }
        }
        else
        {
            HKDebug.Log("关闭Root失败，Root没有打开:" + _type, "g", "UI");
        }
    }

    /// <summary>
    /// 窗口是否打开
    /// </summary>
    /// <param name="_type">窗口类型</param>
    /// <returns></returns>
    public bool IsOpen(HKUIDefine.WindowType _type)
    {
        // Unregistered types and entries whose window was destroyed both report closed.
        if (_hkWidnows.ContainsKey(_type))
        {
            if (_hkWidnows[_type].win != null)
            {
                return _hkWidnows[_type].win.IsOpen;
            }
        }
        return false;
    }

    /// <summary>
    /// 得到窗口，如果不存在返回空
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="needInstanceWindow"></param>
    /// <returns></returns>
    public GameObject GetWindow(HKUIDefine.WindowType _type, bool needInstanceWindow = false)
    {
        // With needInstanceWindow the prefab is created first. The lookup below finds it only once
        // the new window has registered through RegistWindow.
        if (needInstanceWindow)
        {
            InstanceWindow(_type);
        }
        if (_hkWidnows.ContainsKey(_type))
        {
            if (_hkWidnows[_type].win != null)
            {
                return _hkWidnows[_type].win.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// 得到新窗口
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="needInstanceWindow"></param>
    /// <returns></returns>
    public T GetWindow<T>(HKUIDefine.WindowType _type, bool needInstanceWindow = false) where T : HKUIWindowBase
    {
        // Same flow as the non-generic overload. The as cast returns null when the window is not
        // of type T.
        if (needInstanceWindow)
        {
            InstanceWindow(_type);
        }
        if (_hkWidnows.ContainsKey(_type))
        {
            if (_hkWidnows[_type].win != null)
            {
                return _hkWidnows[_type].win as T;
            }
        }
        return null;
    }

    /// <summary>
    /// 打开窗口,返回实际打开的窗口类型
    /// </summary>
    /// <param name="_type">窗口类型</param>
    public T OpenWindow<T>(HKUIDefine.WindowType _type, bool _playAnimation = false) where T : HKUIWindowBase
    {
        // Returns null whenever the non-generic call does: None, Fog, JoyPanel, banned, queued
        // behind a modal window, or not registered.
        GameObject obj = OpenWindow(_type, _playAnimation);
        if (obj != null)
        {
            return obj.GetComponent<HKUIWindowBase>() as T;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 实例化窗口
    /// </summary>
    /// <param name="_type"></param>
    public void InstanceWindow(HKUIDefine.WindowType _type)
    {
        // A live registered window is never instantiated twice.
        if (_hkWidnows.ContainsKey(_type) && _hkWidnows[_type].win != null)
        {
            return;
        }
        // These two types are handled as pseudo windows in OpenWindow and CloseWindow and have no
        // prefab.
        if (_type == HKUIDefine.WindowType.JoyPanel || _type == HKUIDefine.WindowType.Fog)
        {
            return;
        }
        HKDebug.LogBlue("实例化窗口:" + _type, "UI");
        // Prefab path and owning root type come from the window data manager's model for this
        // type.
        WindowModel model = HKSingletonMonoBehaviour<HKUIWindowDataManager>.GetInstance().getModelByType(_type);
        if (model == null)
        {
            HKDebug.Error("没有找到窗口对象的本地数据:" + _type, "HKDEBUG");
            return;
        }
        // The asset bundle load is tried first. Resources.Load with the same path is the fallback
        // only when the bundle returns nothing.
        GameObject prefab = HKResLoad.GetInstance().Load(model.Path, false, AssetBundleType.Prefab, null, false) as GameObject;
        if (prefab == null)
        {
            HKDebug.Log("使用本地预制体:" + _type, "g", "HKDEBUG");
            prefab = Resources.Load<GameObject>(model.Path);
        }
        if (prefab == null)
        {
            HKDebug.Error(string.Format("找不到窗口{0}的预制体，路径为{1}", _type, model.Path), "HKDEBUG");
            return;
        }
        // The instance is added under each current root whose type matches the model's root. If
        // that root has never been instantiated, nothing is created and nothing is logged.
        for (int i = 0; i < currentRoots.Count; i++)
        {
            if (currentRoots[i].RootType == model.RootType)
            {
                NGUITools.AddChild(currentRoots[i].gameObject, prefab);
            }
        }
        prefab = null;
    }

    /// <summary>
    /// 打开窗口,返回实际打开的窗口类型
    /// </summary>
    /// <param name="_type">窗口类型</param>
    public GameObject OpenWindow(HKUIDefine.WindowType _type, bool playAnimation = false)
    {
        // None is the empty value used for the modal slot and queue, so it never opens.
        if (_type == HKUIDefine.WindowType.None)
        {
            return null;
        }
        HKDebug.LogMagenta("打开窗口:" + _type, "UI");
        if (_hkWidnows == null)
        {
            HKDebug.LogOrange("窗口打开失败", "UI");
            return null;
        }
        // Instantiation happens before the ban check, so a banned window is still created; it just
        // isn't shown.
        if (!_hkWidnows.ContainsKey(_type) || _hkWidnows[_type].win == null || _hkWidnows[_type].win.gameObject == null)
        {
            InstanceWindow(_type);
        }
        // BanWindows is filled by AddBanWindow and emptied whenever OpenRoot refreshes its
        // defaults.
        if (BanWindows.Contains(_type))
        {
            HKDebug.LogMagenta("当前状态禁止打开 " + _type, "UI");
            return null;
        }
        // Fog is not a window: opening it only turns on RenderSettings.fog.
        if (_type == HKUIDefine.WindowType.Fog)
        {
            RenderSettings.fog = true;
            return null;
        }
        else if (_type == HKUIDefine.WindowType.JoyPanel)
        {
            //判断是否可以打开控制面板
            if (currentModelWindow != HKUIDefine.WindowType.None)
            {
                // The joystick is refused while any window holds the modal slot or any open
                // registered window is maximized. CloseWindow reopens it when the last queued
                // modal window closes.
                HKDebug.Error("模态窗口：" + currentModelWindow + "没有关闭，摇杆不能打开", "HKDEBUG");
                return null;
            }
            foreach (var item in _hkWidnows.Values)
            {
                if (item.win != null && item.win.IsOpen && item.isMaximize)
                {
                    HKDebug.Error("全屏窗口:" + item.win.gameObject + "没有关闭，摇杆不能打开", "HKDEBUG");
                    return null;
                }
            }
            // When level play data exists, showing the joystick moves the level into the Procing
            // state; closing it moves the level back to Paurse.
            if (HKGuanQiaPlay.Instance.data != null)
            {
                HKGuanQiaPlay.Instance.ToState(GuanQiaState.Procing);
            }
            HKDebug.Log("打开控制面板", "g", "UI");

            // The joystick is shown through its own manager rather than as a registered window, so
            // JoyPanel never has a WindowItem.
            HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().Show(playAnimation);

            //打开成功后打开城市图标禁用界面.
            JoyOpen();
            return null;
        }

        // An already open window is returned as is, without rerunning hooks, sound or animation.
        if (IsOpen(_type))
        {
            return HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(_type);
        }
        // Only registered types can open. If InstanceWindow did not lead to a registration, the
        // call falls through to the warning at the end.
        if (_hkWidnows.ContainsKey(_type))
        {
            //先行打开Root.后打开窗口
            OpenRoot(_hkWidnows[_type].root, false);

            // Only one modal window shows at a time. Example: A holds the slot and B is opened, so
            // B is queued once and its object is returned without being shown or marked open.
            if (_hkWidnows[_type].isModelWindow)
            {
                if (currentModelWindow != HKUIDefine.WindowType.None)
                {
                    HKDebug.Log("当前已打开模态窗口：" + currentModelWindow + "，" + _type + "被加入到队列中", "g", "HKDEBUG");
                    if (!ModelWindowList.Contains(_type))
                    {
                        ModelWindowList.Add(_type);
                    }
                    return HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(_type);
                }
                else
                {
                    // The slot is claimed before the rest of the open steps run, and CloseWindow
                    // releases it.
                    currentModelWindow = _type;
                }
            }

            //关闭冲突界面.自动关闭功能打开时才正常启用
            if (isAutoOpenCloseWindow)
            {
                // Conflicts are closed with isAutoSet true, so their own dependent, reopen and
                // reclose cascades run too.
                foreach (var item in _hkWidnows[_type].closeWindows)
                {
                    CloseWindow(item, true);
                }
            }
            //打开前置界面. 自动打开功能打开时才正常启用.
            if (isAutoOpenCloseWindow)
            {
                foreach (var item in _hkWidnows[_type].openWindows)
                {
                    // preWindowDictionary maps each prerequisite to the windows that pulled it in.
                    // Closing the prerequisite later closes those dependents as well. Duplicate
                    // dependents are not added.
                    if (preWindowDictionary.ContainsKey(item))
                    {
                        if (!preWindowDictionary[item].Contains(_type))
                        {
                            preWindowDictionary[item].Add(_type);
                        }
                    }
                    else
                    {
                        preWindowDictionary.Add(item, new List<HKUIDefine.WindowType>() { _type });
                    }
                    // Prerequisites open recursively, without animation, after conflicts are
                    // closed and before this window is shown.
                    OpenWindow(item);
                }
            }
            // IsOpen is set before activation and OnOpen, so code run from OnOpen already sees the
            // window as open.
            _hkWidnows[_type].win.IsOpen = true;
            if (_hkWidnows[_type].win != null)
            {
                _hkWidnows[_type].win.gameObject.SetActive(true);
            }
            // Each maximized window opens the shared pad-back window; CloseWindow closes it again
            // for maximized windows.
            if (_hkWidnows[_type].isMaximize)
            {
                HKUIPadBackWindow.Open();
                HKDebug.LogBlue("窗口:" + _type + "打开了适配窗口", "UI");
            }

            //如果当前处于主城，那么非强制打开的窗口将导致自动寻路的停止
            if (HKApplicationEvent.InCity() && !HKUIDefine.OpenWindow_DontStopNavList.Contains(_type))
            {
                // In the city, opening any window outside HKUIDefine.OpenWindow_DontStopNavList
                // while the hero is navigating broadcasts the running-destroy event.
                if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.m_navToTarget)
                {
                    HKEventSystem.getInstance().broadcastEvent((int)HKEventSystemType.RUNNING_DESTROY_EVENT, null);
                }
            }

            HKUIWindowBase win = _hkWidnows[_type].win;
            if (win != null)
            {
                // OnOpen runs after the object is active, the conflicts are closed and the
                // prerequisites are open.
                win.OnOpen();
            }
            //播放窗口打开音效.
            if (!string.IsNullOrEmpty(_hkWidnows[_type].openSound))
            {
                // The configured open sound plays at volume 1 and is skipped when empty.
                HKAudio.Play(_hkWidnows[_type].openSound, 1f);
            }

            // An exception from any HKUIShowAnimation in the window is caught and logged, so the
            // window still counts as opened and is returned.
            try
            {
                //打开窗口时进行窗口动画层级调整.
                var win_ani = _hkWidnows[_type].win.GetComponentsInChildren<HKUIShowAnimation>();
                if (win_ani != null && win_ani.Length > 0)
                {
                    foreach (var ani in win_ani)
                    {
                        ani.show(playAnimation);
                    }
                }
            }
            catch (Exception)
            {
                HKDebug.Log(_type + "界面有错误，请呼叫Sam", "r", "UI");
            }
            return _hkWidnows[_type].win.gameObject;
        }

        // Reached when the type has no registration even after InstanceWindow, for example when
        // its root was not instantiated.
        HKDebug.LogOrange("第一打开窗口请手动先打开对应的Root", "UI");
        return null;
    }

    /// <summary>
    /// 插入当前打开模态窗口队列
    /// </summary>
    /// <param name="_type"></param>
    public void InterModelWindow(HKUIDefine.WindowType _type)
    {
        // Queues a modal window without opening it, for CloseWindow to choose from later.
        // Duplicates are rejected with an error log.
        if (ModelWindowList.Contains(_type))
        {
            HKDebug.Error("队列里已经有了" + _type.ToString() + "为什么还要插入？", "Sam");
        }
        else
        {
            ModelWindowList.Add(_type);

        }
    }

    /// <summary>
    /// 是否有模态窗口正在打开
    /// </summary>
    /// <returns></returns>
    public bool HasOpenModelWindow()
    {
        // The slot holds None whenever no modal window is open.
        if (currentModelWindow == HKUIDefine.WindowType.None)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 是否有被最大化的窗口
    /// </summary>
    /// <returns></returns>
    public bool HasMaxWindow()
    {
        foreach (var item in _hkWidnows.Values)
        {
            // Answers true when any registered window flagged as maximized is currently open.
            if (item.isMaximize && item.win.IsOpen)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 打开主城界面，包括 MainWindow 与摇杆
    /// </summary>
    /// <param name="delay_joy">延迟打开摇杆的时间</param>
    public void OpenCityMainUI(float delay_joy = 1.5f)
    {
        HKDebug.LogBlue("打开主城UI，遥感延迟：" + delay_joy, "HKDEBUG");
        // These four windows open in order through the normal OpenWindow path, so their roots,
        // conflicts and prerequisites are handled the usual way.
        List<HKUIDefine.WindowType> openWindow = new List<HKUIDefine.WindowType> { HKUIDefine.WindowType.MainCity,
            HKUIDefine.WindowType.MenuWindow,
            HKUIDefine.WindowType.MainHeroInfo,
            HKUIDefine.WindowType.TaskProgressWindow
        };
        for (int i = 0; i < openWindow.Count; i++)
        {
            HKUIManager.GetInstance().OpenWindow(openWindow[i]);
        }
        // The joystick delay is never below 0.05 seconds; for example, 0 becomes 0.05.
        if (delay_joy < 0.05f)
        {
            delay_joy = 0.05f;
        }
        // The delayed open is still refused if a modal or maximized window is open at the moment
        // it fires.
        HKToolsUtil.GetInstance().DelayExecute(delay_joy,
            delegate
            {
                HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
            }
        );
    }

    /// <summary>
    /// 更新窗口
    /// </summary>
    /// <param name="_type"></param>
    public void UpdateWindow(HKUIDefine.WindowType _type)
    {
        if (_hkWidnows.ContainsKey(_type))
        {
            // Unregistered types, null entries and destroyed windows are ignored.
            WindowItem item = _hkWidnows[_type];
            if (item == null || item.win == null)
            {
                return;
            }
            HKUIWindowBase win = item.win.GetComponent<HKUIWindowBase>();
            if (win.IsOpen)
            {
                // OnUpdateInfo runs only for an open window, so closed windows do not refresh.
                win.OnUpdateInfo();
            }
        }
    }

    /// <summary>
    /// 网络掉线
    /// </summary>
    public void OfflineEvent()
    {
        foreach (var window in _hkWidnows)
        {
            // Only windows that IsOpen reports as open receive the offline notice.
            if (IsOpen(window.Key))
            {
                window.Value.win.OfflineEvent();
            }
        }
    }
    /// <summary>
    /// 显示/隐藏窗口
    /// </summary>
    /// <param name="_type"></param>
    public void ShowOrHideWindow(HKUIDefine.WindowType _type, bool _isShow)
    {
        if (_hkWidnows.ContainsKey(_type))
        {
            WindowItem item = _hkWidnows[_type];
            if (item == null || item.win == null)
            {
                return;
            }
            HKUIWindowBase win = item.win.GetComponent<HKUIWindowBase>();
            if (_isShow)
            {
                // Showing calls OnShow only for an open window, while hiding always calls OnHide,
                // so a closed window can still receive OnHide.
                if (win.IsOpen)
                {
                    win.OnShow();
                }
            }
            else
            {
                win.OnHide();
            }
        }
    }

    /// <summary>
    /// 窗口加载后的初始化
    /// </summary>
    /// <param name="_type"></param>
    public void InitWindow(HKUIDefine.WindowType _type)
    {
        if (_hkWidnows.ContainsKey(_type))
        {
            WindowItem item = _hkWidnows[_type];
            if (item.win == null)
            {
                return;
            }
            HKUIWindowBase win = item.win.GetComponent<HKUIWindowBase>();
            // Init is passed straight to the window, whether it is open or not.
            win.Init();
        }
    }
    /// <summary>
    /// 隐藏窗口
    /// </summary>
    /// <param name="_type">窗口类型</param>
    public bool CloseWindow(HKUIDefine.WindowType _type, bool isAutoSet = true)
    {
        if (_hkWidnows == null)
        {
            HKDebug.LogOrange("窗口关闭失败", "UI");
            return false;
        }

        // Fog only turns off RenderSettings.fog.
        if (_type == HKUIDefine.WindowType.Fog)
        {
            RenderSettings.fog = false;
            return true;
        }
        else if (_type == HKUIDefine.WindowType.JoyPanel)
        {
            if (HKGuanQiaPlay.Instance.data != null)
            {
                // The level is paused unless its guanQiaId matches the one held by
                // HKShiLianManager.
                if (HKGuanQiaPlay.Instance.data.guanQiaId != HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().guanQiaId)
                {
                    HKGuanQiaPlay.Instance.ToState(GuanQiaState.Paurse);
                }
            }
            HKDebug.LogMagenta("关闭窗口:" + _type, "UI");

            // Hides the joystick and stops its animation via HKJoystickListener, then switches off
            // the city-main manager through JoyClose.
            HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().Hide(true);
            HKJoystickListener.isStopAnimation = true;
            JoyClose();
            return true;
        }
        // Unregistered, destroyed and already closed windows all return true. This method returns
        // false only when the window table is null, so the result does not say whether anything
        // was closed.
        if (!_hkWidnows.ContainsKey(_type))
        {
            return true;
        }
        if (_hkWidnows[_type].win == null)
        {
            return true;
        }
        if (!_hkWidnows[_type].win.IsOpen)
        {
            return true;
        }
        HKDebug.LogMagenta("关闭窗口:" + _type, "UI");

        // returnFlag records that the window's own ReOpen ran, which suppresses the reOpenWindows
        // pass below.
        bool returnFlag = false;
        if (_hkWidnows[_type].win != null)
        {
            if (_hkWidnows[_type].isModelWindow)
            {
                // Only the current slot holder frees the slot. Closing any other modal window
                // while it is open only logs an error and then closes normally.
                if (currentModelWindow == _type)
                {
                    currentModelWindow = HKUIDefine.WindowType.None;
                    if (ModelWindowList.Count != 0)
                    {
                        HKUIDefine.WindowType nextType = HKUIDefine.WindowType.None;

                        // Picks the queued type with the smallest ModelWindowPriority value; on a
                        // tie the earlier one stays. Example: a queue of [B:3, C:1, D:1] yields C.
                        for (int i = 0; i < ModelWindowList.Count; i++)
                        {
                            if (nextType == HKUIDefine.WindowType.None)
                            {
                                nextType = ModelWindowList[i];
                            }
                            else
                            {
                                if (HKUIDefine.ModelWindowPriority[ModelWindowList[i]] < HKUIDefine.ModelWindowPriority[nextType])
                                {
                                    nextType = ModelWindowList[i];
                                }
                            }
                        }
                        // The chosen window is not opened here. It becomes this window's only
                        // reopen target, so win.ReOpen below opens it, and it claims the slot
                        // through OpenWindow. It leaves the queue either way, even when isAutoSet
                        // is false and no reopen follows.
                        _hkWidnows[_type].win.ClearReOpen();
                        _hkWidnows[_type].win.AddReOpen(nextType);
                        ModelWindowList.Remove(nextType);
                    }
                    else if (_hkWidnows[_type].isModelWindow && ModelWindowList.Count == 0)
                    {
                        // With no queued modal window left, the joystick is reopened. OpenWindow
                        // still refuses it while any maximized window is open, including this one,
                        // since IsOpen is cleared only after this.
                        HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
                        //触发打开外城摇杆的消息
                        HKEventSystem.getInstance().broadcastEvent((int)HKEventSystemType.OPEN_EXTERIOR_JOYSTICK, true);
                    }
                }
                else
                {
                    // The else branch fires when the closing modal window does not hold the slot.
                    HKDebug.Error("模态窗口操作发生了奇怪的错误，看见联系Sam", "HKDEBUG");
                }
            }

            // The flag and the deactivation come before OnClose, so OnClose sees the window as
            // already closed.
            _hkWidnows[_type].win.IsOpen = false;
            _hkWidnows[_type].win.gameObject.SetActive(false);
            if (_hkWidnows[_type].isMaximize)
            {
                HKDebug.LogMagenta("窗口:" + _type + "关闭了适配窗口", "UI");
                HKUIPadBackWindow.Close();
            }
            HKUIWindowBase win = _hkWidnows[_type].win;
            if (win != null)
            {
                win.OnClose();
                //在这里可以执行一个判断，是否可以反复执行
                //因为不是所有的窗口都是push出来的，当重复点击界面上的关闭按钮时，会重复退栈
                //如此处理先改动老代码，回头再考虑全局的书写
                if (win.hasReOpen && isAutoSet)
                {
                    // ReOpen runs only with isAutoSet, so closes from CloseRoot never reopen
                    // anything.
                    win.ReOpen();
                    returnFlag = true;
                }
                var model = HKSingletonMonoBehaviour<HKUIWindowDataManager>.GetInstance().getModelByType(_type);
                // Windows whose model is not LifeByScene are destroyed on every close. Their entry
                // stays, and the next OpenWindow sees the null win and instantiates the window
                // again.
                if (!model.LifeByScene)
                {
                    Destroy(win.gameObject);
                }
            }
        }
        // Closes every window that listed this one as a prerequisite when it opened.
        if (isAutoSet && isAutoOpenCloseWindow && preWindowDictionary.ContainsKey(_type))
        {
            foreach (var item in preWindowDictionary[_type])
            {
                CloseWindow(item, true);
            }
        }
        // The configured reopen list is used only when the window's own ReOpen did not run.
        if (isAutoSet && isAutoOpenCloseWindow && !returnFlag)
        {
            foreach (var item in _hkWidnows[_type].reOpenWindows)
            {
                OpenWindow(item);
            }
        }
        if (isAutoSet && isAutoOpenCloseWindow)
        {

            // The reclose list runs last, after dependents were closed and reopens were done.
            foreach (var item in _hkWidnows[_type].reCloseWidnows)
            {
                CloseWindow(item, true);
            }
        }
        return true;
    }

    public void DestoryWindow(HKUIDefine.WindowType _type)
    {
        if (!_hkWidnows.ContainsKey(_type))
        {
            return;
        }
        //摇杆.and 背景界面不删除
        if (_type == HKUIDefine.WindowType.Fog || _type == HKUIDefine.WindowType.JoyPanel || _type == HKUIDefine.WindowType.BlackWindow)
        {
            return;
        }

        if (_hkWidnows[_type].win == null)
        {
            return;
        }

        // The window is closed and deactivated before Destroy, without OnClose, cascades or
        // modal-slot handling. The entry stays registered.
        _hkWidnows[_type].win.IsOpen = false;
        _hkWidnows[_type].win.gameObject.SetActive(false);

        GameObject windowObject = _hkWidnows[_type].win.gameObject;
        Destroy(windowObject);
        HKDebug.LogOrange("删除删除删除删除删除了窗口:" + _type, "HKDEBUG");
    }

    public void DestoryAllWindow()
    {
        var keys = _hkWidnows.Keys;
        // DestoryWindow never adds or removes keys, so iterating the live key collection is
        // unaffected.
        foreach (var item in keys)
        {
            DestoryWindow(item);
        }
    }

    /// <summary>
    /// 添加窗口入close的时候重新打开.
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_reOpenList"></param>
    public void AddReopenWindow(HKUIDefine.WindowType _type, List<HKUIDefine.WindowType> _reOpenList, bool clearReOpen = false)
    {
        if (!_hkWidnows.ContainsKey(_type) || _hkWidnows[_type].win == null)
        {
            // The lookup below requires the window to be registered once instantiation finishes.
            InstanceWindow(_type);
        }
        WindowItem item = _hkWidnows[_type];
        HKUIWindowBase win = item.win.GetComponent<HKUIWindowBase>();
        if (clearReOpen)
        {
            win.ClearReOpen();
        }
        // Each type is added through AddReOpen. With clearReOpen true, the list is emptied first,
        // so the new list replaces it.
        foreach (var reOpen in _reOpenList)
        {
            win.AddReOpen(reOpen);
        }
    }

    public void RemoveReopenWindow(HKUIDefine.WindowType _type, List<HKUIDefine.WindowType> _reOpenList)
    {
        if (_hkWidnows.ContainsKey(_type))
        {
            WindowItem item = _hkWidnows[_type];
            if (item == null || item.win == null)
            {
                return;
            }
            // Silently ignores unregistered types and destroyed windows.
            HKUIWindowBase win = item.win.GetComponent<HKUIWindowBase>();
            foreach (var reOpen in _reOpenList)
            {
                win.RemoveReOpen(reOpen);
            }
        }
    }

    //关闭所有窗口
    public void closeAllWindow()
    {
        foreach (var item in _hkWidnows)
        {
            //跳过模态窗口.模态窗口必须明确模态.
            if (item.Value == null || item.Value.win == null || !item.Value.win.IsOpen || item.Value.isModelWindow)
            {
                continue;
            }

            //不经过界面动态打开动态关闭.

            item.Value.win.gameObject.SetActive(false);
            item.Value.win.IsOpen = false;//只关闭指定窗口.

            HKDebug.LogMagenta("closeAllWindow---->关闭窗口:" + item.Key, "UI");
        }

        // The pad-back window is closed unconditionally, and the joystick goes through
        // CloseWindow, which may pause the current level.
        HKUIPadBackWindow.Close();
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
    }



    //特殊要求关闭，除了指定界面，其他都关闭
    public void closeAllWindow(List<HKUIDefine.WindowType> _holdWin)
    {
        foreach (var item in _hkWidnows)
        {
            // Same as closeAllWindow, except that the types in _holdWin are also left open.
            if (item.Value == null || _holdWin.Contains(item.Key) || item.Value.win == null || !item.Value.win.IsOpen || item.Value.isModelWindow)
            {
                continue;
            }

            //不经过界面动态打开动态关闭.

            item.Value.win.gameObject.SetActive(false);
            item.Value.win.IsOpen = false;//只关闭指定窗口.

            HKDebug.LogMagenta("closeAllWindow---->关闭窗口:" + item.Key, "UI");
        }

        HKUIPadBackWindow.Close();
        HKUIManager.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
    }

    // 禁止窗口操作.
    #region 窗口禁用功能
    /// <summary>
    /// 检查是否被禁止的窗口.
    /// </summary>
    /// <param name="_windowType"></param>
    /// <returns></returns>
    public bool IsBan(HKUIDefine.WindowType _windowType)
    {
        // The same list OpenWindow checks and OpenRoot clears on refresh.
        return (BanWindows.Contains(_windowType));
    }

    /// <summary>
    /// 添加窗口禁用.
    /// </summary>
    /// <param name="_windowType"></param>
    public void AddBanWindow(HKUIDefine.WindowType _windowType)
    {
        HKDebug.LogOrange("禁止了窗口:" + _windowType, "UI");

        // Duplicates are avoided, so one RemoveBanWindow call lifts a ban.
        if (!BanWindows.Contains(_windowType))
        {
            BanWindows.Add(_windowType);
        }
    }

    /// <summary>
    /// 移除窗口禁用.
    /// </summary>
    /// <param name="_windowType"></param>
    public void RemoveBanWindow(HKUIDefine.WindowType _windowType)
    {
        HKDebug.LogOrange("解除禁止窗口:" + _windowType, "UI");

        if (BanWindows.Contains(_windowType))
        {
            BanWindows.Remove(_windowType);
        }
    }
    #endregion

    //以下内容为UI新框架相关代码

    private static Dictionary<UILogicType, HKUIBaseL> _hkuiDict = new Dictionary<UILogicType, HKUIBaseL>();
    /// <summary>
    /// 注册相关界面
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="baseL"></param>
    public static void Regist(UILogicType _type, HKUIBaseL baseL)
    {
        // The first registration for a logic type wins; later ones only log a warning.
        if (_hkuiDict.ContainsKey(_type))
        {
            HKDebug.Warring("警报，出现重复注册的按钮:" + _type, "UI");
            return;
        }
        _hkuiDict.Add(_type, baseL);
    }

    public static HKUIBaseL GetUIEvent(UILogicType type, HKUIInterface _interface = null)
    {
        if (_hkuiDict.ContainsKey(type))
        {
            // A registered handler is shared. Every call overwrites its Interface, with null when
            // no interface is passed, which makes GetCdShader drop the registration.
            _hkuiDict[type].Interface = _interface;
            return _hkuiDict[type];
        }
        // Unregistered types get a new handler on each call, and it is not stored in _hkuiDict;
        // other types return null.
        switch (type)
        {
            case UILogicType.按压测试:
                return new HKUISkillPress(type, _interface);
            case UILogicType.登录:
                return new HKUILoginGame(type, _interface);
            case UILogicType.创建角色:
                return new HKUICreateRoleButton(type, _interface);
            case UILogicType.进入副本:
                return new HKUIEnterGuanQiaButton(type, _interface);
            case UILogicType.回到城市:
                return new HKUIBackCity(type, _interface);
            default:
                return null;
        }
    }

    /// <summary>
    /// 通过类型获得CDshader界面
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public HKUICdshade GetCdShader(UILogicType _type)
    {
        if (!_hkuiDict.ContainsKey(_type))
        {
            HKDebug.LogOrange("找不到<" + _type + ">的注册信息", "UI");
            return null;
        }
        // A registered handler with no Interface is removed from the table, so later lookups for
        // it fail until it is registered again.
        if (_hkuiDict[_type].Interface == null)
        {
            _hkuiDict.Remove(_type);
            return null;
        }
        // Returns null when the interface has no HKUICdshade component.
        return _hkuiDict[_type].Interface.GetComponent<HKUICdshade>();

    }


    #region 清理onpress参数
    public void ClearCallParam()
    {
        currentClick = null;
        // returnParam is left untouched.
        callParam = null;
    }
    #endregion

    /// <summary>
    /// 已经处于激活状态 也就是打开的窗口
    /// </summary>
    public IEnumerable<HKUIDefine.WindowType> ActiveWindows
    {
        // Returns a new list on each read, so the result does not change when windows open or
        // close afterwards.
        get { return _hkWidnows.Where(t => t.Value.win != null && t.Value.win.IsOpen).Select(x => x.Key).ToList(); }
    }

    #region 活跃窗口
    public List<HKUIDefine.WindowType> GetActiveWindows()
    {
        // Same filter as ActiveWindows, returned as a List.
        return _hkWidnows.Where(t =>
        {
            if (t.Value.win != null && t.Value.win.IsOpen)
            {
                return true;
            }
            return false;
        }).Select(x => x.Key).ToList();
    }

    #endregion

    /// <summary>
    /// 播放界面特效
    /// </summary>
    /// <param name="_particleSystem"></param>
    /// <param name="_isPlay"></param>
    public void PlayUIEffect(ParticleSystem _particleSystem, bool _isPlay = true, bool _isForword = false)
    {
        // The front root is found once and cached; the dialog root is looked up on every forward
        // call.
        if (mEffectRoot == null)
        {
            mEffectRoot = GameObject.Find("HKUI Root_Front(2D)");
        }
        GameObject dialogRoot = null;
        if (_isForword)
        {
            // Forward effects need the dialog root and use the UIDiaLog layer; all others use the
            // front root and the UIFront layer.
            dialogRoot = GameObject.Find("HKDialogUI Root(2D)");
            if (dialogRoot == null)
            {
                HKDebug.Log("没有找到特效播放节点:HKDialogUI Root(2D)", "r", "UI");
                return;
            }
        }
        if (mEffectRoot == null)
        {
            HKDebug.Log("没有找到特效播放节点:HKUI Root_Front(2D)", "r", "UI");
            return;
        }
        // The null check on the source comes after the root lookups, so a missing root is reported
        // first.
        if (_particleSystem == null)
        {
            HKDebug.Log("传入特效为空.", "r", "UI");
            return;
        }

        if (_isPlay)
        {
            // A copy of the source effect is instantiated and parented to the chosen root. It
            // takes the source's local scale and world position, and Update keeps it on that
            // position afterwards.
            GameObject _newObj = Instantiate(_particleSystem.gameObject);
            ParticleSystem _newParticle = _newObj.GetComponent<ParticleSystem>();
            if (_isForword)
            {
                _newParticle.transform.parent = dialogRoot.transform;
            }
            else
            {
                _newParticle.transform.parent = mEffectRoot.transform;
            }
            _newParticle.transform.localScale = _particleSystem.transform.localScale;
            _newParticle.transform.position = _particleSystem.transform.position;
            // Only one copy per source is kept: playing the same source again destroys the earlier
            // copy before recording the new one.
            if (saveDictionary.ContainsKey(_particleSystem))
            {
                HKDebug.Log("界面播放了重复特效，删除旧特效.", "g", "UI");
                if (saveDictionary[_particleSystem] != null)
                {
                    Destroy(saveDictionary[_particleSystem].gameObject);
                }
                saveDictionary.Remove(_particleSystem);
            }
            saveDictionary.Add(_particleSystem, _newParticle);


            // The layer is set on the children HKFindTools returns, so they render with the chosen
            // UI layer.
            var trans = HKFindTools.GetAllChildren(_newParticle.transform);
            foreach (var item in trans)
            {
                if (_isForword)
                {
                    item.gameObject.layer = LayerMask.NameToLayer("UIDiaLog");
                }
                else
                {
                    item.gameObject.layer = LayerMask.NameToLayer("UIFront");
                }
            }
            
            // Clear before Play restarts the copy from an empty state.
            _newParticle.gameObject.SetActive(true);
            _newParticle.Clear();
            _newParticle.Play();


            //为了兼容老特效
            HKSelfDestroy script = _newObj.GetComponent<HKSelfDestroy>();
            // A positive destroyTime on HKSelfDestroy destroys the copy after that many seconds.
            // Its entry stays until Update finds the copy gone and removes it.
            if (null != script && script.destroyTime > 0)
            {
                vp_Timer.In(script.destroyTime, () =>
                {
                    Destroy(_newObj);
                }, null);
            }
        }
        else
        {
            // With _isPlay false, the copy made for this source is destroyed and forgotten;
            // unknown sources are ignored.
            if (saveDictionary.ContainsKey(_particleSystem))
            {
                ParticleSystem target = saveDictionary[_particleSystem];
                if (target != null)
                {
                    Destroy(target.gameObject);
                }
                saveDictionary.Remove(_particleSystem);
            }
        }
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="_name">特效名称</param>
    public void PlayEffect(string _name)
    {

    }

    //更新特效所属UI组件的活跃状态//把所有窗口的这段代码独立出来了。通过读取窗口的IsOpen来确定主管引用此特效的窗口活跃状态
    void Update()
    {
        // Removals are collected and applied after the loop, because saveDictionary cannot be
        // changed while its keys are enumerated.
        List<ParticleSystem> deleteItem = new List<ParticleSystem>();
        foreach (var item in saveDictionary.Keys)
        {
            if (item != null && saveDictionary[item] != null)
            {
                // The copy follows the source's world position every frame.
                saveDictionary[item].transform.position = item.transform.position;
                List<Transform> fathers = HKFindTools.GetAllFather(item.transform);
                // The source's own transform is dropped, so the copy is shown only when every
                // other returned ancestor is active, whatever the source's own state is. All
                // returns true for an empty list.
                fathers.Remove(item.transform);
                bool isOpen = fathers.All(trans =>
                 {
                     if (trans != null && trans.gameObject.activeSelf)
                     {
                         return true;
                     }
                     return false;
                 });
                saveDictionary[item].gameObject.SetActive(isOpen);
            }
            else
            {
                // Entries whose source or copy has been destroyed are queued for removal.
                deleteItem.Add(item);
            }
        }
        foreach (var item in deleteItem)
        {
            // A copy that still exists is destroyed together with its entry.
            if (saveDictionary[item] != null)
            {
                Destroy(saveDictionary[item].gameObject);
            }
            saveDictionary.Remove(item);
        }
    }

    /// <summary>
    /// 获得shader切换的相关资源
    /// </summary>
    /// <returns></returns>
    public Texture2D GetNormalTexture(string _textureName)
    {
        // Loads a texture by name through HKResLoad with a fixed bundle argument. The as cast
        // returns null when the loaded asset is not a Texture2D.
        var texture = HKResLoad.GetInstance().Load(_textureName, true, AssetBundleType.Texture, "HKAtlas/UITexture_4", false);
        return texture as Texture2D;
    }
}
