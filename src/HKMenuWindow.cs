/*
 * Shows the main-city menu: a sliding panel of module buttons, each marked open or locked, plus a
 * "more" button that slides the panel in or out. Awake builds menuBtnDict, keyed by each button's
 * moduleType, and hooks every button's click to OnMenuBtnClick. OnOpen calls ShowFunctionButton,
 * which sets each button's state from the lock list and opens the module-open window when modules
 * are waiting for their effect. ShowModuleOpenEffect later plays particles on those buttons,
 * removes them from the lock list, clears the pending list and slides the menu open. The tweening
 * and delayEnable flags block the "more" button while the panel slides and for 0.5 s after
 * opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKMenuWindow : HKUIWindowBase, HKGuideCommpant
{
    public UIButton showOrHideBtn;
    public GameObject tweenGo;
    public GameObject leftArrow;
    public GameObject halfBg;
    public GameObject bg_mask;

    public HKMenuButtonControl mercenBtn;
    public HKMenuButtonControl shuangShengBtn;
    public HKMenuButtonControl rankingBtn;
    public HKMenuButtonControl signinBtn;
    public HKMenuButtonControl mallBtn;
    public HKMenuButtonControl bagBtn;
    public HKMenuButtonControl skillBtn;
    public HKMenuButtonControl groupBtn;
    public HKMenuButtonControl tanxianBtn;
    public HKMenuButtonControl jiTanBtn;
    public HKMenuButtonControl jingJiChangBtn;
    public HKMenuButtonControl diLaoBtn;
    public HKMenuButtonControl riftBtn;
    public HKMenuButtonControl activeBtn;
    public HKMenuButtonControl carnivalBtn;
    public HKMenuButtonControl rebateBtn;
    public HKMenuButtonControl rechargeBtn;
    public HKMenuButtonControl welfareBtn;
    public HKMenuButtonControl liveNessBtn;
    public HKMenuButtonControl downloadResourceBtn;
    public HKMenuButtonControl limitTimeShopBtn; //限时商城
    public HKMenuButtonControl faceBookBtn;
    public HKMenuButtonControl m_taskTargetBtn;
    public ParticleSystem m_taskTargetEffect;

    public ParticleSystem openPar1;
    public ParticleSystem openPar2;


    public UILabel tipLabel;
    public UIGrid row1;
    public UIGrid row2;
    public UIGrid row3;

    /// <summary>
    /// Filled in Awake; Dictionary.Add throws on a repeated key, so two buttons sharing a
    /// moduleType would stop Awake.
    /// </summary>
    public Dictionary<HKModuleDefine.moduleType, HKMenuButtonControl> menuBtnDict;

    /// <summary>
    /// Used as the delay of every tween TweenAlphaEffect starts, so all its widgets fade together.
    /// </summary>
    public float totalDelay = 0;
    /// <summary>
    /// Overwritten for each widget in SetAlpha and TweenAlphaEffect, so it only keeps the last one
    /// touched.
    /// </summary>
    TweenAlpha tween;
    /// <summary>
    /// After ShowFunctionButton this holds the list that waitShowEffectList returns, so the Clear
    /// in ShowModuleOpenEffect empties that same list object.
    /// </summary>
    List<HKModuleDefine.moduleType> openType;

    public bool tweening = false;
    public bool delayEnable = false;

    public float alphaDuration = 0.2f;
    public float beginDelay = 0.5f;

    /// <summary>
    /// Static, so shared by every instance; it holds the pending count from the last
    /// ShowFunctionButton and is reset to 0 in OnClose.
    /// </summary>
    public static int m_openModelNum = 0;

    void Awake()
    {

        // Inactive children are skipped by the grid layout, so a deactivated button leaves no gap
        // in its row.
        row1.hideInactive = true;
        row2.hideInactive = true;
        row3.hideInactive = true;


        //更多按钮
        EventDelegate.Add(showOrHideBtn.onClick, OnBtnClick);

        // After these grids lay out, the enclosing panel is invalidated so the moved widgets are
        // redrawn at once.
        row3.onReposition = ForceRow3;
        row1.onReposition = ForceRow1;

        openType = new List<HKModuleDefine.moduleType>();

        menuBtnDict = new Dictionary<HKModuleDefine.moduleType, HKMenuButtonControl>();
        // A null reference is logged and skipped, so Awake goes on but that module gets no entry
        // and its clicks and tips are never handled.
        InstallBtnDict(bagBtn);
        InstallBtnDict(skillBtn);
        InstallBtnDict(mercenBtn);
        InstallBtnDict(shuangShengBtn);
        InstallBtnDict(rankingBtn);
        InstallBtnDict(signinBtn);
        InstallBtnDict(groupBtn);
        InstallBtnDict(mallBtn);
        InstallBtnDict(jiTanBtn);
        InstallBtnDict(jingJiChangBtn);
        InstallBtnDict(diLaoBtn);
        InstallBtnDict(riftBtn);
        InstallBtnDict(tanxianBtn);
        InstallBtnDict(activeBtn);
        InstallBtnDict(carnivalBtn);
        InstallBtnDict(rebateBtn);
        InstallBtnDict(rechargeBtn);
        InstallBtnDict(welfareBtn);
        InstallBtnDict(liveNessBtn);
        InstallBtnDict(limitTimeShopBtn);
        InstallBtnDict(faceBookBtn);
        InstallBtnDict(downloadResourceBtn);
        InstallBtnDict(m_taskTargetBtn);

        // Each registered button is initialised before its click is routed to OnMenuBtnClick.
        List<HKMenuButtonControl> _btnMenuList = menuBtnDict.Values.ToList();
        for (int i = 0; i < _btnMenuList.Count; i++)
        {
            HKMenuButtonControl _item = _btnMenuList[i];
            _item.Init();
            _item.onMenuBtnClick += OnMenuBtnClick;
        }
        UIEventListener.Get(bg_mask.gameObject).onClick += OnMaskClick;

        // The open particles stay hidden until ShowModuleOpenEffect moves them onto a button and
        // plays them.
        openPar1.gameObject.SetActive(false);
        openPar2.gameObject.SetActive(false);

        row1.repositionNow = true;
        row2.repositionNow = true;
        row3.repositionNow = true;
    }

    void InstallBtnDict(HKMenuButtonControl _btn)
    {
        if (_btn == null)
        {
            HKDebug.Error("MenuWindow Btn = null");
            return;
        }
        menuBtnDict.Add(_btn.moduleType, _btn);
    }


    void Start()
    {
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().AddCityMainPar(m_taskTargetEffect);
        // Registers under the class's full name, the same string GetInstanceName returns.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetInstanceName());
    }

    public override void OnClose()
    {
        m_openModelNum = 0;
    }

    /// <summary>
    /// 强制刷新
    /// </summary>
    void ForceRow1()
    {
        // Walks up from the row to the nearest UIPanel; if there is none, nothing is redrawn.
        var pan = NGUITools.FindInParents<UIPanel>(row1.gameObject);
        if (pan) pan.Invalidate(true);

    }
    /// <summary>
    /// 强制刷新
    /// </summary>
    void ForceRow3()
    {
        var pan = NGUITools.FindInParents<UIPanel>(row3.gameObject);
        if (pan) pan.Invalidate(true);
    }
    /// <summary>
    /// 设置透明度
    /// </summary>
    /// <param name="_tempList"></param>
    /// <param name="_alpha"></param>
    void SetAlpha(List<UIWidget> _tempList, float _alpha)
    {
        if (_tempList != null)
        {
            for (int i = 0; i < _tempList.Count; i++)
            {
                _tempList[i].alpha = _alpha;
                tween = _tempList[i].GetComponent<TweenAlpha>();
                if (tween != null)
                {
                    tween.enabled = false;
                }
            }
        }
    }

    public override void OnOpen()
    {

        // Raised before the buttons are refreshed and lowered by a timer 0.5 s later, so
        // OnBtnClick ignores clicks during that window.
        delayEnable = true;
        ShowFunctionButton();

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate ()
        {
            delayEnable = false;
        });
    }




    /// <summary>
    /// 展示功能按钮控制
    /// </summary>
    public void ShowFunctionButton()
    {
        // Stops any coroutines running on this behaviour before the button states are rebuilt.
        StopAllCoroutines();
        var _lockModuleList = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().GetLockModuleList();
        var _moduleOpenDict = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().Data;
        var _btnMenuList = menuBtnDict.Values.ToList();
        for (int i = 0; i < _btnMenuList.Count; i++)
        {
            HKMenuButtonControl _item = _btnMenuList[i];
            // A button counts as open exactly when its moduleType is not in the lock list; false
            // is passed as the second argument here, while ShowModuleOpenEffect passes true.
            _item.SetMenuState(!_lockModuleList.Contains(_item.moduleType), false);
        }
        openType = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().waitShowEffectList;
        m_openModelNum = openType.Count;
        // The module-open window is opened only when modules are pending and IsShowOpenEffect is
        // set; otherwise the pending list just stays for later.
        if (openType.Count > 0 && HKModuleOpenDataManager.IsShowOpenEffect)
        {
            HKModuleOpenWindow open = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKModuleOpenWindow>(HKUIDefine.WindowType.ModuleOpenWindow, false);
        }
        row1.repositionNow = true;
        row2.repositionNow = true;
        row3.repositionNow = true;
    }

    /// <summary>
    /// 按钮显示动画
    /// </summary>
    /// <param name="_tempList"></param>
    /// <param name="_alpha"></param>
    /// <param name="_duration"></param>
    void TweenAlphaEffect(List<UIWidget> _tempList, float _alpha, float _duration)
    {
        if (_tempList != null)
        {
            for (int i = 0; i < _tempList.Count; i++)
            {
                // TweenAlpha.Begin reuses or adds the tween on each widget and fades it to _alpha
                // over _duration.
                tween = TweenAlpha.Begin(_tempList[i].gameObject, _duration, _alpha);
                tween.delay = totalDelay;
            }
        }
    }

    /// <summary>
    /// 显示/隐藏菜单
    /// </summary>
    /// <param name="_toggle"></param>
    public void SetMenuToggle(bool _toggle)
    {

        // This local hides the tween field of the class.
        TweenPosition tween = null;
        if (_toggle)
        {
            // The button's name is the panel's state flag: "OFF" means expanded and "ON" means
            // collapsed; OnBtnClick reads it to choose the next direction.
            showOrHideBtn.name = "OFF";
            showOrHideBtn.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

            // Expanding slides tweenGo to the origin in 0.2 s and moves the arrow to x -1462;
            // collapsing slides tweenGo to x 1820 and the arrow to x -98.
            tween = TweenPosition.Begin(tweenGo, 0.2f, Vector3.zero);
            TweenPosition.Begin(leftArrow, 0.2f, new Vector3(-1462f, 72f));
            // halfBg appears as soon as the panel starts to expand, but it is hidden only after a
            // collapse tween finishes.
            halfBg.SetActive(true);
        }
        else
        {
            showOrHideBtn.name = "ON";


            showOrHideBtn.transform.localRotation = Quaternion.Euler(Vector3.zero);
            tween = TweenPosition.Begin(tweenGo, 0.2f, new Vector3(1820f, 0));
            TweenPosition.Begin(leftArrow, 0.2f, new Vector3(-98, 72f));
        }
        if (tween != null)
        {
            tweening = true;
            // Added as a one-shot handler, so it runs once for this slide and clears tweening so
            // clicks work again.
            EventDelegate.Add(tween.onFinished, delegate ()
            {
                tweening = false;
                if (showOrHideBtn.name == "ON")
                {
                    halfBg.SetActive(false);
                }
            }, true);
        }
        HKAudio.Play("Sound_UI_Item_Selected");
    }

    /// <summary>
    /// 菜单按下
    /// </summary>
    /// <param name="_menuBtn"></param>
    void OnMenuBtnClick(HKMenuButtonControl _menuBtn)
    {

        // An open button broadcasts OpenMenu with its module type.
        if (_menuBtn.isOpen)
        {
            HKEventSystem.getInstance().broadcastEvent((int)HKEventSystem.HKEventID.OpenMenu, _menuBtn.moduleType);
        }
        else
        {
            // A locked button shows the module's unlock tip.
            HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(_menuBtn.moduleType, true);
        }
    }

    /// <summary>
    /// 更多按钮点击
    /// </summary>
    void OnBtnClick()
    {
        // Clicks are dropped while the panel slides or during the grace period after opening, so a
        // second slide cannot start partway through the first.
        if (tweening || delayEnable)
        {
            return;
        }

        UIButton _currObj = UIButton.current;
        // Acts only when the clicked NGUI button is showOrHideBtn.
        if (_currObj == showOrHideBtn) //点击更多按钮
        {
            if (showOrHideBtn.name == "ON")
            {
                SetMenuToggle(true);
            }
            else
            {
                SetMenuToggle(false);
            }
            return;
        }
    }

    /// <summary>
    /// 提示新功能
    /// </summary>
    /// <param name="_targetBtnType"></param>
    /// <param name="_isShow"></param>
    public void ShowTip(HKModuleDefine.moduleType _targetBtnType, bool _isShow)
    {
        HKMenuButtonControl _menuBtn = null;
        // Module types with no registered button are ignored.
        if (menuBtnDict.TryGetValue(_targetBtnType, out _menuBtn))
        {
            _menuBtn.ShowTip(_isShow);
        }
    }

    public void ShowModuleOpenEffect()
    {
        HKMenuButtonControl _menuBtn = null;

        // Every pending button is set open; the first two also get particles, openPar1 moved onto
        // its button before it plays and openPar2 after. A third or later module gets no particle.
        for (int i = 0; i < openType.Count; i++)
        {
            HKModuleDefine.moduleType moduleType = openType[i];
            if (menuBtnDict.TryGetValue(moduleType, out _menuBtn))
            {
                _menuBtn.SetMenuState(true, true);
                if (i == 0)
                {
                    openPar1.transform.parent = _menuBtn.transform;
                    openPar1.transform.localPosition = Vector3.zero;
                    openPar1.transform.localScale = Vector3.one;

                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(openPar1);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(openPar1, true);
                }
                else if (i == 1)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(openPar2);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(openPar2, true);

                    openPar2.transform.parent = _menuBtn.transform;
                    openPar2.transform.localPosition = Vector3.zero;
                    openPar2.transform.localScale = Vector3.one;
                }
            }
        }

        // GetWindow may return null if the module-open window is not open, in which case no tip
        // data is sent.
        HKModuleOpenWindow ModuleOpenWnd = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKModuleOpenWindow>(HKUIDefine.WindowType.ModuleOpenWindow);
        if (ModuleOpenWnd != null && openType.Count > 0)
        {
            // Reads openType[0] only when at least one module is pending.
            ModuleOpenWnd.ShowTipData(openType[0], openType.Count > 1 ? openType[1] : HKModuleDefine.moduleType.None);
        }
        // Each pending module still in the lock list is removed from it and reported to the city
        // main manager once.
        for (int i = 0; i < openType.Count; i++)
        {
            HKModuleDefine.moduleType moduleType = openType[i];
            if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Contains(moduleType))
            {
                HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().lockModuleList.Remove(moduleType);
                HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckByOpenModule(moduleType);
            }
        }
        // Emptying the list and clearing the flag keeps a later ShowFunctionButton from showing
        // the same effect again; the menu is then slid open so the new buttons are visible.
        openType.Clear();
        HKModuleOpenDataManager.IsShowOpenEffect = false;
        SetMenuToggle(true);
    }

    void OnMaskClick(GameObject go)
    {
        // Mask clicks are ignored while the panel slides.
        if (tweening)
        {
            return;
        }
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().OpenTaskProgressWindow();
    }

    /// <summary>
    /// 引导
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        // Only guide step 1 is handled here, and it only logs.
        if (_baseData != null && _baseData.sequence == 1)
        {
            HKDebug.LogOrange("引导第一步。。。。");
        }
    }

    /// <summary>
    /// 引导完成，后续操作
    /// </summary>
    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件", "g");
    }

    public string GetInstanceName()
    {
        return GetType().FullName;
    }
}
