/*
 * A singleton front end for buff pickups. AddBuffTriggerEffect asks HKSpriteManager to spawn one
 * at a point with a fixed 1.2f argument. ClearBuffTriggerEffect removes one, and can play its end
 * effect first.
 */
using UnityEngine;

public class BuffTriggerEffectManager : HKSingletonMonoBehaviour<BuffTriggerEffectManager>
{
    /// <summary>
    /// 增加buff触发特效
    /// </summary>
    /// <param name="_model">触发buff特效</param>
    /// <param name="point"></param>
    public BuffTriggerEffect AddBuffTriggerEffect(Table_LszcBuffOddsModel _model, Vector3 point)
    {

        BuffTriggerEffect buff = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddBuffTriggerEffectEnterMap(_model, point, 1.2f);

        return buff;
    }

    public void ClearBuffTriggerEffect(BuffTriggerEffect _buffTriggerEffect, bool isShowEndEffect = false)
    {
        if (null == _buffTriggerEffect)
        {
            return;
        }

        // The end effect is started before DestoryBuff, while the object it is attached to still
        // exists.
        if (isShowEndEffect)
        {
            _buffTriggerEffect.PlayDeadEffct();
        }

        _buffTriggerEffect.DestoryBuff();
    }


}
