/*
 * Places the FX_CH_Com_HuZhao effect and buff 1999 on the owner, then drops delayed hits.
 * SpellStart spawns the effect and gives the buff a liveTime of 20. The first AttackEndEvent
 * starts a CreateHurtPoint timer that repeats every second. Six seconds later it cancels that
 * timer, sets attack_loop_end and stage A3 when an animator exists, destroys the effect and
 * removes buff 1999. Each CreateHurtPoint puts a marker effect on the hero, and 3 s later hits one
 * enemy found near that marker.
 */
using UnityEngine;

public class HKSpell_5010 : HKSpellDataL {
    private GameObject huzhaoGo;
    private readonly vp_Timer.Handle vpHandle = new vp_Timer.Handle();

    public HKSpell_5010(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
        
    }

    public override void SpellStart() {
        base.SpellStart();
        HKEffectDataBase _huzhaodataBase = new HKEffectDataBase();
        _huzhaodataBase.path = "FX/CH/COM/FX_CH_Com_HuZhao";
        _huzhaodataBase.effectBindPosType = EffectBindPosType.None;
        this.huzhaoGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_huzhaodataBase, owner.gameObject);
        var _huzhaobuff =owner.AddBuff(1999, 1, 0, null, (_l) => {
        });
        _huzhaobuff.liveTime = 20;
    }

    public override void AttackEndEvent() {

        // isAttackEndMark lets the sequence start only once; later calls return here.
        if (isAttackEndMark) {
            return;
        }

        isAttackEndMark = true;
        HKDebug.Log("5010攻击结束");
        // vpHandle is the handle the 6 s callback cancels to stop new markers.
        vp_Timer.In(0f, CreateHurtPoint, -1, 1f, vpHandle);
        vp_Timer.In(6.0f,() => {
            vpHandle.Cancel();
            if (owner.HKAnimator != null) {
                owner.HKAnimator.SetBool("attack_loop_end", true);
                this.AttackStage = HKSpellDefine.SpellPlayStage.A3;
            }

            if (huzhaoGo != null) {
                Object.Destroy(huzhaoGo);
            }

            owner.SpriteBuff.RemoveBuff(1999);

        },null);
    }

    public void CreateHurtPoint() {
        //生成创建点特效
        HKEffectDataBase _effectDataBase = new HKEffectDataBase();
        _effectDataBase.path = "FX/CH/CH_M004/FX_CH_M004_Skill02_Duci_Shifa_Start";
        _effectDataBase.IsRelativelyCoordinate = true;
        _effectDataBase.relativelyCoordinateOffset = new Vector3(0f, 0f, 0f);
        // The marker is bound to the hero's GameObject, not to the owner.
        GameObject effectGameobject = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectDataBase, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
        //3秒后执行伤害
        vp_Timer.In(3.0f, () => {
            //播放声音
            HKAudio.Play("Sound_at_Spell_5010_2",0.8f);
            //播放伤害
            HKSpriteL _sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
                .FindSpriteByTransformWithOne(effectGameobject.transform, 3f, 180f, owner,
                    HKSpriteDefine.HKSpritePower.Enemy);

            // The damage timers carry no handle, so markers laid just before the 6 s cleanup still
            // strike about 3 s after it.
            if (_sprite != null) {

                HKAttackParams _attackparams = PackageAttackParams(owner,_sprite);

                // Damage goes straight through _sprite.SpriteInjured rather than
                // CallInjuredFunction.
                _sprite.SpriteInjured(_attackparams);

            }         
        },null);
    }
}
