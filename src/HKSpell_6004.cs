/*
 * At spell start this shows a target ring on the owner, scaled 6 by 6 in x and z and despawned
 * after 0.8 seconds. After each injury it calls StunEnd on the target two seconds later.
 */
using UnityEngine;

public class HKSpell_6004 : HKSpellDataL
{
	public HKSpell_6004(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public override void SpellStart ()
	{
		base.SpellStart ();
		
		HKEffectDataBase _data = new HKEffectDataBase {
			path 					= "FX/CH/COM/FX_CH_Com_Target_Yuan"	,
			IsRelativelyCoordinate	= true								,
			relativelybindLocalAngle= true								,
		};

		GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect (_data, Owner.gameObject);
		// Only x and z are scaled by 6; y stays at 1.
		effect.transform.localScale = new Vector3 (6, 1, 6);

		vp_Timer.In (0.8f, delegate {
			HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
		});
	}

	public override void CallInjuredFunction (HKAttackParams _attackParams)
	{
		base.CallInjuredFunction (_attackParams);
		
		if (_attackParams.target != null) {
			// The target is copied to a local before the timer, so StunEnd reaches the sprite that
			// was hit.
			HKSpriteL target = _attackParams.target;
			vp_Timer.In(2, delegate {
				if (null != target) {
					target.StunEnd();
				}
			});
		}
	}
	
}
