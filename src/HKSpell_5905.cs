/*
 * On each attack key frame in a cast, this damages enemies with data id 10000 inside a 30 degree
 * arc in front of the owner. The reach grows by 0.5 per key frame, and Count tracks that step and
 * is reset at start and end.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5905 : HKSpellDataL
{
	// 当前是列表中的第几个攻击范围,从 0 为第一个
	int Count;
	
	public HKSpell_5905(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_5905(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}

	public override void SpellStart ()
	{
		base.SpellStart ();

		Count = 0;
	}

	public override void AttackKeyFrame()
	{
		// The reach is 2 + 0.5 * Count, so it is 2, 2.5 and then 3 on the first three key frames.
		List<HKSpriteL> _slist = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance ().FindSpritesByTransform (Owner.HKTransform, 2 + 0.5f * Count, 30, Owner, HKSpriteDefine.HKSpritePower.Enemy);
		if (_slist != null && _slist.Count > 0) 
		{
			foreach(HKSpriteL _sprite in _slist)
			{
				// Only sprites whose data id is 10000 take damage; other sprites in range are
				// skipped.
				if (null == _sprite || null == _sprite.HKTransform || _sprite.IsDead() || _sprite.Data.id != 10000) {
					continue;
				}
				
				HKAttackParams _attackParams = base.PackageAttackParams (owner, _sprite);
				CallInjuredFunction (_attackParams);
			}
		}

		Count++;
	}

	public override void SpellEnd ()
	{
		base.SpellEnd ();
		Count = 0;
	}



}
