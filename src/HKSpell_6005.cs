/*
 * Runs a three-beat attack from its key frames and shows a fan of warning effects when the spell
 * starts. SpellStart resets the key-frame counter and the CharacterController that AttackKeyFrame
 * later turns back on. The first two key frames strike nearby enemies, and the second one adds
 * knockback. The third hides the owner and locks it. After a delay it moves the owner next to its
 * target or the hero, then waits again and deals a knockdown hit to everything around the landing
 * point.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_6005 : HKSpellDataL
{

    private CharacterController characterController;
    /// <summary>
    /// Counts AttackKeyFrame calls within one cast. Values 1 and 2 mean strikes, and 3 starts the
    /// teleport and goes back to 0.
    /// </summary>
    int keyFrameIndex = 0;
    public HKSpell_6005(HKSpellDataBase _data, HKSpriteL _owner)
        : base(_data, _owner)
    {

    }

    public HKSpell_6005(HKSpellDataBase _data, HKSpriteL _owner, string scriptName)
        : base(_data, _owner, scriptName)
    {

    }

    /// <summary>
    /// The controller stays disabled from here until the teleport callback in AttackKeyFrame turns
    /// it back on.
    /// </summary>
    public override void SpellStart()
    {

        characterController = owner.gameObject.GetComponent<CharacterController>();
        characterController.enabled = false;
        keyFrameIndex = 0;
        base.SpellStart();

        HKEffectDataBase effectdata = new HKEffectDataBase();

        effectdata.path = "FX/CH/COM/FX_CH_Com_Target_Shan_02";

        effectdata.IsRelativelyCoordinate = true;
        effectdata.relativelybindLocalAngle = true;
        List<GameObject> effects = new List<GameObject>();

        // Two passes of the loop make four warning effects. Pass 0 turns them +15 and -15 degrees
        // from the spawned yaw, and pass 1 turns them +45 and -45 degrees.
        for (int i = 0; i < 2; i++)
        {
            GameObject go = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
            go.transform.rotation = Quaternion.Euler(new Vector3(0f, go.transform.localEulerAngles.y + 15 + i * 30, 0f));
            // The zero Y scale flattens each warning effect onto the ground plane.
            go.transform.localScale = new Vector3(8f, 0f, 8f);
            effects.Add(go);
            GameObject go1 = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, Owner.gameObject);
            go1.transform.rotation = Quaternion.Euler(new Vector3(0f, go1.transform.localEulerAngles.y - 15 - i * 30, 0f));
            go1.transform.localScale = new Vector3(8f, 0f, 8f);
            effects.Add(go1);
        }


        // All four warning effects are despawned together 0.8 seconds after the cast.
        vp_Timer.In(0.8f, delegate()
        {
            
            foreach (GameObject go in effects)
            {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(go);
            }
        });
    }



    /// <summary>
    /// Each call moves keyFrameIndex forward, so a cast is expected to raise three key frames. A
    /// fourth call after the reset would act as a first strike again.
    /// </summary>
    public override void AttackKeyFrame()
    {
        HKDebug.Log("key frame ......5011","g");

        keyFrameIndex++;
        // Calls 1 and 2 hurt every non-null enemy found. Call 3 goes to the else branch.
        if (keyFrameIndex <= 2)
        {

            List<HKSpriteL> sprites = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 0, 8, 60, owner, HKSpriteDefine.HKSpritePower.Enemy); 
            if (sprites != null && sprites.Count > 0)
            {
                foreach (HKSpriteL s in sprites)
                {

                    if (null == s)
                    {

                        continue;
                    }
                    HKAttackParams attack_ = PackageAttackParams(owner, s);

                    // Only the second strike carries the HitForceInfo knockback and the hit-back
                    // speed and duration. The first strike uses the defaults from
                    // PackageAttackParams.
                    if (keyFrameIndex == 2)
                    {
                        attack_.spellHitInfo = new HitForceInfo();
                        attack_.spellHitInfo.hitBackForce = 10;
                        attack_.spellHitInfo.hitDownForce = 10;
                        attack_.spellHitInfo.hitForce = 10;
                        attack_.hitBackSpeed = 15;
                        attack_.hitBackDuration = 0.25f;
                    }
                    CallInjuredFunction(attack_);
                }


            }

        }
        else
        {
            // Resetting here lets the next cast start counting from 1.
            keyFrameIndex = 0;
            owner.ShowOrHideByMeshRender(false, true, true);
            owner.gameObject.GetComponent<CharacterController>().enabled = false;
            // Banlock stays on until the end of the inner 1.3 delay below. It is only removed if
            // the whole callback chain runs.
            owner.AddDisableAction(HKSpriteStateDisableActionDefine.Banlock);
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, () =>
            {

                Vector3 toPos = owner.HKTransform.position;

                // The destination is picked in order: the behavior's current target, then the
                // hero, then the owner's own position.
                if (owner.Behavior != null && owner.Behavior.targetSpriteL != null)
                {
                    toPos = owner.Behavior.targetSpriteL.HKTransform.position;

                }
                else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
                {

                    toPos = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position;
                }


                // The callback reads poses[0], so it expects at least one candidate position.
                HKFindTools.GetPosInRangeBySpriteMove(toPos, 8, 2, 1, 3, (List<Vector3> poses) =>
                {
                    Vector3 toPos1 = poses[0];
                    // Lifting the new position by 0.5 puts the owner slightly above the found
                    // point before its controller is turned back on.
                    toPos1.y += 0.5f;
                    owner.HKTransform.position = toPos1;
                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().AddEarlyWarring(toPos1, 35, 2, HKSpriteDefine.HKSpritePower.Enemy);
                    owner.ShowOrHideByMeshRender(true, true, true);
                    owner.gameObject.GetComponent<CharacterController>().enabled = true;


                    owner.ActionPlayAction.PlayActionByName("STATE_ATTACK.nuta_down");
                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0f, () =>
                    {

                        GameObject go = new GameObject();

                        go.transform.position = toPos;
                        go.transform.rotation = owner.HKTransform.rotation;

                        HKEffectDataBase effectdata = new HKEffectDataBase();

                        effectdata.path = "FX/CH/CH_M036/FX_CH_M036_Skill_Nuta_02";
                        effectdata.IsRelativelyCoordinate = true;
                        effectdata.relativelybindLocalAngle = true;
                        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectdata, owner.gameObject);

                        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.3f, () =>
                        {

                            HKAudio.Play("Sound_at_Spell_5111_2");
                            // The sound and the knockdown hit land 1.3 after the landing effect.
                            // Each enemy found is pushed along the line from the owner to that
                            // enemy.
                            List<HKSpriteL> sprites1 = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.HKTransform, 8, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
                            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
                                HKDebug.Log("距离：" + Vector3.Distance(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position, owner.HKTransform.position),"g");
                            foreach(HKSpriteL s in sprites1)
                            {
                                HKAttackParams attack_ = PackageAttackParams(owner, s);
                                attack_.actionName = "STATE_INJURED.hitdown";
                                attack_.hitBackDuration = 0.5f;
                                attack_.hitBackSpeed = 8;
                                attack_.hitDirection = s.HKTransform.position - owner.HKTransform.position;
                                CallInjuredFunction(attack_);
                            }
                            // This ends the Banlock added when the teleport began.
                            owner.RemoveDisableAction(HKSpriteStateDisableActionDefine.Banlock);
                        });

                    });
                });
            });
        }

     
    }
}
