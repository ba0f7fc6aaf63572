/*
 * Damages every object inside this trap's trigger through mAction on a fixed half-second tick,
 * once Play has started every parameter unit and enabled the trap. The enter and exit handlers,
 * which also receive this object's own Unity trigger messages, keep the sprites list free of
 * duplicates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     每间隔一小段时间扫描，如果碰撞器里面有勇士，则受到伤害。
/// </summary>
public class HKSceneTrap_RectStay : HKSceneTrapBase
{
    private float LastAttackTime; //上次伤害时间
    private List<GameObject> sprites = new List<GameObject>(); //碰撞器里面的动物列表

    public override void Play()
    {
        HKDebug.Log("【场景机关】" + id + "被播放了", "g", "关卡编辑器");
        base.Play();
        Enable = true;

        foreach (var one in MSceneTrapParamUnits)
        {
            PlayUnit(one);
        }
    }

    private void Update()
    {
        if (!Enable)
        {
            return;
        }
        // The tick is fixed at 0.5 s. LastAttackTime starts at 0 and is not reset in Play, so the
        // first tick can fall on the first enabled frame.
        if (Time.time - LastAttackTime < 0.5f)
        {
            return;
        }
        LastAttackTime = Time.time;
        // With no mAction set, no damage is dealt, though the tick time still advances.
        if (mAction != null)
        {
            // Destroyed objects are dropped first, since they compare equal to null.
            sprites.RemoveAll(s => s == null);
            foreach (GameObject go in sprites)
            {
                mAction(go.gameObject, () =>
                {
                    
                });
            }
        }
    }

    public override void OnHKTriggerEnter(GameObject from, Collider _collider = null)
    {
        GameObject target = GetGameObject(_collider);
        // Like exit, a null result from GetGameObject is ignored.
        if (target == null)
        {
            return;
        }
        if (!sprites.Contains(target))
        {
            sprites.Add(target);
        }
    }

    public override void OnHKTriggerExit(GameObject from, Collider _collider = null)
    {
        // The same lookup as on entry, so an object leaves the list under the same key it was
        // added with.
        GameObject target = GetGameObject(_collider);
        if (target == null)
        {
            return;
        }
        if (sprites.Contains(target))
        {
            sprites.Remove(target);
        }
    }

    private void OnTriggerEnter(Collider _collider)
    {
        OnHKTriggerEnter(gameObject, _collider);
    }
    private void OnTriggerExit(Collider _collider)
    {
        OnHKTriggerExit(gameObject, _collider);
    }
}
