/*
 * Defines a bullet that, while it flies, keeps turning its owner toward a nearby target that can
 * fight, and otherwise behaves like the base bullet.
 */
using UnityEngine;

public class HKBulletL_5211 : HKBulletL
{

    private HKSpriteL targetSprite;

    private HKBulletMove move;

    public HKBulletL_5211(HKBulletData _data, HKSpellBaseDataL _bulletOwnerSpellDataL, HKSpriteL _owner = null) : base(_data, _bulletOwnerSpellDataL, _owner)
    {
        
    }

    public override void BulletFlyUpdate()
    {
        // Retargets when there is no target or the target can no longer fight, searching from the
        // owner with arguments 5 and 90. If nothing is found, the model is destroyed and the base
        // update is skipped.
        if (!targetSprite || !targetSprite.IsCanFight)
        {
            HKSpriteL target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByDistanceAndAngleOnlyOne(owner.HKTransform, 5, 90);
            if (!target)
            {
                Object.Destroy(bulletGameObject);
                return;
            }

            targetSprite = target;
        }

        Vector3 position = targetSprite.HKTransform.position;
        // Using the bullet's height keeps the turn level.
        position.y = bulletGameObject.transform.position.y;
        // This rotates the owner, not the bullet.
        owner.RotateToTargetByPoint(position, 0.1f);

        base.BulletFlyUpdate();
    }

    public override void BulletCollider(HKSpriteL _targetSprite, int _targetIndex)
    {
        base.BulletCollider(_targetSprite, _targetIndex);
    }

}
