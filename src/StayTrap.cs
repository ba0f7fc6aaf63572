/*
 * Calls Excuted on every physics step that a collider with an HKSpriteL stays inside, so the
 * trigger chain is scheduled again each step.
 */
using UnityEngine;

public class StayTrap : HKTrapBase
{
    void OnTriggerStay(Collider collision)
    {
        HKSpriteL hkSpriteL = null;

        hkSpriteL = collision.gameObject.GetComponent<HKSpriteL>();

        if (hkSpriteL != null)
        {
            Excuted(gameObject, result => 
            {

            });
        }
    }
}
