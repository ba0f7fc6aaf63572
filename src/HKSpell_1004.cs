/*
 * Dash spell: SpellStart spawns a sprint effect on the owner and keeps it. AttackStartEvent raises
 * the camera's height damping and starts a forward MoveByTime whose Activity is kept. Each hit is
 * handled 0.1 seconds late: the move stops, the effect is destroyed and the hero is chained into
 * spell 1001. Both handles are set only by those earlier calls, so the null checks cover a hit
 * that arrives before them.
 */
using UnityEngine;

/// <summary>
/// 毕卡索 朗姆哪 
/// </summary>
public class HKSpell_1004 : HKSpellDataL
{
    public HKSpell_1004(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {
    }
    /// <summary>
    /// Set in AttackStartEvent and stopped in the delayed hit handler, so the dash ends on contact.
    /// </summary>
    private jaldatec.system.Activity moveActivity;
    private GameObject effectGameObject;
    public override void SpellStart()

    {
        base.SpellStart();

        HKEffectDataBase effectDataBase = new HKEffectDataBase
        {
            path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_Man_Sprint",
            effectBindPosType = EffectBindPosType.None,
            bindOffset = new Vector3(0, 0, -2),
        };

        this.effectGameObject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, owner.gameObject);
    }
    public override void AttackStartEvent()
    {
        base.AttackStartEvent();

        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ModifyHeightDamping(15f);

        // The facing is passed as a Vector3 value read once here, so turning the owner mid-dash
        // does not bend the path.
        moveActivity = HKToolsUtil.MoveByTime(owner.gameObject, 0.2f, 40f, owner.HKTransform.forward, true, null);

    }


    public override void SpriteCollisionEvent(HKSpriteL _spriteL)
    {
        base.SpriteCollisionEvent(_spriteL);
    }

    public override void CallInjuredFunction(HKAttackParams _attackParams)
    {

        // Everything runs 0.1 seconds after the call, including the base hit, with hit-back
        // removed and a fixed screen shake; each hit schedules its own delayed run.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(.1f, () => 
        {
            _attackParams.hitBackDuration = 0f;
            _attackParams.shakeScreenParams = new Vector4(0.15f, 0.15f, 0.15f, 0.2f);
            base.CallInjuredFunction(_attackParams);
            if (null != moveActivity)
            {
                moveActivity.Stop();
            }

            if (null != effectGameObject)
            {
                GameObject.Destroy(this.effectGameObject);
            }

            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.PlaySpell(1001, 0.15f);
        
        });
    }

    public override HKSpriteL AutoFindTarget()
    {
        return null;
    }


}
