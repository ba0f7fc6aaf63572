/*
 * Tracks, for each sprite, which sprites are targeting it, and fires enter-fight and exit-fight
 * callbacks as that set changes. Every instance registers in a static list on Init. A null target
 * in ChangeTarget removes the owner from every registered instance's list, while a real target
 * adds the owner to that target's Hatred. Init must run before other calls, because isFighting and
 * ChangeTarget read owner.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 仇恨系统
/// 主要是为了多个怪攻击同一个目标，做一个主次关系。
/// </summary>
public class HKHatred {
    private HKSpriteL owner;
    private float LastUpdateTime;
    private List<HKSpriteL> HKHatredList = new List<HKSpriteL>();
    private List<System.Action> EnterFightEvents = new List<System.Action>();
    private List<System.Action> ExsitFightEvents = new List<System.Action>();
    static List<HKHatred> AllHatredList = new List<HKHatred>();
    /// <summary>
    /// True when some sprite still targets the owner and the last removal was more than 3 seconds
    /// ago, or when the owner's behaviour has a target. Within 3 seconds of a Remove, a non-empty
    /// list alone does not count.
    /// </summary>
    public bool isFighting {
        get {
            if (Time.time - LastUpdateTime > 3 && HKHatredList.Count != 0) return true;
            if (owner.Behavior != null && owner.Behavior.targetSpriteL!=null) return true;
            return false;
        }
    }

    public void Init(HKSpriteL _owner) {
        // Drops entries whose owner is gone before registering; each instance is added only once.
        AllHatredList.RemoveAll(item => item == null || item.owner == null);
        if (!AllHatredList.Contains(this)) { 
            AllHatredList.Add(this);
        }
        owner = _owner; 
    }

    /// <summary>
    /// Enter callbacks fire before the target is added and only while not fighting; a target
    /// already in the list is ignored.
    /// </summary>
    private void Add(HKSpriteL _target) {
        if (!HKHatredList.Contains(_target)) {
            if (!isFighting) {
                foreach (var action in EnterFightEvents) { 
                    action();
                }
            }

            HKHatredList.Add(_target);

        }
    }
    /// <summary>
    /// Exit callbacks fire when the last targeting sprite is removed. LastUpdateTime is stamped
    /// even when _target was not in the list.
    /// </summary>
    private void Remove(HKSpriteL _target) {
        if (HKHatredList.Contains(_target)) {
            HKHatredList.Remove(_target);
            if (HKHatredList.Count == 0)  { 
                foreach (var action in ExsitFightEvents) {
                    action();
                }
            }
        }
        LastUpdateTime = Time.time;
    }

    /// <summary>
    /// The enter-fight check runs before owner.Behavior.targetSpriteL is assigned, so it sees the
    /// previous target. owner.Behavior must be non-null.
    /// </summary>
    public void ChangeTarget(HKSpriteL _target) {
        if (_target == null || _target.Behavior ==null) {
            foreach (var item in AllHatredList){
                item.Remove(owner);
            }
        }
        else { 
            _target.Behavior.Hatred.Add(owner);        
        }
        if (!isFighting) {
            foreach (var action in EnterFightEvents) {
                action();
            }
        }
        owner.Behavior.targetSpriteL = _target;
    }

    /// <summary>
    /// Duplicate delegates are ignored, so each one fires at most once per event; the same holds
    /// for exit events.
    /// </summary>
    public void AddEnterFightEvent(System.Action _action) { 
        if (!EnterFightEvents.Contains(_action)){
            EnterFightEvents.Add(_action);
        }
    }

    public void RemoveEnterFightEvent(System.Action _action) {
        if (EnterFightEvents.Contains(_action)) {
            EnterFightEvents.Remove(_action);
        }
    }

    public void AddExsitFightEvent(System.Action _action) {
        if (!ExsitFightEvents.Contains(_action)) {
            ExsitFightEvents.Add(_action);
        }
    }

    public void RemoveExsitFightEvent(System.Action _action) {
        if (ExsitFightEvents.Contains(_action)) {
            ExsitFightEvents.Remove(_action);
        }
    }
}
