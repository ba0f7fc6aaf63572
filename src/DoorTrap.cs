/*
 * Particle wall trap. Init records each particle system's start size and moves the object onto the
 * HKFxWall layer. StopTrap disables the collider and starts iTween value tweens that call
 * UpdateValue to shrink the particles, then call finish, which destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DoorTrap : HKTrapBase {
    public Animator root;
    public ParticleSystem[] particleSystems;
    public float SpendTime;
    public List<float> StarInfo;
    public List<float> InfoNode;
    float lasTime = 0;
    bool isClosing = false;
    /// <summary>
    /// 上一次移动的时间
    /// </summary>
    static float lastMoveTime;
    public override void Init(TrapConfig _config)
    {
        base.Init(_config);
        // StarInfo and InfoNode get one entry per particle system, in the same order as
        // particleSystems. Both lists are appended to, so a second Init call adds a second set.
        foreach (var item in particleSystems)
        {
            StarInfo.Add(item.startSize);
            InfoNode.Add(item.startSize / SpendTime);
        }
        gameObject.layer = LayerMask.NameToLayer("HKFxWall");

        var hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (hero == null)
            return;

    }
    public override void StopTrap()
    {
        HKDebug.Log("墙被关闭", "g", "HKDEBUG");
        isClosing = true;
        if (gameObject.collider != null)
        {
            gameObject.collider.enabled = false;
        }
        // One tween starts per StarInfo entry. Each tween sends values falling from 1 to 0 to
        // UpdateValue, which changes every system, and each tween calls finish on this object when
        // it completes.
        for (int i = 0; i < StarInfo.Count; i++)
        {
            var item = StarInfo[i];
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", SpendTime,
                "easetype", iTween.EaseType.easeInOutCubic,
                "onupdate", "UpdateValue",
                "oncompletetarget", gameObject,
                "oncomplete", "finish"));
        }
        base.StopTrap();
    }
    public void UpdateValue(float _value)
    {
        foreach (var item in particleSystems)
        {
            // This multiplies the current size instead of setting it from StarInfo, so successive
            // updates compound: values 0.9 then 0.5 turn a size of 2 into 2 × 0.9 × 0.5 = 0.9.
            item.startSize *= _value;
        }
    }

    public void finish()
    {
        UnityEngine.Object.DestroyObject(gameObject);
    }
}
