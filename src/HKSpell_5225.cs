/*
 * Creates a helper CharacterController with the owner's position, rotation and capsule size, and
 * moves it forward. It plays an effect on that helper, and one second later it damages every
 * living enemy within radius 6 and angle 180 of the effect, with no knockback. SpellEnd despawns
 * the effect and destroys the helper, using the effectGo and charactor fields that SpellStart
 * sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5225 : HKSpellDataL
{
	GameObject effectGo ;
	CharacterController charactor;
	public HKSpell_5225(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}

	public HKSpell_5225(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}
	
	public override void SpellStart ()
	{
		base.SpellStart ();
		
		charactor = new GameObject ("create by HKSpell_5225").AddComponent<CharacterController> ();
		charactor.transform.position = this.owner.transform.position;
		charactor.transform.localEulerAngles = this.owner.transform.localEulerAngles;

		// The helper copies the owner's capsule so its Move collides as the owner's own controller
		// would.
		CharacterController cc = this.owner.HKTransform.GetComponent<CharacterController> ();
		charactor.radius = cc.radius;
		charactor.height = cc.height;
		charactor.center = cc.center;
		// CharacterController.Move applies collision, so the helper ends up to 15 units ahead, or
		// short of that where it hits something.
		charactor.Move (charactor.transform.forward * 15);

		HKEffectDataBase data = new HKEffectDataBase {
			path = "FX/CH/CH_M044/FX_CH_M044_Skill_Bingzhen_End",
			IsRelativelyCoordinate = true,
			relativelybindLocalAngle = true,
		};
		effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(data, charactor.gameObject);
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, delegate {
			// The hit is centred on the effect's transform, not on the owner, so it lands where
			// the helper stopped.
			List<HKSpriteL> _spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(effectGo.transform, 6, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
			if (_spriteList != null && _spriteList.Count > 0) {
				foreach (HKSpriteL _sprite in _spriteList) {
					if (null == _sprite || null == _sprite.HKTransform || _sprite.IsDead()){
						continue;
					}
					
					HKAttackParams _attackParams = base.PackageAttackParams(owner, _sprite);
					// Setting both hit-back values to zero removes knockback from this hit.
					_attackParams.hitBackSpeed = 0;
					_attackParams.hitBackDuration = 0;
					base.CallInjuredFunction(_attackParams);
				}
			}
		});
	}

	public override void SpellEnd ()
	{
		base.SpellEnd ();
		if (null != effectGo) {
			HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
			effectGo = null;
		}
		if (null != charactor) {
			GameObject.Destroy(charactor.gameObject);
		}
	}
}
