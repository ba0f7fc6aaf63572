/*
 * At the attack key frame this damages enemies within 4 units and a 45 degree arc of the owner,
 * using default attack parameters. It hits only enemies whose data id is 10000.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5907 : HKSpellDataL {
	public HKSpell_5907(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_5907(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}

	public override void SpellStart ()
	{
		base.SpellStart ();
	}
	
	public override void AttackKeyFrame()
	{
		List<HKSpriteL> _slist = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance ().FindSpritesByTransform (Owner.HKTransform, 4, 45, Owner, HKSpriteDefine.HKSpritePower.Enemy);
		if (_slist != null && _slist.Count > 0) 
		{
			foreach(HKSpriteL _sprite in _slist)
			{
				// Null sprites, sprites without a transform and dead sprites are skipped before
				// the id check, so they never reach PackageAttackParams.
				if (null == _sprite || null == _sprite.HKTransform || _sprite.IsDead() || _sprite.Data.id != 10000) {
					continue;
				}
				
				HKAttackParams _attackParams = base.PackageAttackParams (owner, _sprite);
				CallInjuredFunction (_attackParams);
			}
		}
	}
}
