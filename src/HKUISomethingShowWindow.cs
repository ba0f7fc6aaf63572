/*
 * Animates a showcase icon into place. SetTo places the icon and stores the arrival callback, and
 * SetInfo shows both labels. Fly copies the target's sprite and records the target's world
 * position and scale at call time. It waits ShowTime, then hides the labels and tweens the icon
 * over FlyTime. It then closes the window and runs the stored callback, about 2 seconds after Fly.
 */
using System;
using UnityEngine;

/// <summary>
/// 新解锁东西(如技能)的展示窗口: SetTo 把展示图标放到给定的位置和大小并记下结束回调, SetInfo 显示名字和描述,
/// Fly 用目标的图标展示一会儿后飞到目标的位置, 到达后关闭窗口再回调(调用方在回调里显示目标自己的图标)
/// </summary>
public class HKUISomethingShowWindow : HKUIWindowBase
{
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel desLabel;

    //展示停留时间和飞行时间(秒)
    private const float ShowTime = 1.5f;
    private const float FlyTime = 0.5f;

    /// <summary>
    /// Callback stored by SetTo and run once after the fly ends.
    /// </summary>
    private Action onArrive;

    public void SetTo(Vector3 _localPosition, Vector3 _localScale, Action _onArrive)
    {
        icon.transform.localPosition = _localPosition;
        icon.transform.localScale = _localScale;
        onArrive = _onArrive;
    }

    public void SetInfo(string _name, string _des)
    {
        nameLabel.gameObject.SetActive(true);
        desLabel.gameObject.SetActive(true);
        nameLabel.text = _name;
        desLabel.text = _des;
    }

    public void Fly(GameObject _target)
    {
        // If the target has no UISprite, the icon keeps its current image.
        UISprite targetSprite = _target.GetComponent<UISprite>();
        if (targetSprite != null)
        {
            icon.atlas = targetSprite.atlas;
            icon.spriteName = targetSprite.spriteName;
        }
        // Position and scale are read now, so any later movement of the target is not followed.
        Vector3 targetPosition = _target.transform.position;
        Vector3 targetScale = _target.transform.lossyScale;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(ShowTime, delegate ()
        {
            nameLabel.gameObject.SetActive(false);
            desLabel.gameObject.SetActive(false);
            // The true flag makes the position tween use world space, matching the world position
            // captured above.
            TweenPosition.Begin(icon.gameObject, FlyTime, targetPosition, true);
            // 世界缩放换算成图标父节点下的本地缩放
            Vector3 parentScale = icon.transform.parent != null ? icon.transform.parent.lossyScale : Vector3.one;
            // Example: a target lossy scale of 0.5 under a parent lossy scale of 0.25 gives a
            // local scale of 2, so the icon ends at the target's on-screen size.
            TweenScale.Begin(icon.gameObject, FlyTime, new Vector3(targetScale.x / parentScale.x, targetScale.y / parentScale.y, 1f));
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(FlyTime, delegate ()
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.SomethingShowWindow);
                // The field is cleared before the call, so the callback runs at most once. A new
                // callback stored by SetTo during it is kept.
                Action callback = onArrive;
                onArrive = null;
                if (callback != null)
                {
                    callback();
                }
            });
        });
    }
}
