/*
 * On the attack key frame this schedules strikes at 1, 2 and 3 seconds. Each strike picks one
 * random enemy within 30 units and spawns a blast at its position. It adds blasts 6 units ahead of
 * and behind the hero while the hero is running. Half a second after it appears, each blast deals
 * no-knockback damage to enemies within 2 units. Each blast removes its own effect and anchor
 * after 2 seconds. The recursion in dam only schedules timers, and all hits happen later in the
 * callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKSpell_5226 : HKSpellDataL
{
	public HKSpell_5226(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_5226(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}
	

	public override void AttackKeyFrame ()
	{
		base.AttackKeyFrame ();
		// With begin 0, end 4 and span 1, dam schedules strikes at 1, 2 and 3 seconds; 4 is left
		// out because begin >= end ends the recursion.
		dam (0, 4, 1f);
	}

	void dam(float _begin, float _end, float _span) {
		// Span is added before the test, so the first strike comes one span after _begin, never at
		// _begin itself.
		_begin += _span;
		if (_begin >= _end) {
			return;
		}

		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(_begin, delegate {
			// The owner is checked when each strike fires, so strikes due after the owner dies do
			// nothing.
			if (owner == null || owner.IsDead()) {
				return;
			}
			List<HKSpriteL> _spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(owner.transform, 30, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
			if (_spriteList != null && _spriteList.Count > 0) {
				// Random.Range with int bounds excludes the upper bound, so the index runs from 0
				// to Count - 1.
				HKSpriteL _sprite = _spriteList[UnityEngine.Random.Range(0, _spriteList.Count)];
				play(_sprite.transform.position);
				
				HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
				if (hero != null && hero.IsRun()) {
					Vector3 _back = hero.HKTransform.position + hero.HKTransform.forward * 6;
					play(_back);
					_back = hero.HKTransform.position - hero.HKTransform.forward * 6;
					play(_back);
				}
			}
		});

		dam (_begin, _end, _span);
	}

	void play(Vector3 _pos) {
		// Each blast gets its own anchor object, and its callbacks capture that object, so
		// overlapping blasts share no state.
		GameObject _obj = new GameObject ("Create by HKSpell_5226");
		_obj.transform.position = _pos;
		HKEffectDataBase _data = new HKEffectDataBase {
			path 					= "FX/CH/CH_M044/FX_CH_M044_Skill_BingXiao_End",
			IsRelativelyCoordinate	=true,
			relativelybindLocalAngle=true,
		};
		GameObject effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_data, _obj);
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate {
			List<HKSpriteL> _spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform(_obj.transform, 2, 180, owner, HKSpriteDefine.HKSpritePower.Enemy);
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
		
		// 延迟2秒后
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, delegate {
			if (null != effectGo) {
				HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effectGo);
				effectGo = null;
			}
			if (_obj != null) {
				GameObject.Destroy(_obj);
			}
		});
	}
}
