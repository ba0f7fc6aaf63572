/*
 * Reads an effect type and a time value from the JSON in Params[0]. It adds that full-screen
 * effect to the main camera, passing the time as both the third and fifth argument with 0.075
 * fixed between them.
 */
using System;
using UnityEngine;

public class Trigger_T_SetScreenEffect : NewTriggerBase
{
    /// <summary>
    /// Each execution replaces this field, and the parsed value stays after the call.
    /// </summary>
    private MyParam mParam;
    public Trigger_T_SetScreenEffect()
    {
    }
    public override string GetName()
    {
        return "设置全屏特效";
    }
    public override void Executed(GameObject target, Action<bool> callback)
    {

        mParam = LitJson.JsonMapper.ToObject<MyParam>(Params[0]);
        HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera(), mParam.EffctType, (float)mParam.tims, 0.075f, (float)mParam.tims);
    }

    private class MyParam
    {
        public HKShaderDefine.HKScreenEffectType EffctType;
        public double tims;
    }
}
