/*
 * On the attack key frame, summons up to three monsters of id 4024 around the caster. The
 * candidate spots lie 3 units out at 0°, 120° and 240° around a center one unit ahead of the
 * caster. Each spot is dropped onto the ground by a downward raycast, and a spot with no hit gets
 * no monster. Every spawned monster gets a new HKAi_Behavior, is entered, and is added to the
 * owner's Children.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSpell_5041: HKSpellDataL {

    public HKSpell_5041(HKSpellDataBase _data, HKSpriteL _owner) : base(_data, _owner) {
    }

    public override void AttackKeyFrame() {
        base.AttackKeyFrame();
        CallMonsters();
    }

    public void CallMonsters() {
        List<Vector3> targetCallMonsterPosition = new List<Vector3>();
        for (int i = 0; i < 3; i++) {
            // For i = 0 the offset (3,0,0) is rotated by the caster's rotation alone. i = 1 and i
            // = 2 add 120° and 240° of world yaw, spreading the three spots evenly around the
            // center.
            Quaternion targetRotation = Quaternion.Euler(0f, i * 120f, 0f) * owner.HKTransform.rotation;
            Vector3 targetPosition = targetRotation * new Vector3(3.0f, 0, 0);
            Vector3 additionPosition = owner.HKTransform.forward * 1 + owner.HKTransform.position;
            Vector3 resultPosition = targetPosition + additionPosition;
            RaycastHit hit;
            // The ray starts 5 units above the spot and points straight down, so the spawn height
            // follows the terrain rather than the caster's height.
            if (Physics.Raycast(new Vector3(resultPosition.x, resultPosition.y + 5.0f, resultPosition.z), Vector3.down * 10f, out hit)) {
                Vector3 hitPointPosition = hit.point;
                targetCallMonsterPosition.Add(hitPointPosition);
            }
        }

        for (int i = 0; i < targetCallMonsterPosition.Count; i++) {
            Vector3 callPosition = targetCallMonsterPosition[i];
            HKSpriteMonsterL spriteMonsterL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(4024, callPosition, Vector3.zero);
            spriteMonsterL.Behavior = new HKAi_Behavior(spriteMonsterL);
            spriteMonsterL.Behavior.Enter();
            owner.Children.Add(spriteMonsterL);
        }
    }
}
