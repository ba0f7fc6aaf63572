/*
 * Makes a mercenary follow a player. StartFollowTarget stores the target and hands vp_Timer a
 * check that runs the mercenary toward the player when it is too far away and idles it otherwise.
 */
using UnityEngine;

/// <summary>
/// 佣兵跟随玩家
/// </summary>
public class HKMercenFollowPlayer : MonoBehaviour {

    public HKPlayerL playerTarget;
    public HKMercenL mercenL;

    // Use this for initialization
    void Start () {
        // Falls back to the HKMercenL on this object when none was assigned.
        if (null == mercenL)
        {
            mercenL = this.GetComponent<HKMercenL>();
        }
        
    }

    public void StartFollowTarget(HKPlayerL _target)
    {
        this.playerTarget = _target;
        if (null != this.playerTarget)
        {
            vp_Timer.In(0, (a) =>
            {
                // Each run of the check returns without acting while either side or its transform
                // is missing.
                if (null == this.playerTarget || null == this.playerTarget.HKTransform || null == this.mercenL || null == this.mercenL.HKTransform)
                {
                    return;
                }
                float distance = Vector3.Distance(this.playerTarget.HKTransform.position, this.mercenL.HKTransform.position);
                // The stop distance grows with the mercenary's model radius: radius 0.5 gives 2.5,
                // and radius 1.5 gives 3.5.
                if (distance > 2.5f + (this.mercenL.modelRadius - 0.5f))
                {
                    this.mercenL.HKTransform.LookAt(this.playerTarget.HKTransform);
                    this.mercenL.Run();
                }
                else
                {
                    this.mercenL.Idle();
                }
            }, null, -1, 0.05F);
        }
    }
}
