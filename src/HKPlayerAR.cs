/*
 * Adds no registrations of its own; it only forwards to HKSpriteAR's registration.
 */
using UnityEngine;

public class HKPlayerAR : HKSpriteAR
{
    public override void RegisterAnimatorEvent()
    {
		base.RegisterAnimatorEvent();
    }
}
