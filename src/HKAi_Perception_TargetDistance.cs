/*
 * Fires distance-keyed actions as the behaviour's target comes near. Each Process measures the
 * owner-to-target distance and compares it with every key. insideKeys remembers which keys are
 * already met, so an action fires once for each entry into its distance. Leaving a key's distance
 * removes it from insideKeys and lets it fire again, and losing the target clears all of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 感知:距离
/// Keys are distances. An action runs when the behaviour's target comes within its distance, and
/// may run again after the target has left that distance.
/// </summary>
public class HKAi_Perception_TargetDistance : HKAiPerceptionNode
{
    private readonly List<object> insideKeys = new List<object>();

    public HKAi_Perception_TargetDistance(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
    }

    public override string GetName()
    {
        return "感知:" + PerceptionType.距离;
    }

    public override NodeState Process()
    {
        if (ownerL == null || perceptionActions == null || perceptionActions.Count == 0)
        {
            return NodeState.Active;
        }
        HKSpriteL target = ownerL.Behavior.targetSpriteL;
        if (target == null || target.HKTransform == null || ownerL.HKTransform == null)
        {
            // Without a target every key is ready to fire again, so a new target already inside a
            // distance triggers that action on the next Process.
            insideKeys.Clear();
            return NodeState.Active;
        }
        float distance = Vector3.Distance(ownerL.HKTransform.position, target.HKTransform.position);
        List<Action> actions = new List<Action>();
        foreach (KeyValuePair<object, Action> info in perceptionActions)
        {
            if (distance <= (float)info.Key)
            {
                if (!insideKeys.Contains(info.Key))
                {
                    insideKeys.Add(info.Key);
                    actions.Add(info.Value);
                }
            }
            else
            {
                // Example: with key 5, a target at 4 fires the action and records 5; at 6 the key
                // is removed; back at 4 it fires again.
                insideKeys.Remove(info.Key);
            }
        }
        // Actions run only after the loop, so perceptionActions is not changed while it is being
        // enumerated.
        foreach (Action action in actions)
        {
            if (action != null)
            {
                action();
            }
        }
        return base.Process();
    }
}
