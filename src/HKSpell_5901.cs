/*
 * At the attack key frame this hides the owner's meshes, and one second later it removes the owner
 * from the sprite manager by its local id.
 */
using UnityEngine;

public class HKSpell_5901 : HKSpellDataL {

	public HKSpell_5901(HKSpellDataBase _data,HKSpriteL _owner) : base(_data,_owner)
	{}
	
	public HKSpell_5901(HKSpellDataBase _data,HKSpriteL _owner,string scriptName) : base(_data,_owner,scriptName)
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
}
