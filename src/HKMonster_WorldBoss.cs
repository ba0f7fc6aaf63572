/*
 * Turns off root motion for this boss. While an action the base accepts is running, physics
 * collisions between the monster layer and the hero, player and mercenary layers are ignored, and
 * Idle turns them back on. Knockback actions and hit rotation are suppressed, and in the
 * multi-player PVP case damage numbers are shown before the base damage handling.
 */
using UnityEngine;

public class HKMonster_WorldBoss : HKSpriteMonsterL
{
    const string HeroLayer = "HKHeroLayer";
    const string PlayerLayer = "HKPlayerLayer";
    const string MonsterLayer = "HKSpriteLayer";
    const string MercenLayer = "HKMercenLayer";

    public HKMonster_WorldBoss()
    {

    }


    public override void Init(HKSpriteData _spriteData, string _localId)
    {
        base.Init(_spriteData, _localId);

        SetSpriteRootMotion(false);
    }

    public override bool RunAction(string _animationName, float _ratio = 1, bool _isForce = false)
    {
        if (base.RunAction(_animationName, _ratio, _isForce))
        {
            // Only set when the base accepted the action; collisions stay ignored until Idle runs.
            IgnoreLayer(true);
            return true;
        }
        return false;
    }

    public override void Idle()
    {
        base.Idle();

        IgnoreLayer(false);
    }

    public override void InjuredAction(HKAttackParams _attackParams)
    {
    }

    public override void InjuredRotate(HKAttackParams _attackParams)
    {
    }

    /// <summary>
    /// Hit reactions are empty above, so only damage handling is left for an attack.
    /// </summary>
    public override bool InjuredDam(HKAttackParams _attackParams)
    {
        if (CommonTools.IsInMorePVP())
        {
            ShowDamInfo(_attackParams.dam);
        }
        return base.InjuredDam(_attackParams);
    }

    /// <summary>
    /// IgnoreLayerCollision changes the global layer matrix, so it affects every object on these
    /// layers, not just this boss.
    /// </summary>
    private void IgnoreLayer(bool _on)
    {
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(MonsterLayer), LayerMask.NameToLayer(HeroLayer), _on);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(MonsterLayer), LayerMask.NameToLayer(PlayerLayer), _on);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(MonsterLayer), LayerMask.NameToLayer(MercenLayer), _on);
    }
    
}
