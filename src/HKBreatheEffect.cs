/*
 * Makes a group of NGUI widgets pulse by tweening their alpha between maxAlpha and 0 until
 * StopEffect is called. PlayEffect collects the UIWidget of each given object and starts a
 * fade-out on each one. Each finished tween calls PingPongAlpha, which reads the alpha of the last
 * widget it touched and restarts all widgets in the opposite direction with the matching delay.
 * StopEffect removes the tweens and restores maxAlpha. widgetList and regWidget are the state the
 * three methods share.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 
/// 幽魂效果处理类
/// 挂在幽魂节点下
/// 通过PlayEffect、StopEffect控制
/// 
/// </summary>
public class HKBreatheEffect : MonoBehaviour
{
    /// <summary>
    /// Seconds each fade takes, in either direction.
    /// </summary>
    public float durationAlpha = 0.7f;
    /// <summary>
    /// Delay before fading out again once the reference widget is back at maxAlpha.
    /// </summary>
    public float delay_Zero_Alpha = 1.0f;
    public float maxAlpha = 1.0f;
    public List<UIWidget> widgetList;
    /// <summary>
    /// Delay before fading in again once the reference widget has reached 0.
    /// </summary>
    public float delay_Fill_Alpha;

    /// <summary>
    /// The last widget touched by any loop; PingPongAlpha reads its alpha to choose the direction.
    /// </summary>
    private UIWidget regWidget;

    public void PlayEffect(params GameObject[] _objArr)
    {
        // Each call replaces the previous list, and objects without a UIWidget are skipped.
        widgetList = new List<UIWidget>();
        UIWidget tempWidget;
        for (var i = 0; i < _objArr.Length; i++)
        {
            tempWidget = _objArr[i].GetComponent<UIWidget>();
            if (tempWidget != null)
            {
                widgetList.Add(tempWidget);
            }
        }

        TweenAlpha tweenAlpha;
        for (var i = 0; i < widgetList.Count; i++)
        {
            regWidget = widgetList[i];
            tweenAlpha = regWidget.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = regWidget.gameObject.AddComponent<TweenAlpha>(); ;
            }

            regWidget.alpha = maxAlpha - 0.01f;
            // Begin reuses the widget's TweenAlpha and clears its finish callbacks, so the callback
            // is registered after each Begin, here and in PingPongAlpha.
            tweenAlpha = TweenAlpha.Begin(regWidget.gameObject, durationAlpha, 0f);
            tweenAlpha.SetOnFinished(PingPongAlpha);
        }
    }

    public void StopEffect()
    {
        if (widgetList == null)
        {
            return;
        }
        TweenAlpha tweenAlpha;
        for (var i = 0; i < widgetList.Count; i++)
        {
            regWidget = widgetList[i];
            regWidget.alpha = maxAlpha;
            tweenAlpha = regWidget.GetComponent<TweenAlpha>();
            if (tweenAlpha != null)
            {
                // Destroying the tween immediately means no finish callback can restart the pulse
                // afterwards.
                DestroyImmediate(tweenAlpha);
            }

            regWidget.alpha = maxAlpha;
        }
    }

    void PingPongAlpha()
    {
        if (regWidget != null)
        {
            TweenAlpha tweenAlpha;
            // These are exact comparisons: the direction flips only when the reference widget sits
            // exactly at maxAlpha or exactly at 0, and any other alpha starts nothing.
            if (regWidget.alpha == maxAlpha)
            {
                for (var i = 0; i < widgetList.Count; i++)
                {
                    regWidget = widgetList[i];
                    tweenAlpha = TweenAlpha.Begin(regWidget.gameObject, durationAlpha, 0f);
                    tweenAlpha.delay = delay_Zero_Alpha;
                    tweenAlpha.SetOnFinished(PingPongAlpha);
                }
            }
            else if (regWidget.alpha == 0f)
            {
                for (var i = 0; i < widgetList.Count; i++)
                {
                    regWidget = widgetList[i];
                    tweenAlpha = TweenAlpha.Begin(regWidget.gameObject, durationAlpha, maxAlpha);
                    tweenAlpha.delay = delay_Fill_Alpha;
                    tweenAlpha.SetOnFinished(PingPongAlpha);
                }
            }
        }
    }
}
