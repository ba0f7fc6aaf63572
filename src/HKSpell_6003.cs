/*
 * The start effect plays two effects on the owner and gives this spell to the HKXuewuCollider
 * found under the second one. Each call to ExecuteHurt plays an explosion on the given object and
 * adds that object to allBloodFogGameObjects. The call then starts a timer of five one-second
 * ticks, and each tick damages every enemy near any listed fog object once. Seven seconds after a
 * call, every listed object is destroyed and the list is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKSpell_6003 : HKSpellDataL {

	public HKXuewuCollider xuewuCollider;

	// 是否开始update
	public bool isStartUpdate;
	public Dictionary<string, HKSpriteL> spriteL = new Dictionary<string, HKSpriteL>();
	public vp_Timer.Handle timeHandler = new vp_Timer.Handle();
	public List<GameObject> allBloodFogGameObjects = new List<GameObject>();

	public int buffLevel = 1;

	public HKSpell_6003(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_6003(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}
	
	public override void SpellStart ()
	{
		base.SpellStart ();
	}

	public override void StartEffectExecute ()
	{
		List<HKEffectDataBase> list = new List<HKEffectDataBase>();
		HKEffectDataBase _data = new HKEffectDataBase {
			path 					= "FX/CH/CH_M036/FX_CH_M036_Skill_Xuewu_01",
			effectBindPosType		= EffectBindPosType.BindName,
			bindName				= "Bone13"
		};
		list.Add(_data);
		
		HKEffectDataBase _data2 = new HKEffectDataBase {
			path 					= "FX/CH/CH_M036/FX_CH_M036_Skill_Xuewu_02",
			IsRelativelyCoordinate	= true,
			relativelybindLocalAngle= true
		};
		list.Add(_data2);
		
		List<GameObject> effectList = ExecuteEffect(list, this.owner.gameObject);
		// Index 1 is the second effect, the one in relative coordinates; the count check keeps
		// that index in range.
		if (effectList.Count >= 2) {
			GameObject _effectGo = effectList[1];
			if (null != _effectGo) {
				xuewuCollider = _effectGo.GetComponentInChildren<HKXuewuCollider>();

				if (null != xuewuCollider) {
					xuewuCollider.spelldataL = this;
				}
			}
		}
	}
	
	public override void SpellEnd ()
	{
		base.SpellEnd ();
	}

	// 血雾爆炸伤害
	public void ExecuteHurt(GameObject _go) {
		HKDebug.Log ("播放血雾的爆炸！！！", "g", "HKDEBUG");
		// 爆炸特效
		HKEffectDataBase _data = new HKEffectDataBase {
			path 					= "FX/CH/CH_M036/FX_CH_M036_Skill_Xuewu_03",
			effectBindPosType		= EffectBindPosType.None		
		};
		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_data, _go);
		// The list is shared by all calls, so ticks started by one call also cover fog objects
		// added by later calls.
		allBloodFogGameObjects.Add (_go);

		// The vp_Timer arguments give a first run after 1 second, then 5 runs 1 second apart, at 1
		// through 5 seconds. Every call passes the same timeHandler field.
		vp_Timer.In(1, delegate {
			// 在爆炸的区域内持续伤害敌人
			List<HKSpriteL> uniqueList = new List<HKSpriteL>();

			foreach (GameObject _fogGo in allBloodFogGameObjects) {
				// The radius is 4 * 0.9 = 3.6 units, with a 180 angle around each fog object.
				List<HKSpriteL> _list = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpritesByTransform (_fogGo.transform, 4f * 0.9f, 180, 
				                                                                                                        owner, HKSpriteDefine.HKSpritePower.Enemy);
				foreach (HKSpriteL _sl in _list) {
					// uniqueList makes an enemy standing in overlapping fog take one hit per tick,
					// not one hit per fog object.
					if (uniqueList.Contains(_sl)) {
						continue;
					} else {
						uniqueList.Add(_sl);
					}
				}
			}


			HKDebug.Log ("hurt go count = " + uniqueList.Count, "g", "HKDEBUG");
			foreach (HKSpriteL _sl in uniqueList) {
				if (null == _sl) {
					continue;
				}

				HKAttackParams _attackParams = base.PackageAttackParams(this.owner, _sl);
				_attackParams.isRotationToSource = false;
				base.CallInjuredFunction(_attackParams);
			}
		}, 5, 1, timeHandler);

		// This cleanup at 7 seconds follows the last tick at 5 seconds, and it destroys every
		// listed object, including those added by other calls.
		vp_Timer.In(7, delegate {
			// 持续5秒，播放完特效删除就行了
			for (int i = 0 ; i < allBloodFogGameObjects.Count ; i++) {
				GameObject _fogGo = allBloodFogGameObjects[i];
				if (null != _fogGo) {
					GameObject.Destroy(_fogGo);
				}
			}

			allBloodFogGameObjects.Clear();
		});
	}

	public override void SpellUpdate ()
	{
		base.SpellUpdate ();
	}
}
