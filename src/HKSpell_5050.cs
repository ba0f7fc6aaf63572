/*
 * Implements a blink. SpellStart plays an effect on the owner, and the key frame hides the owner's
 * meshes. If toPos was set beforehand, the owner is placed at toPos 0.6 s later, shown again, and
 * toPos is cleared. Otherwise the owner turns by a random yaw and moves forward for 0.6 s at speed
 * 16 before reappearing.
 */
using UnityEngine;

public class HKSpell_5050: HKSpellDataL {

    /// <summary>
    /// Vector3.zero means no destination has been set, so a destination exactly at the world origin
    /// cannot be requested.
    /// </summary>
    public Vector3 toPos = new Vector3();
    public HKSpell_5050(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void SpellStart() {
        base.SpellStart();
        HKEffectDataBase effect = new HKEffectDataBase();
        effect.path = "FX/CH/CH_M025/FX_CH_M025_Skill_Shanxian";
        effect.IsRelativelyCoordinate = true;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, owner.gameObject);
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
        owner.ShowOrHideByMeshRender(false, 1);
        owner.collider.enabled = true;
        if (toPos != Vector3.zero) {
            vp_Timer.In(0.6f, () => {
				if(null == owner || null == owner.HKTransform){
					return;
				}
                owner.HKTransform.position = toPos;
                owner.ShowOrHideByMeshRender(true, true);
                // Clearing toPos makes the next cast fall back to the random dash unless a new
                // destination is set.
                toPos = Vector3.zero;
            });
        } else {
            // The added random yaw changes the forward vector passed to MoveByTime, so the dash
            // direction is random.
            float angle = Random.Range(0.0f, 360.0f);
            owner.HKTransform.localEulerAngles = new Vector3(owner.HKTransform.localEulerAngles.x, owner.HKTransform.localEulerAngles.y + angle, owner.HKTransform.localEulerAngles.z);
            HKToolsUtil.MoveByTime(owner.gameObject, 0.6f, 16, owner.HKTransform.forward, true, () => {
				if(null == owner || null == owner.HKTransform){
					return;
				}
                owner.ShowOrHideByMeshRender(true, true);
            });
        }
    }
}
