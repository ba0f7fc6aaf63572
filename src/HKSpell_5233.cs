/*
 * At spell start this pins an anchor object at the owner's position. On the attack key frame it
 * plays an effect on that anchor and schedules six no-knockback hits on enemies within 4 units of
 * it. SpellEnd despawns the effect at once and destroys the anchor 2 seconds later. AttackKeyFrame
 * uses the anchor, so SpellStart must run before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5233 : HKSpellDataL
{
	GameObject effectParent;
	GameObject effectGo;

	float delayTime = 0.5f;

	public HKSpell_5233(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_5233(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}

	public override void AttackKeyFrame ()
	{
		HKEffectDataBase _data = new HKEffectDataBase {
			path 					= "FX/CH/CH_M046/FX_CH_M046_Skill_Kongbao_End",
			IsRelativelyCoordinate	=true,
			relativelybindLocalAngle=true,
		};
		effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_data, effectParent);

		for (int i = 0 ; i < 6 ; i++) {
			// The delays are 1 + i * 0.12: 1.00, 1.12, 1.24, 1.36, 1.48 and 1.60 seconds after the
			// key frame.
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1 + (i * 0.12f), delegate {
				// Hits are centred on the anchor, not the owner, so they stay where the spell
				// started.
				List<HKSpriteL> _spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(effectParent.transform, 4, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
				if (_spriteList != null && _spriteList.Count > 0) {
					foreach (HKSpriteL _sprite in _spriteList) {
						if (null == _sprite || null == _sprite.HKTransform || _sprite.IsDead()){
							continue;
						}
						
						HKAttackParams _attackParams = base.PackageAttackParams(owner, _sprite);
						_attackParams.hitBackSpeed = 0;
						_attackParams.hitBackDuration = 0;
						base.CallInjuredFunction(_attackParams);
					}
				}
			});
		}
	}

	public override void SpellStart ()
	{
		base.SpellStart ();
		effectParent = new GameObject ("create by HKSpell_5233");
		effectParent.transform.position = owner.HKTransform.position;
	}


	public override void SpellEnd ()
	{
		base.SpellEnd ();
		
		if (null != effectGo) {
			HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
			effectGo = null;
		}

		if (null != effectParent) {
			// Pending hit callbacks read effectParent, so its destruction is put off for 2 seconds
			// instead of happening now.
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, delegate {
				GameObject.Destroy(effectParent);
			});
		}
	}
}
