/*
 * Drives a UILabel as an h:mm:ss clock that counts down or up from a reference value, refreshed
 * every fifth frame. Begin records the start time and ticks at once. Each Tick derives the current
 * value from the time passed, formats it through ParseTime, reports it to onTimeUpdate, and once
 * endValue is reached calls onTimeOut and disables the component, which stops Update until Begin
 * runs again.
 */
using System;
using UnityEngine;

public class HKSimpleTimer : MonoBehaviour {
    public UILabel label;
    public OnTimeUpdateDelegate onTimeUpdate;
    public OnTimeOutDelegate onTimeOut;

    private double lastTime;
    private int strFormat;
    private String prefix = string.Empty;
    private double refTime;
    private bool isCountDown;
    //倒计时/正时 当前时间 currTime是已经解析后的时间 但不是最终值
    public double currTime;
    /// <summary>
    /// -1 means no end. The field starts at 0 and the four-parameter Begin leaves it unchanged, so
    /// a countdown started only through that overload stops at 0.
    /// </summary>
    public double endValue;

    void Update() {
        if (Time.frameCount % 5 == 0) {
            Tick();
        }
    }

    public void Begin(double _refTime, bool _isCountDown = true, double _endValue = -1) {
        endValue = _endValue;
        Begin(_refTime, _isCountDown, 0);
    }

    public void Begin(double _refTime, bool _isCountDown = true, int _format = 0, string _prefix = "") {
        this.enabled = true;
        isCountDown = _isCountDown;
        refTime = _refTime;
        strFormat = _format;
        prefix = _prefix;
        lastTime = Time.time;

        Tick();
    }

    public void Tick() {
        double passTime = Time.time - lastTime;
        if (isCountDown) {
            label.text = prefix + ParseTime(refTime - passTime);
        } else {
            label.text = prefix + ParseTime(refTime + passTime);
        }

        if (onTimeUpdate != null) {
            // currTime is read only after ParseTime has stored it, so the callback gets the value
            // just shown.
            onTimeUpdate(currTime);
        }

        if (endValue != -1 && (isCountDown ? currTime <= endValue : currTime >= endValue)) {
            if (onTimeOut != null) {
                onTimeOut(currTime);
            }

            this.enabled = false;
        }
    }

    // 解析时间
    public String ParseTime(double _time) {
        currTime = _time;
        String result = string.Empty;
        // For 3725 s: h = 1, m = 125 / 60 = 2, s = 5, giving 1:02:05; hours are not padded and can
        // exceed 24.
        long h = (long)currTime / 3600;
        long m = (long)(currTime % 3600) / 60;
        long s = (long)(currTime % 3600) % 60;

        String strM = m >= 10 ? m.ToString() : "0" + m;
        String strS = s >= 10 ? s.ToString() : "0" + s;

        result = h + ":" + strM + ":" + strS + "";

        return result;
    }

    public delegate void OnTimeUpdateDelegate(double _time);
    public delegate void OnTimeOutDelegate(double _time);
}
