/// <summary>
/// Roots and damages the owner. Params "rootSeconds#damage" are parsed once in the constructor.
/// When rootSeconds is positive, Execute freezes the animator and sets a flag that makes
/// isDisableAction block running, potions, casting, animation and turning. A vp_Timer clears that
/// flag and sets animator speed to 1 after rootSeconds. Execute and each BuffUpdate call doit,
/// which injures the owner unless it is dead or the damage is not positive.
/// </summary>
public class Buff_2501 : HKBuffL {
    private int hurtValue = 0;
    private float fixedBodyTime = 0f;
    private bool isFixedBodyTIme = false;
    public Buff_2501(HKBuffData _buffData) : base(_buffData) {
        if (data != null) {
            string parmamsArr = data.parmams;
            if (!string.IsNullOrEmpty(parmamsArr)) {
                string[] temParams = parmamsArr.Split('#');
                if (temParams.Length >= 1) {
                    // Missing or unparsable parts keep the default 0, so "1.5" alone roots for 1.5
                    // seconds and deals no damage.
                    float.TryParse(temParams[0], out fixedBodyTime);
                }
                if (temParams.Length >= 2) {
                    int.TryParse(temParams[1], out hurtValue);
                }
            }

            HKDebug.Log("伤害血量 = " + hurtValue + "    定身时间 = " + fixedBodyTime);
        }
    }

    public override bool isDisableAction(HKSpriteDefine.HKDisableAction action) {
        // After the timer clears the flag, every action is allowed again, even though the buff can
        // still be dealing damage.
        if (isFixedBodyTIme) {
            switch (action) {
                case HKSpriteDefine.HKDisableAction.Run:            ///<奔跑
                    {
                        return true;
                    }
                case HKSpriteDefine.HKDisableAction.MEDICINE:       ///<吃药
                    {
                        return true;
                    }
                case HKSpriteDefine.HKDisableAction.SPELL:          ///<施法
                    {
                        return true;
                    }
                case HKSpriteDefine.HKDisableAction.ANIMATOR:          ///<动画
                    {
                        return true;
                    }
                case HKSpriteDefine.HKDisableAction.ROTATE:         ///<转向
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        return false;
    }

    private void doit() {
        if (owner.IsDead()) {
            return;
        }

        // With a damage of zero or less the buff only roots.
        if (hurtValue <= 0) {
            return;
        }

        HKDebug.Log("hurt value = " + hurtValue);
        owner.SpriteBuffInjured(this, hurtValue);
    }

    public override void Execute(HKSpriteL _spriteL, HKSpriteL _caster) {
        base.Execute(_spriteL, _caster);

        if (fixedBodyTime > 0) {
            isFixedBodyTIme = true;
            _spriteL.HKAnimator.speed = 0;
            // The callback checks the sprite and its animator for null before setting animator
            // speed to 1.
            vp_Timer.In(fixedBodyTime, () => {
                isFixedBodyTIme = false;
                if (_spriteL != null && _spriteL.HKAnimator != null){
                    _spriteL.HKAnimator.speed = 1f;
                }
            });
        }

        doit();
    }

    public override void BuffUpdate(float now) {
        base.BuffUpdate(now);

        doit();
    }

    public override void Delete(HKSpriteL _spriteL) {
        base.Delete(_spriteL);
        if (_spriteL != null && _spriteL.HKAnimator != null) {
            _spriteL.HKAnimator.speed = 1f;
        }
    }
}
