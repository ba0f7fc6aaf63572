/*
 * Turns contacts with a damage-area trigger into spell collision events. When a collider carrying
 * an HKSpriteL enters, the owner's current spell data is told about it, but only if the two
 * sprites' power values make them valid targets.
 */
using UnityEngine;

// 伤害区判定包
public class HKAttackJudge : MonoBehaviour
{
	public delegate void SpriteCollisionHandle(HKSpriteL _spriteL);

	[HideInInspector]
	public HKSpriteL owner;

	void OnTriggerEnter(Collider _other)
	{
		if ((null == _other) || (null == _other.gameObject))
		{
			return;
		}

		HKSpriteL spriteL = _other.GetComponent<HKSpriteL>();
		if ((null != spriteL) && (owner.CurrentSpellDataL != null))
		{
            // In a scuffle scene, scuffle-power sprites hit each other but never the owner itself.
            // The return keeps the checks below from reporting the same sprite again.
            if (CommonTools.IsInScuffleScene()
                && owner.power == HKSpriteDefine.HKSpritePower.Scuffle
                && spriteL.power == owner.power && spriteL != owner)
            {
                owner.CurrentSpellDataL.SpriteCollisionEvent(spriteL);
                return;
            }

			if ((owner.power == HKSpriteDefine.HKSpritePower.Enemy) && (spriteL.power == HKSpriteDefine.HKSpritePower.Friendly))
			{
				owner.CurrentSpellDataL.SpriteCollisionEvent(spriteL);
			}

			if (owner.power == HKSpriteDefine.HKSpritePower.Friendly && (spriteL.power == HKSpriteDefine.HKSpritePower.Enemy))
			{
				owner.CurrentSpellDataL.SpriteCollisionEvent(spriteL);
			}

            // A neutral owner reports every sprite it touches, whatever that sprite's power.
            if (owner.power == HKSpriteDefine.HKSpritePower.Neutrality)
            {
                owner.CurrentSpellDataL.SpriteCollisionEvent(spriteL);
            }
		}
	}

	void OnTriggerExit(Collider _other)
	{
	}
}
