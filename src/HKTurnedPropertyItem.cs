/*
 * Shows one property row with its name, current value, next value and icon. The next value stays
 * hidden until UpgradeFx reveals it after a delay, optionally with a particle effect and a
 * fade-out.
 */
using UnityEngine;
/// <summary>
/// 技能面板属性组件
/// </summary>
public class HKTurnedPropertyItem : MonoBehaviour 
{
    public UILabel NameUiLabel;
    public UILabel OldUiLabel;
    public UILabel NextUiLabel;
    public UISprite Icon;
    public ParticleSystem Fx;
    /// <summary>
    /// 当前面板修改
    /// </summary>
    public void UpdateInfo(string _name, string _curentNum, string _nextNum, string _iconName)
    {
        NameUiLabel.text = _name;
        OldUiLabel.text = _curentNum;
        NextUiLabel.text = _nextNum;
        NextUiLabel.enabled = false;
        Icon.spriteName = _iconName;
    }
    /// <summary>
    /// 修改属性信息
    /// </summary>
    public bool UpdateInfo(string _name, int _currentNum, int _nextNum, string _iconName)
    {
        // A next value of 0 or less leaves the row unchanged and returns false.
        if (_nextNum <= 0)
        {
            return false;
        }
        NameUiLabel.text = _name;
        OldUiLabel.text = _currentNum.ToString();
        int dif = _nextNum - _currentNum;
        // Shows the gain, e.g. current 120 and next 150 gives +30.
        NextUiLabel.text = "+" + dif;
        NextUiLabel.enabled = false;
        Icon.spriteName = _iconName;
        return true;
    }
    /// <summary>
    /// 修改属性特效信息
    /// </summary>
    public void UpgradeFx(float delayTime, bool _isStay = true)
    {
        NextUiLabel.enabled = false;
        // The label stays hidden for delayTime seconds and is then shown at full alpha.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(delayTime, () =>
            {
                // The label may have been destroyed by the time the delay ends.
                if (NextUiLabel == null)
                {
                    return;
                }
                Color col = NextUiLabel.color;
                col.a = 1;
                NextUiLabel.color = col;
                NextUiLabel.enabled = true;
                if (Fx != null)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(Fx, true, true);
                }
                // When not staying, the label waits one more second and then takes each value that
                // PlayAnimationFloat reports as its alpha.
                if (!_isStay)
                {
                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, () =>
                    {
                        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(1f, 0, 1f, o =>
                            {
                                col = NextUiLabel.color;
                                col.a = o;
                                NextUiLabel.color = col;
                            });
                    });

                }

            });
    }
}
