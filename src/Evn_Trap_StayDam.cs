/*
 * Hazard that damages a player standing in its trigger. Attack plays the effect and arms the trap,
 * and the next OnTriggerStay from a living player deals one hit and disarms it. When isLoopDam is
 * set, a later stay callback re-arms it once DamSpanTime has passed. EnterAttack only starts the
 * Animator's Attack state when a player enters, and StopAttack disarms.
 */
using UnityEngine;

public class Evn_Trap_StayDam : MonoBehaviour
{
    public bool isLoopDam = false;
    public float DamSpanTime = 0.5f;
    public float DamRadio = 0.3f;
    public bool EnterAttack;
    public string EffectStr = string.Empty;
    public Vector3 EffectOffset = Vector3.zero;
    public string AudioStr;
    public bool isHitDown;
    bool isCanAttack = false;
    float LastAttackTime;

    void OnTriggerEnter(Collider _collider)
    {
        if (!EnterAttack)
        {
            return;
        }

        HKPlayerL _player = _collider.gameObject.GetComponent<HKPlayerL>();
        if (_player != null)
        {
            Animator animator = GetComponent<Animator>();
            if (animator != null)
            {
                animator.Play("Attack"); 
            }
        }
    }
    void OnTriggerStay(Collider _collider)
    {
        if (isCanAttack)
        {
            HKPlayerL _player = _collider.gameObject.GetComponent<HKPlayerL>();
            if (_player != null)
            {
                if (_player.Data.hp <= 0)
                {
                    //没血了,不处理
                    return;
                }
                // Disarming before the damage is dealt limits each armed period to one hit, even
                // with several player colliders inside.
                isCanAttack = false;
                LastAttackTime = Time.time;
                // Damage is a fraction of max HP, truncated to int: hp_max 1000 with DamRadio 0.3
                // gives 300, and hp_max 333 gives 99 (99.9 cut down). The hit direction is the
                // trap's backward direction.
                HKAttackParams _params = new HKAttackParams()
                {
                    target = _player,
                    hitDirection = -transform.forward,
                    shakeScreenParams=new Vector4(0,0,0,0),
                    actionName = "STATE_INJURED.hit_01",
                    dam = new HKDamage.DamHandle() {damNum= (int)(_player.Data.hp_max* DamRadio)},
                    spellHitInfo = new HitForceInfo()
                    {
                        hitDownForce=10,
                        hitForce = 10,
                        hitBackForce=10
                    }
                };
                if (isHitDown)
                {
                    _params.actionName = "STATE_INJURED.hitdown";
                }
                _params.target.SpriteInjured(_params);
            }
        }
        else
        {
            if (isLoopDam)
            {
                // Re-arming only happens inside a stay callback, so the timer is only checked
                // while some collider remains in the trigger. With DamSpanTime 0.5, a player hit
                // at t=2.0 can be hit again after a stay callback later than t=2.5.
                if (Time.time - LastAttackTime > DamSpanTime)
                {
                    isCanAttack = true;
                    //可以攻击了
                }
            }
        }
    }
    public void PlayEffect()
    {
        HKEffectDataBase _effectInfo = new HKEffectDataBase()
        {
            path = "FX/EVN/COM/" + EffectStr,
            effectBindPosType = EffectBindPosType.None,
            bindOffset=EffectOffset,
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectInfo, gameObject);
    }
    public void Attack()
    {
        PlayEffect();
        isCanAttack = true;
    }
    public void PlayAudio()
    {
        if (!string.IsNullOrEmpty(AudioStr))
        {
            HKAudio.Play(AudioStr, 0.5f);
        }
    }
    public void StopAttack()
    {
        isCanAttack = false;
    }
}
