/*
 * A friendly object built on HKMonster_Door that ignores attacks: its injury overrides and Dead
 * are empty. Init sets it up without the base and gives it a highlight shader. PlayDrop is its
 * only ending. It plays "dead", turns off the box collider, runs the owner's dead effects and
 * audio, and restores the default shader.
 */
using UnityEngine;

public class HKMonster_Treasure : HKMonster_Door {

    public HKMonster_Treasure()
	{

    }

    /// <summary>
    /// Skips base.Init, so only the fields set here are set up, and power is always Friendly.
    /// </summary>
    public override void Init(HKSpriteData _spriteData, string _localId)
    {
        data = _spriteData;
        localId = _localId;
        hktransform = transform;

        if (null == animator)
            animator = GetComponent<Animator>();

        if (actionPlayAction == null)
        {
            actionPlayAction = new HKPlayAction(animator);
        }
        power = HKSpriteDefine.HKSpritePower.Friendly;

        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(gameObject, HKShaderDefine.HKShaderType.Hightlight,-1f ,null);
    }

    /// <summary>
    /// Empty, so hits cause no damage, reaction or effect.
    /// </summary>
    public override void SpriteInjured(HKAttackParams _attackParams)
    {
        
    }

    public override void InjuredAction(HKAttackParams _attackParams)
    {
        
    }

    public override void InjuredEffect(HKAttackParams _attackParasm)
    {
        
    }

    public void PlayDrop()
    {
        animator.Play("dead");
        // With the collider off, the object can no longer be hit or touched after the drop.
        var collider = gameObject.GetComponent<BoxCollider>();
        if (collider != null)
            collider.enabled = false;

        var localItem = GetOwnerLocalItem();
        if (localItem != null && localItem.deadEffects != null)
        {
            foreach (var value in localItem.deadEffects)
                DeadEffect(value);
        }
        DeadAudio();

        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(gameObject);
    }

    /// <summary>
    /// Empty, so a base death path never removes or animates this object.
    /// </summary>
    public override void Dead()
    {
      

      
    }
}
