/*
 * Drives one main-menu module button. Init reads the module's unlock data, wires the click and
 * draws the locked look. SetMenuState later switches between the open and locked looks, and hides
 * the button when the module is in the invisible list or is a closed activity entry. An open
 * limited-time-shop button starts a once-a-second countdown in UpdatePassTime, which writes the
 * remaining time into validityLabel until it runs out. Clicks and time-outs are reported through
 * the two delegates, which receive this control, while ShowTip and RefreshIconDes pull tip and
 * task-target state from shared manager singletons.
 */
using UnityEngine;

public class HKMenuButtonControl : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Must be set before Init, which looks up the unlock data by this value; it also selects the
    /// open, locked and tip branches.
    /// </summary>
    public HKModuleDefine.moduleType moduleType;
    private UIWidget widget;
    private UIButton menuBtn;
    private HKUIButton hkBtn;
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UISprite lockIcon;
    public UILabel validityLabel;
    public ParticleSystem roundPar;
    public Table_ModuleOpenModel model;
    public OnMenuBtnClickDelegate onMenuBtnClick;
    public OnTimeOutDelegate onTimeOut;
    //效果
    TweenAlpha tween;

    /// <summary>
    /// Time.time when the countdown started, and the seconds that were left at that moment;
    /// UpdatePassTime measures elapsed time from lastTime.
    /// </summary>
    private float lastTime;
    private float totalTime;


    public UILabel m_taskTargetLabel;
    public UILabel m_taskType;
    public bool isOpen = true;
    #endregion



    /// <summary>
    /// Must run before SetMenuState, alpha or clicks are used, because it fills model, widget and
    /// the button references; every button starts out in the locked state.
    /// </summary>
    public void Init()
    {
        this.model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(moduleType);

        widget = this.GetComponent<UIWidget>();

        menuBtn = this.GetComponent<UIButton>();
        if (menuBtn != null)
        {
            SetMenuState(false);
        }

        hkBtn = this.GetComponent<HKUIButton>();
        EventDelegate.Add(menuBtn.onClick, OnBtnClick);

        // The unlock level defaults to 0 when no data exists, so the label then shows Lv.0.
        int level = 0;
        if (model != null)
        {
            level = model.unlock_level;
        }

        // Levels of 100 or more hide both the level text and the lock icon; lower levels show the
        // lock and text such as Lv.25.
        if (level < 100)
        {
            lvLabel.color = Color.white;
            lvLabel.text = "[7eadb8]Lv.[-][c7e8ef]" + level + "[-]";
            lockIcon.enabled = true;
        }
        else
        {
            lockIcon.enabled = false;
            lvLabel.text = string.Empty;
        }
    }
    /// <summary>
    /// _isOpen
    /// </summary>
    public void SetMenuState(bool _isOpen, bool showEffect = false)
    {
        // Any running countdown stops here; only the open limited-time-shop branch starts a new
        // one.
        this.CancelInvoke("UpdatePassTime");
        isOpen = _isOpen;

        // The invisible list overrides every other rule: the button is deactivated and nothing
        // else changes, although isOpen has already been updated.
        if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().invisibleList.Contains(this.moduleType))
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (isOpen)
        {
            this.gameObject.SetActive(true);
            lockIcon.enabled = false;

            if (moduleType == HKModuleDefine.moduleType.Rebate
                || moduleType == HKModuleDefine.moduleType.Carnival
                || moduleType == HKModuleDefine.moduleType.Welfare
                || moduleType == HKModuleDefine.moduleType.LimitTimeShop
                || moduleType == HKModuleDefine.moduleType.Active
                || moduleType == HKModuleDefine.moduleType.DownloadResource
                    || moduleType == HKModuleDefine.moduleType.FaceBook
                )
            {
                // Remaining seconds are the validity time minus the time passed since the mark,
                // e.g. validity 7200 with mark 100 at Time.time 1300 gives 6000.
                if (moduleType == HKModuleDefine.moduleType.LimitTimeShop)
                {
                    SetTime(HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopValidityTime                        - (Time.time - HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().limitTimeShopTimeMark));
                }
            }

            // Open buttons use white for every button state.
            menuBtn.defaultColor = new Color(1, 1f, 1f, 1f);
            menuBtn.disabledColor = new Color(1, 1f, 1f, 1f);
            menuBtn.hover = new Color(1, 1f, 1f, 1f);
            menuBtn.pressed = new Color(1, 1f, 1f, 1f);

            if (nameLabel != null && model != null)
            {
                nameLabel.text = model.model_name_i18n;

            }
            else
            {
                HKDebug.Error(transform.name + moduleType + "|" + nameLabel + "|" + model);
            }


            // Both labels are hidden for open buttons, even though the name text was just set.
            lvLabel.enabled = false;

            nameLabel.enabled = false;

      

            if (showEffect)
            {
                // The fade-in starts at 0.15 alpha and reaches 1 in 0.5 seconds.
                widget.alpha = 0.15f;
                tween = TweenAlpha.Begin(this.widget.gameObject, 0.5f, 1);
            }



            // The tip is on only when the module is in the city main manager's tip list.
            ShowTip(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().showTipModules.Contains(moduleType));


        }
        else
        {
            lockIcon.enabled = true;
            // Closed activity-type entries, plus TaskTarget, are hidden entirely; every other
            // module stays visible with the grey tint below.
            if (moduleType == HKModuleDefine.moduleType.Rebate
                || moduleType == HKModuleDefine.moduleType.Carnival
                || moduleType == HKModuleDefine.moduleType.Welfare
                || moduleType == HKModuleDefine.moduleType.LimitTimeShop
                || moduleType == HKModuleDefine.moduleType.Active
                || moduleType == HKModuleDefine.moduleType.DownloadResource
                    || moduleType == HKModuleDefine.moduleType.FaceBook
                    || moduleType== HKModuleDefine.moduleType.TaskTarget
                )
            {
                this.gameObject.SetActive(false);
            }

            lvLabel.enabled = true;
            menuBtn.defaultColor = new Color(0.23529412f, 0.23529412f, 0.23529412f, 0.59f);
            menuBtn.disabledColor = new Color(0.23529412f, 0.23529412f, 0.23529412f, 0.59f);
            menuBtn.hover = new Color(0.23529412f, 0.23529412f, 0.23529412f, 0.59f);
            menuBtn.pressed = new Color(0.23529412f, 0.23529412f, 0.23529412f, 0.59f);


        }

    }

    /// <summary>
    /// Reads and writes the widget's alpha, so Init must have filled widget first.
    /// </summary>
    public float alpha
    {
        set
        {
            widget.alpha = value;
        }
        get
        {
            return widget.alpha;
        }
    }

    private void OnBtnClick()
    {
        if (onMenuBtnClick != null)
        {
            onMenuBtnClick(this);
        }
    }

    /// <summary>
    /// Rebate and FaceBook buttons signal the tip by adding or removing their round particle with
    /// the city main manager; other modules toggle the HKUIButton tip flag. If the particle or the
    /// HKUIButton is missing, the call does nothing.
    /// </summary>
    public void ShowTip(bool _isShow)
    {
        if (moduleType == HKModuleDefine.moduleType.Rebate || moduleType == HKModuleDefine.moduleType.FaceBook)
        {
            if (roundPar != null)
            {
                if (_isShow)
                {
                    HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().AddCityMainPar(roundPar);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().RemoveCityMainPar(roundPar);
                }
            }

        }
        else
        {
            if (hkBtn != null)
	        {
                hkBtn.IsShowTips=_isShow;
	        }
        }
    }
    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="_moduleType"></param>
    public void ShowTip(HKModuleDefine.moduleType _moduleType)
    {
        if (_moduleType == HKModuleDefine.moduleType.JingJiChang)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().showTipModules.Contains(_moduleType);
        }

    }


    /// <summary>
    /// 倒计时
    /// </summary>
    public void SetTime(float _time)
    {
        // Runs UpdatePassTime right away and then every second; SetMenuState cancels any previous
        // repeat before calling this.
        lastTime = Time.time;
        totalTime = _time;
        this.InvokeRepeating("UpdatePassTime", 0, 1);
    }

    /// <summary>
    /// 时间到时隐藏
    /// </summary>
    public void TimeOut()
    {
        // Nothing happens when no handler is attached.
        if (onTimeOut != null)
        {
            onTimeOut(this);
        }
    }

    private void UpdatePassTime()
    {
        // With no label there is nothing to show, so the repeat stops.
        if(validityLabel==null)
        {
            this.CancelInvoke("UpdatePassTime");
        return;
        }

        string time = string.Empty;
        float pass = (Time.time - lastTime);
        // Elapsed time is rounded up to whole seconds, e.g. totalTime 6000 with 0.5 s passed
        // leaves 5999.
        float left = totalTime - Mathf.CeilToInt(pass);
        if (left >= 0)
        {


            // Units round up, so 5999 seconds shows ceil(5999/3600) = 2 hours and 61 seconds shows
            // 2 minutes; anything below 60 seconds shows a fixed under-a-minute text.
            if (left < 60)
            {
                time = "少于1分钟";
            }
            else if (left < 3600)
            {
                time = Mathf.CeilToInt(left / 60.0f) + "分钟";
            }
            else if (left < 24 * 3600)
            {
                time = Mathf.CeilToInt(left / 3600.0f) + "小时";
            }
            else
            {
                time = Mathf.CeilToInt(left / (24 * 3600.0f)) + "天";
            }



            validityLabel.text = "剩余:" + time;
        }
        else
        {
            // Once the remaining time is negative, the label shows the expired text and the repeat
            // stops.
            validityLabel.text = "过期";
            this.CancelInvoke("UpdatePassTime");
        }
    }


    /// <summary>
    /// 按钮状态显示
    /// </summary>
    void OnEnable()
    {
        // Every re-activation refreshes the task-target text.
        RefreshIconDes();
    }
    public void RefreshIconDes()
    {
        // Only TaskTarget buttons carry this text; the type label depends on whether a reward can
        // be collected.
        if (this.moduleType==HKModuleDefine.moduleType.TaskTarget)
        {
            m_taskType.text = HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_canGetReward ? HKI18NDefine.Translate_76 : HKI18NDefine.Translate_75;
            m_taskTargetLabel.text = HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_simplerTargetDes;
        }
    }

    /// <summary>
    /// Both callbacks receive the control that raised them, so one handler can serve many buttons.
    /// </summary>
    public delegate void OnMenuBtnClickDelegate(HKMenuButtonControl menuBtn);
    public delegate void OnTimeOutDelegate(HKMenuButtonControl menuBtn);
}
