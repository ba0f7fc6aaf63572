/*
 * Passes each HKSpriteL entering the trigger to HKSpell_1042 spell data; other colliders and spell
 * types are ignored.
 */
using UnityEngine;

public class HKLuanbingCollider : MonoBehaviour
{
    public HKSpellDataL spelldataL;
	
    void OnTriggerEnter(Collider _other)
    {
        HKSpriteL _sprite = _other.GetComponent<HKSpriteL>();
        if (_sprite == null)
        {
            return;
        }
        if (spelldataL is HKSpell_1042)
        {
            ((HKSpell_1042)spelldataL).SpriteEnterEffectTrigger(_sprite);
        }
    }
}
