/*
 * Built with two arguments, the spell copies its bullet parameter entries from localData into its
 * own list. On each attack key frame it creates and executes one HKBulletL_5027 per entry. Built
 * with three arguments, the list stays empty and no bullets are fired.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5908 : HKSpellDataL {
	public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();
	
	public HKSpell_5908(HKSpellDataBase _data, HKSpriteL _owner) : base(_data,_owner)
	{
		// Each entry is added to this spell's list, so later changes to this list leave
		// localData's list as it was.
		if (null != localData && localData.bulletAttackParams != null && localData.bulletAttackParams.Count > 0) {
			foreach (AttackParamsBullet _b in localData.bulletAttackParams) {
				bulletAttackParams.Add( _b);
			}
		}
	}
	
	public HKSpell_5908(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}
	
	public override void SpellStart ()
	{
		base.SpellStart ();
	}
	
	public override void AttackKeyFrame()
	{
		foreach (AttackParamsBullet _bp in bulletAttackParams) {
			AttackParamsBullet _attackParams = _bp;
			int				_bulletId 	= _attackParams.bulletId;
			HKBulletData	_bulletData	= HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(_bulletId);
			
			if (null == _bulletData) {
				HKDebug.Log("获取bullet Data 失败", "g", "HKDEBUG");
				// Returning here, rather than continuing, stops every entry after the first
				// missing bullet model.
				return;
			}

			if (_attackParams.rotationTarget) {
				// The result of AutoFindTarget is discarded; the call is made only for its effect
				// on the spell.
				AutoFindTarget();
			}

			HKBulletL_5027 _bulletL = new HKBulletL_5027(_bulletData, this, Owner);
			_bulletL.Execute(_attackParams);
		}
	}
}
