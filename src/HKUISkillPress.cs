/*
 * Logic-layer class for a held skill press. It has fields for the hold-time thresholds and two
 * flags, and OnPress only passes through to the base class.
 */
using UnityEngine;

public class HKUISkillPress : Assets.CymeRix.HKModel.HKUI.L.HKUIBaseL
{
    public float minHoldTime = 1f;//show的时间
    public float maxHoldTime = 3f;//最大的时间

    public float holdTime; //现在手持的时间
    public bool isStartLongPress;
    public bool isCanRelease;//是否可以发射

    public HKUISkillPress(Assets.CymeRix.HKModel.HKUI.L.UILogicType _type, HKUIInterface _interface)
        : base(_type, _interface)
    {

    }

    public override void OnPress()
    {
        base.OnPress();
    }
}
