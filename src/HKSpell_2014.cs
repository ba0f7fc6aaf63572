/*
 * Counts animation key frames from SpellStart. On the 11th, it plays an effect 4 units in front of
 * the owner and shakes the camera. CallInjuredFunction reads the same counter: hits sent while
 * frameIndex is 11 get heavy forces and knockback with no hit shake. Every other hit gets a
 * uniform screen shake instead. isSpellStart gates counting until the first SpellStart.
 */
using UnityEngine;

/// <summary>
/// 无言 战士5技能
/// </summary>
public class HKSpell_2014 : HKSpellDataL
{

    //技能释放的起始帧
    public int frameIndex;

    public bool isSpellStart = false;

    public HKSpell_2014(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner)
    {
    }

    public override void SpellStart()
    {
        base.SpellStart();
        // Restarts the count for each cast so the 11th key frame is counted from this cast.
        frameIndex = 0;
        isSpellStart = true;
    }

    public override void AttackKeyFrame()
    {
        if(!isSpellStart)
        {
            return;
        }
        frameIndex++;
        // The increment comes first, so the 11th call to this method after SpellStart is the one
        // that matches.
        if (frameIndex == 11)
        {
            HKEffectDataBase effectDataBase = new HKEffectDataBase()
            {
                path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Skill_Feiyan_03",
                IsRelativelyCoordinate = true,
                relativelybindLocalAngle = true,
                relativelyCoordinateOffset = new Vector3(0, 0, 4)
            };
            //播放特效
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, owner.gameObject);

            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.3f, 0.4f, 0.3f, 0.4f);
        }
        // Called after the counter changes, so any CallInjuredFunction it triggers sees the
        // current frameIndex.
        base.AttackKeyFrame();
    }

    public override void CallInjuredFunction(HKAttackParams _attackParams)
    {
        // Only hits raised while the counter is exactly 11 get the heavy profile.
        if (frameIndex == 11)
        {
            _attackParams.spellHitInfo = new HitForceInfo()
            {
                hitDownForce = 10,
                hitForce = 10,
                hitBackForce = 10
            };
            _attackParams.hitBackDuration = 0.3f;
            _attackParams.hitBackSpeed = 20;
            // Disables the per-hit shake because the 11th frame already shook the camera above.
            _attackParams.IsShakeScreen = false;
        }
        else
        {
            _attackParams.shakeScreenParams = new Vector4(0.2f, 0.2f, 0.2f, 0.2f);
        }
        base.CallInjuredFunction(_attackParams);
    }

}
