/*
 * At spell start this plays a beam effect on the owner and fixes a damage point 3 units ahead of
 * the owner, facing the same way. dam then schedules line-shaped hits from that point every 0.2
 * seconds. A final timer despawns the effect and destroys the point. The damPoint and effectGo
 * fields carry these objects from SpellStart to the callbacks; SpellEnd does no cleanup of its
 * own.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKSpell_5229 : HKSpellDataL
{
	GameObject effectGo;
	GameObject damPoint;
	public HKSpell_5229(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_5229(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}

	public override void SpellStart ()
	{
		base.SpellStart ();

		HKEffectDataBase _data = new HKEffectDataBase {
			path 					= "FX/CH/CH_M045/FX_CH_M045_Skill_Lieguang",
			IsRelativelyCoordinate	=true,
			relativelybindLocalAngle=true,
		};
		effectGo = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_data, Owner.gameObject);

		damPoint = new GameObject ("create by HKSpell_5229");
		// The point is placed only once, so later hits don't follow the owner if it moves.
		damPoint.transform.position = this.owner.transform.position + this.owner.transform.forward.normalized * 3;
		damPoint.transform.localEulerAngles = this.owner.transform.localEulerAngles;

		// dam(1, 5, 0.2f) schedules hits at 1.2, 1.4 and onward up to about 4.8 seconds; float
		// addition decides whether a step close to 5 is included.
		dam (1, 5, 0.2f);
	}

	void dam(float begin, float end, float span) {
		begin += span;
		if (begin >= end) {
			if (null != effectGo) {
				// Local copies let the cleanup act on this cast's objects even if the fields
				// change before it runs.
				GameObject e = effectGo;
				GameObject p = damPoint;
				// The cleanup delay is the final begin value, one span past the last scheduled
				// hit.
				HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(begin, delegate {
					HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(e);
					GameObject.Destroy(p);

					damPoint = null;
					effectGo = null;
				});
			}
			return;
		}
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(begin, delegate {
			// The line range gets the values 6 and 1 and is measured from damPoint's transform,
			// which the callback reads when it fires.
			List<HKSpriteL> _spriteList = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetSpriteByParams(damPoint.transform, HKSpellDefine.AttackRangeType.Line, new List<float> { 6, 1 }.ToArray(), owner, HKSpriteDefine.HKSpritePower.Enemy);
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

		dam (begin, end, span);
	}

	public override void SpellEnd ()
	{
		base.SpellEnd ();
	}

}
