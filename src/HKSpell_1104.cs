/*
 * Charges forward with a camera punch. On start the game slows to 0.8 speed when the owner is the
 * hero, and a hero owner's camera zooms from its field of view to 50 and back over 0.8 s. At the
 * key frame normal speed returns and a radial blur plays. Enemies in an 8-unit, 90-degree sector
 * are captured there and, 0.25 s later, buffed and knocked forward. SpellEnd also resets the time
 * scale and the layer ignore set at the key frame.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
//牛头技能1
public class HKSpell_1104 : HKSpellDataL
{
    Camera mainCamera;//决策转换镜头效果，放大缩小，
    /// <summary>
    /// This default holds only until SpellStart reads the real field of view, and the zoom returns
    /// to whatever value it holds.
    /// </summary>
    float oldFov = 60;
    public HKSpell_1104(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }


    public HKSpell_1104(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {

    }
    public override void SpellStart()
    {
        base.SpellStart();
        InitValue();
        // This compares by reference with the manager's current hero, while the zoom below checks
        // the type. So an HKHeroL that is not the current hero gets the zoom without the slowdown.
        if (owner == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            Time.timeScale = 0.8f;
        }
        if (null != owner as HKHeroL)
        {
            mainCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
            oldFov = mainCamera.fieldOfView;
            DOTween.To((value) =>
            {
                if (null != mainCamera)
                {
                    mainCamera.fieldOfView = value;
                }
            }, oldFov, 50, 0.4f).OnComplete(() =>
                {
                    DOTween.To((value) =>
                    {
                        if (null != mainCamera)
                        {
                            mainCamera.fieldOfView = value;
                        }
                    }, 50, oldFov, 0.4f);
                }

            );
        }
    }
    private void InitValue()
    {
    }
    public override void SpellEnd()
    {
        base.SpellEnd();
        Time.timeScale = 1f;
        HKToolsUtil.IgnoreHeroAndMosterLayer(false);
    }
    public override void AttackKeyFrame()
    {
        Time.timeScale = 1f;
        HKSingletonMonoBehaviour<HKScreenEffectManager>.GetInstance().AddFullScreenEffect(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera(), HKShaderDefine.HKScreenEffectType.HKSE_Blur_Radial_Fast, 1.2f, null);
        // Targets are fixed here and the delayed hit below uses this list, so enemies that leave
        // the sector during the next 0.25 s are still hit.
        List<HKSpriteL> spriteLs = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(owner.HKTransform, HKSpellDefine.AttackRangeType.Sector, new float[] { 8, 90 }, owner, HKSpriteDefine.HKSpritePower.Enemy);
        // Stays on until SpellEnd turns it off again.
        HKToolsUtil.IgnoreHeroAndMosterLayer(true);
        vp_Timer.In(0.25f, () =>
        {
            if (null != spriteLs && spriteLs.Count > 0)
            {
                for (int i = 0; i < spriteLs.Count; i++)
                {
                    HKSpriteL curSpirte = spriteLs[i];
                    if (null == curSpirte)
                        continue;
                    curSpirte.AddBuff(1011, 1);
                    HKAttackParams tmpAttackParams = PackageAttackParams(owner, curSpirte);
                    tmpAttackParams.spellHitInfo = new HitForceInfo()
                    {
                        hitBackForce = 10f
                    };
                    tmpAttackParams.hitBackDuration = 0.3f;
                    // The float overload of Random.Range picks any speed from 15 to 25, so
                    // knockback varies per target.
                    tmpAttackParams.hitBackSpeed = Random.Range(15f, 25f);
                    tmpAttackParams.hitDirection = owner.HKTransform.forward;
                    CallInjuredFunction(tmpAttackParams);
                }
            }
        });
    }


}
