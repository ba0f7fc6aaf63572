//===============================================
//键名：HKRecoverSPUI
//描 述： 1.体力恢复界面
//        2.精灵房间的骰子不足提示界面
//===============================================

using UnityEngine;

public class HKRecoverSPUI : MonoBehaviour
{
    #region Inspector
    public GameObject bgMask = null;
    public UIButton buyBtn = null;
    public UILabel timeLabel;

    public HKBuySpConfirmUI.styleTypeDefine styleType;
    #endregion

    #region Public
    /// <summary>
    /// Invoked with 1 each time the window is hidden through Show(false).
    /// </summary>
    public System.Action<int> callBack = null;
    #endregion

    #region Private

    /// <summary>
    /// Time.time of the last stamina countdown step. Each step subtracts the time passed since then
    /// from the hero data's Sp_Recover_Time, so the countdown lives in shared hero data rather than
    /// in this window.
    /// </summary>
    private float LastUpdateTime_Sp;
    /// <summary>
    /// Time.time of the last dice countdown step, used the same way for QueromitDice_Recover_time.
    /// </summary>
    private float LastUpdateTime_QueromitDice;

    #endregion

    #region 方法

    #region 内置函数
    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(buyBtn.onClick,OnBtnClick);
        UIEventListener.Get(bgMask).onClick += OnBgClick;
    }
    private void OnEnable()
    {
        // Closes the joystick panel while this window is shown. Show(false) reopens it.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        if (styleType == HKBuySpConfirmUI.styleTypeDefine.Dice)
        {
            UpdateRecoverTime_QueromitDice();
        }
        else if (styleType == HKBuySpConfirmUI.styleTypeDefine.ShiLian)
        {
        }
        else if (styleType == HKBuySpConfirmUI.styleTypeDefine.Sp)
        {
            UpdateRecoverTime_Sp();
        }
    }

    //开启计时,
    public void StartRecoverTime_Sp()
    {
        // Resets the stamp before the first update, so the time before this call is not subtracted
        // from the countdown.
        LastUpdateTime_Sp = Time.time;
        UpdateRecoverTime_Sp();
    }
    //开启骰子次数计时
    public void StartRecoverTime_QueromitDice()
    {
        LastUpdateTime_QueromitDice = Time.time;
        UpdateRecoverTime_QueromitDice();
    }
    // Update is called once per frame
    void Update()
    {
        // Refreshes the countdown on every fifth frame only. Each step still subtracts the full
        // time since the last stamp, so skipped frames are not lost.
        if (Time.frameCount % 5 == 0)
        {
            if (styleType == HKBuySpConfirmUI.styleTypeDefine.Dice)
            {
                UpdateRecoverTime_QueromitDice();
            }
            else if (styleType == HKBuySpConfirmUI.styleTypeDefine.ShiLian)
            {
            }
            else if (styleType == HKBuySpConfirmUI.styleTypeDefine.Sp)
            {
                UpdateRecoverTime_Sp();
            }
        }
    }
    #endregion

    private void UpdateRecoverTime_QueromitDice()
    {
        // Does nothing until the hero and its data exist.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero == null || HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data == null)
            return;
        float intervalTime = Time.time - LastUpdateTime_QueromitDice;
        HKSpriteData _Data = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        _Data.QueromitDice_Recover_time -= intervalTime;
        LastUpdateTime_QueromitDice = Time.time;

        //时间递减...
        float time = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_Recover_time;
        // Once the countdown reaches zero or below, the label keeps its last text.
        if (time <= 0)
            return;

        // Splits seconds into minutes and seconds. For 125.7 s, m is 2.095 and s is 5.7, and after
        // truncation the label shows "02 : 05".
        float m = time / 60;
        float s = time % 60;

        // The unit time is cast to int and then divided by 60 with integer division. 330 seconds
        // shows as 5 minutes.
        timeLabel.text = string.Format("[c7e8ef]骰子次数每[77e8ef]{0}[-]分钟恢复[77e8ef]{1}[-]点\n距下次恢复还剩[77e8ef]{2}[-][-]",
            (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_Recover_Unit_Time / 60,
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.QueromitDice_Recover_Unit_Value,
            ((int)m).ToString("D2") + " : " + ((int)s).ToString("D2"));
    }

    private void UpdateRecoverTime_Sp()
    {
        //Hero对象没有创建时或Data为空时返回
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero == null || HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data == null)
            return;

        //如果体力没有满，显示并恢复时间
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.max_energy > HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.energy)
        {
            // The countdown only advances while energy is below max_energy. At full energy the
            // stamp is not updated either.
            float intervalTime = Time.time - LastUpdateTime_Sp;
            HKSpriteData _Data = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
            _Data.Sp_Recover_Time -= intervalTime;
            LastUpdateTime_Sp = Time.time;

            //时间递减...
            float time = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Time;
            if (time <= 0)
                return;

            float m = time / 60;
            float s = time % 60;

            timeLabel.text = string.Format("[c7e8ef]体力值每[77e8ef]{0}[-]分钟恢复[77e8ef]{1}[-]点\n距下次恢复还剩[77e8ef]{2}[-][-]",
                (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Unit_Time / 60,
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Unit_Value,
                ((int)m).ToString("D2") + " : " + ((int)s).ToString("D2"));
        }
        else//没有恢复时间
        {
            timeLabel.text = string.Format("[c7e8ef]体力值每[77e8ef]{0}[-]分钟恢复[77e8ef]{1}[-]点\n当前体力已满[-]", (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Unit_Time / 60,
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.Sp_Recover_Unit_Value);
        }
    }

    private void OnBgClick(GameObject go)
    {
        OnClick();
    }

    void OnBtnClick()
    {
        UIButton _button = UIButton.current;
        // Reacts only to the buy button. The window hides first, and then the style is broadcast
        // as event 1097 for the Sp, Dice, PVPVigor and Gold styles.
        if(_button==buyBtn)
        {
            Show(false);
            if(styleType==HKBuySpConfirmUI.styleTypeDefine.Sp||styleType==HKBuySpConfirmUI.styleTypeDefine.Dice
                ||styleType==HKBuySpConfirmUI.styleTypeDefine.PVPVigor||styleType==HKBuySpConfirmUI.styleTypeDefine.Gold)
            {
                HKEventSystem.getInstance().broadcastEvent(1097, styleType);
            }
        }
    }
    //控制当前窗口
    public void Show(bool _isShow)
    {
        this.gameObject.SetActive(_isShow);
        //Show 掉对应的功能模块
        if(!_isShow)
        {
            // Hiding reopens the joystick panel closed in OnEnable and notifies callBack.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
            if(callBack!=null)
                callBack(1);
        }
    }
    void OnClick()
    {
        Show(false);
    }
    #endregion
}
