/*
 * Drives a full-screen fade window through a child TweenAlpha. OnOpen publishes the instance and
 * finds the tween and sprite. The timed static methods fade the window in, hide
 * BianShenControlWindow and close JoyPanel; after the delay they fade out, wait one more second
 * and restore those windows. LockIndex is a shared generation counter: each timed request captures
 * it, and its callbacks run only if no newer request has changed it. GetRemainTime reports how
 * much of the latest delay is left.
 */
using UnityEngine;

public class HKUIBlackWindow : HKUIWindowBase
{
    //黑屏Tween
    private TweenAlpha tween;

    private UISprite blackUISprite;
    //剩余需要黑屏的时间
    private float RemainderTime = 0;
    private float startTime = 0;

    //单例
    private static HKUIBlackWindow instance = null;
    public static HKUIBlackWindow GetInstance()
    {
        return instance;
    }

    public override void OnOpen()
    {
        instance = this;
        tween = transform.GetComponentInChildren<TweenAlpha>();
        blackUISprite = this.transform.GetComponentInChildren<UISprite>();
    }

    /// <summary>
    /// 外界的量距离黑结束还剩下多长时间
    /// </summary>
    public float GetRemainTime()
    {
        if (!instance.gameObject.activeSelf)
        {
            return 0;
        }
        // Example: a RemainderTime of 3 started at Time.time 10 and queried at 11.5 gives 3 − 1.5
        // = 1.5. The trailing one-second fade-out is not counted.
        float _remainTime = RemainderTime - (Time.time - startTime);
        if (_remainTime <= 0)
        {
            return 0;
        }
        return _remainTime;
    }


    /// <summary>
    /// 打开黑色窗口
    /// </summary>
    public static void OpenBlackWindow()
    {
        if (null == instance)
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BlackWindow, false);
        instance.gameObject.SetActive(true);
        instance.tween.PlayForward();
    }

    /// <summary>
    /// 关闭黑色窗口
    /// </summary>
    public static void CloseBlackWindow()
    {
        instance.gameObject.SetActive(false);
        instance.tween.PlayReverse();
    }

    #region 延时设置
    public static void SetBlackWindow(float _time,bool _isBlack = true,bool _isMust = false)
    {
        if (null == instance)
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BlackWindow, false);

        // Joystick state is sampled before JoyPanel is closed, so the end callback reopens
        // JoyPanel only if it was open at the start.
        bool joyEnbale = HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen();

        instance.gameObject.SetActive(true);
        // While Locking is true, a new request reuses the current LockIndex instead of bumping it.
        // The earlier request's callbacks then still match and can end this one. _isMust then
        // decides whether the next request may bump the index.
        if (!Locking)
        {
            LockIndex++;
        }
        Locking = _isMust;

        if (_isBlack)
        {
            instance.blackUISprite.color = new Color32(1, 1, 1,0);
        }
        else
        {
            instance.blackUISprite.color = Color.white;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ShowOrHideWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
        instance.RemainderTime = _time;
        instance.startTime = Time.time;
        int currentLock = LockIndex;
        // Resetting before PlayForward restarts the fade from its start value even if a previous
        // fade is midway.
        instance.tween.ResetToBeginning();
        instance.tween.PlayForward();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_time, delegate
        {
            // A newer request has changed LockIndex, so this stale timer must not fade out or
            // restore windows.
            if (currentLock != LockIndex)
            {
                return;
            }
            instance.tween.PlayReverse();
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate
            {
                if (currentLock != LockIndex)
                {
                    return;
                }
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ShowOrHideWindow(HKUIDefine.WindowType.BianShenControlWindow, true);
                instance.gameObject.SetActive(false);
                if (joyEnbale)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                }
                // Resetting to 0 and clearing Locking lets the next request start a fresh
                // generation at 1.
                LockIndex = 0;
                Locking = false;
            });
        });
    }

    private static int LockIndex = 0;
    private static bool Locking = false;
    /// <summary>
    /// 延时关闭，播放关闭动画，并执行需要的方法
    /// </summary>
    public static void SetBlackWindow(float _time, System.Action _action, bool _isBlack = true)
    {
        // Unlike the other overload, this one does not open the window, so it does nothing until
        // the window has been opened once.
        if (null == instance)
            return;

        bool joyEnbale = HKSingletonMonoBehaviour<HKJoystickManager>.GetInstance().isOpen();
        instance.gameObject.SetActive(true);
        if (_isBlack)
        {
            instance.blackUISprite.color = new Color32(1, 1, 1, 0);
        }
        else
        {
            instance.blackUISprite.color = Color.white;
        }
        instance.RemainderTime = _time;
        instance.startTime = Time.time;
        if (!Locking)
        {
            LockIndex++;
        }
        int currentLock = LockIndex;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ShowOrHideWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
        instance.tween.ResetToBeginning();
        instance.tween.PlayForward();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_time, delegate {
            if (currentLock != LockIndex)
            {
                return;
            }
            instance.tween.PlayReverse();
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate
            {
                if (currentLock != LockIndex)
                {
                    return;
                }
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().ShowOrHideWindow(HKUIDefine.WindowType.BianShenControlWindow, true);
                instance.gameObject.SetActive(false);
                if (joyEnbale)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                }
                // Unlike the other overload, Locking is left as it was here.
                LockIndex = 0;
            });
            // _action runs when the delay ends, right after the fade-out starts and before the
            // one-second cleanup, and only if the lock check above passed.
            _action.Invoke();
        });
    }
    #endregion

}
