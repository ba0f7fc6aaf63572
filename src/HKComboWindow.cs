/*
 * Shows a combo counter during play. A static reference to the instance, set in Start, lets any
 * code call AddCombo, ClearCombo or GetMaxCombo; each does nothing or returns 0 before that.
 * AddCombo restarts the count when the gap since the last hit exceeds ComBoTimeSpin seconds,
 * replays the tweens and records the best combo. Update hides the display once the spin time
 * passes with no new hits.
 */
using UnityEngine;
using System;

public class HKComboWindow : HKUIWindowBase
{
    private static HKComboWindow window;
    public UILabel label;
    public TweenScale labelTween;
    public TweenScale backTween;
    public TweenColor[] Colors;
    public float ComBoTimeSpin;
    void Start()
    {
        window = this;
        HideWindow(true);
    }

    /// <summary>
    /// Starts at DateTime's default value, so the first AddCombo always sees a long gap, resets the
    /// count and shows the window.
    /// </summary>
    private DateTime LastTime;

    private int MaxCombo;
    private int CurrentCombo;
    void Update()
    {
        if ((DateTime.Now - LastTime).Seconds > ComBoTimeSpin)
        {
            HideWindow(true);
        }
    }
    private void HideWindow(bool isHide)
    {
        if (backTween == null)
            return;
        backTween.GetComponent<UISprite>().enabled = !isHide;
        foreach (Transform ts in transform)
        {
            ts.gameObject.SetActive(!isHide);
        }

    }
    public static void ClearCombo()
    {
        if (window == null)
        {
            return;
        }
        window.CurrentCombo = 0;
        window.MaxCombo = 0;
        window.HideWindow(true);
    }
    public static void AddCombo()
    {
        if (window == null)
        {
            return;
        }

        TimeSpan time = DateTime.Now - window.LastTime;

        // For example, with ComBoTimeSpin 2 and a 2.5 s gap the count restarts, so this hit shows
        // 1.
        if (time.TotalMilliseconds > window.ComBoTimeSpin * 1000.0f )
        {
            window.CurrentCombo = 0;
            window.HideWindow(false);
        }

        window.CurrentCombo++;
        if (window.CurrentCombo > window.MaxCombo)
        {
            window.MaxCombo = window.CurrentCombo;
            // The level play data stores the best combo as a short.
            if (HKGuanQiaPlay.Instance != null)
            {
                HKGuanQiaPlay.Instance.data.ComboCountNum = (short)window.CurrentCombo;
            }
        }
        window.IntToLabel(window.CurrentCombo);
        window.labelTween.ResetToBeginning();
        window.labelTween.PlayForward();
        window.backTween.ResetToBeginning();
        window.backTween.PlayForward();
        window.LastTime = DateTime.Now;
        window.UpdateColor();
    }

    public static int GetMaxCombo()
    {
        if (window != null)
        {
            return window.MaxCombo;
        }
        return 0;
    }
    /// <summary>
    /// Prefixes every digit with "#", e.g. 12 becomes "#1#2".
    /// </summary>
    public void IntToLabel(int i)
    {
        char[] digits = i.ToString().ToCharArray();
        string _str = string.Empty;
        foreach (char item in digits)
        {
             _str += "#" + item;
        }
        label.text = _str;
    }



    public void UpdateColor()
    {
        foreach (TweenColor item in Colors)
        {
            // The colour tweens run three seconds longer than the combo window.
            item.duration = ComBoTimeSpin+3;
            item.ResetToBeginning();
            item.PlayForward();
        }
    }
}
