/*
 * At the attack key frame this hides the owner's meshes and removes the owner by local id one
 * second later; AutoFindTarget returns null, so no target is chosen.
 */
using UnityEngine;

public class HKSpell_5902 : HKSpellDataL {
	public HKSpell_5902(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_5902(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
	{}
	
	public override void AttackKeyFrame ()
	{
		base.AttackKeyFrame ();
		
		if (null != owner) {
			owner.ShowOrHideByMeshRender(false, true, true);
			vp_Timer.In(1, delegate {
				HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(owner.LocalId, true);
			});
		}
	}

	// 不旋转
	public override HKSpriteL AutoFindTarget ()
	{
		return null;
	}
}
