/*
 * Drives one trial skill button or the skip button. A press sends a request to HKShiLianManager,
 * and the choice of request depends on isSkip and iscdOver. press(true) is called once the release
 * is confirmed. It reads the cooldown from whichever model the button holds. LateUpdate then
 * shrinks the fill mask and counts the label down until the time runs out.
 */
using UnityEngine;

/// <summary>
/// 试炼之地技能按钮：按下时请求释放技能(cd中则花钻石消除cd)，跳过按钮(isSkip)请求跳过波数；
/// 服务器通知释放后 press(true) 开始显示冷却, 冷却中 iscdOver 为 false
/// </summary>
public class HKUIShilianSkillAttack : HKUISkillAttack
{
    /// <summary>
    /// 按钮对应的试炼技能
    /// </summary>
    public Table_ShilianSkillModel currSkillModel;
    /// <summary>
    /// 跳过按钮的数据
    /// </summary>
    public HKSkipBtnModel currSkipBtnModel;
    /// <summary>
    /// 是否是跳过波数的按钮
    /// </summary>
    public bool isSkip;
    /// <summary>
    /// 冷却遮罩开始时的填充值(1 为整圈), 冷却中按剩余时间比例从它减到 0
    /// </summary>
    public float iTweenFormValue = 1;

    /// <summary>
    /// Cooldown length in seconds. A value of zero means there is no cooldown, and LateUpdate does
    /// nothing while it is zero.
    /// </summary>
    private float cdTime;
    /// <summary>
    /// Time.time at which the current cooldown ends.
    /// </summary>
    private float cdEndTime;

    void Start()
    {
        // NGUI's onPress takes a GameObject and a bool, so this registers the two-argument
        // override, not press(bool).
        UIEventListener.Get(this.gameObject).onPress = press;
    }

    /// <summary>
    /// 技能已释放：开始冷却
    /// </summary>
    public void press(bool _isRelease)
    {
        if (!_isRelease)
        {
            return;
        }
        // A missing model gives a cooldown of 0, which leaves the button usable at once.
        cdTime = isSkip ? (currSkipBtnModel != null ? currSkipBtnModel.CoolTime : 0) : (currSkillModel != null ? currSkillModel.cool_time : 0);
        cdEndTime = Time.time + cdTime;
        iscdOver = cdTime <= 0;
        // The mask is filled only when there is a real cooldown to count down.
        if (cdGameobj != null && cdGameobj.Length > 0 && cdTime > 0)
        {
            cdGameobj[0].fillAmount = iTweenFormValue;
        }
    }

    public override void press(GameObject obj, bool isDown)
    {
        if (!isDown)
        {
            return;
        }
        // The skip button always asks the manager to skip the wave, whatever its cooldown state.
        if (isSkip)
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().RequestSkipGroup(this);
        }
        else if (iscdOver)
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().SendShilianSkill(0, currSkillModel);
        }
        else
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ClearCDForDiamond(this);
        }
    }

    void LateUpdate()
    {
        // Clearing cdTime on expiry makes later frames return here.
        if (cdTime <= 0 || cdGameobj == null || cdGameobj.Length == 0)
        {
            return;
        }
        float remain = cdEndTime - Time.time;
        if (remain <= 0)
        {
            cdTime = 0;
            iscdOver = true;
            cdGameobj[0].fillAmount = 0;
            if (CdNumUiLabel != null)
            {
                CdNumUiLabel.text = string.Empty;
            }
            return;
        }
        // Example: cool_time 10, iTweenFormValue 1 and 4 s elapsed give remain 6 and a fill of
        // 0.6. A remain of 5.2 shows "6" because the label rounds up.
        cdGameobj[0].fillAmount = iTweenFormValue * remain / cdTime;
        if (CdNumUiLabel != null)
        {
            CdNumUiLabel.text = Mathf.CeilToInt(remain).ToString();
        }
    }
}
