/*
 * A static enemy whose first hit kills it, because SpriteInjured runs the whole death sequence.
 * The sequence fires a drop event and picks a death animation. It then moves the object tree to
 * the "HKSpriteDead" layer, plays a random effect and sound, and removes the sprite two seconds
 * later.
 */
using UnityEngine;
using System;

public class HKMonster_Static : HKSpriteMonsterL
{
    public string[] DeadFx;
    public string[] DeadAudio;
    public int deadAction = 1;

    public HKMonster_Static()
    {

    }

    /// <summary>
    /// Does not call base.Init: only data, id, animator and play action are set, and power is
    /// always Enemy.
    /// </summary>
    public override void Init(HKSpriteData _spriteData, string _localId)
    {
        data = _spriteData;
        localId = _localId;

        if (null == animator)
            animator = GetComponent<Animator>();

        if (actionPlayAction == null)
        {
            actionPlayAction = new HKPlayAction(animator);
        }
        power = HKSpriteDefine.HKSpritePower.Enemy;
    }
    /// <summary>
    /// The empty override replaces the base death effect; visuals come from DeadFx instead.
    /// </summary>
    public override void DeadEffect(HKEffectDataBase _effectDataBase)
    {
        
    }

    public override void SpriteInjured(HKAttackParams _attackParams)
    {
        DropEvent(30, 0, null);
        
        var actionName = "STATE_DEAD.dead";
        // Range(0, 2) on ints returns 0 or 1, so with deadAction 2 each animation plays about half
        // the time. Any other value always plays "dead".
        if (deadAction == 2 && UnityEngine . Random . Range ( 0 , 2 ) == 1 )
            actionName = "STATE_DEAD.dead_02";
        if (!string.IsNullOrEmpty(actionName) && ActionPlayAction != null)
        {
            ActionPlayAction.PlayActionByName(actionName, 0f);
        }
        // The array includes this object's own transform, so the root changes layer too.
        Transform[] ts = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform t in ts)
        {
            if (null == t)
                continue;

            t.gameObject.layer = LayerMask.NameToLayer("HKSpriteDead");
        }

        if (DeadFx.Length > 0)
        {
            // An index in [0, Length) picks one entry; for example, with three paths it is 0, 1 or
            // 2.
            int fxIndex = UnityEngine.Random.Range(0, DeadFx.Length);
            var effect = new HKEffectDataBase()
            {
                path = DeadFx[fxIndex],
                IsRelativelyCoordinate = true,
                relativelybindLocalAngle = true,
            };
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, HKTransform.gameObject);
        }

        if (DeadAudio.Length > 0)
        {
            int audioIndex = UnityEngine.Random.Range(0, DeadAudio.Length);
            var aud = new HKAudioDataBase()
            {
                name = DeadAudio[audioIndex],
                vol = .6f
            };
            HKAudio.Play(aud);
        }

        // The sprite stays in the scene for 2 seconds after the hit before RemoveSpriteById runs.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, delegate ()
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(localId, true);
        });
    }
}
