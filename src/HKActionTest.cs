/*
 * Test component that, at Start, picks the first spell on the current hero and gives it an empty
 * hit-force list; Update does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKActionTest : MonoBehaviour
{
    public HKSpriteL spriteL;

   public HKSpriteL attackSource;

   public HKSpellDataL attackSpell;

    void Start()
    {
        if(null == spriteL)
        {
            // Falls back to a HKSpriteL on the same GameObject only when none was assigned in the
            // inspector.
            spriteL = GetComponent<HKSpriteL>();
        }

        attackSource = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

        // Takes the first non-null spell in enumeration order, replaces its hitForceInfo with a
        // new empty list, and stops; if every entry is null, attackSpell keeps its previous value.
        foreach (KeyValuePair<int, HKSpellDataL> key in attackSource.InstalledWithActionNameHashSpells)
        {
            if(null == key.Value)
            {
                continue;
            }

            attackSpell = key.Value;
            attackSpell.LocalData.hitForceInfo = new List<HitForceInfo>();
            break;
        }
    }

    void Update()
    {
    }
}
