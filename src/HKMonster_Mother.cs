/*
 * Keeps a parent monster's live children grouped by each child's data id and checks them against
 * per-id limits. AddChild and RemoveChild keep the per-id lists up to date, and
 * IsMaxChildrenByModelId compares a list's size with the max in the matching ChildInfo. Once birth
 * ends the monster's Behavior is switched off. Dead runs the base death and then SpriteDead, which
 * does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKMonster_Mother : HKSpriteMonsterL
{
    /// <summary>
    /// Per-id limits keyed by child model id; the code here only reads it.
    /// </summary>
    public Dictionary<int, ChildInfo> childrenInfos = new Dictionary<int, ChildInfo>();
    public Dictionary<int, List<HKSpriteL>> childrenSpriteDic = new Dictionary<int, List<HKSpriteL>>();

    public HKMonster_Mother()
    {

    }

    public override void Birth()
    {
        base.Birth();
    }

    public override void BirthEnd()
    {
        base.BirthEnd();

        Behavior.Enable = false;
    }

    public override void Dead()
    {
        base.Dead();

        SpriteDead();
    }

    public void AddChild(HKSpriteMonsterL _childSprite)
    {
        var spriteData = _childSprite.Data;
        int modelId = spriteData.id;
        List<HKSpriteL> list = null;
        // The first child of an id creates that id's list, and later children with the same id
        // join it.
        if(!childrenSpriteDic.TryGetValue(modelId, out list))
        {
            list = new List<HKSpriteL>();
            childrenSpriteDic.Add(modelId, list);
        }
        // Nothing checks for duplicates, so a sprite added twice counts twice toward the limit.
        list.Add(_childSprite);
    }

    public void RemoveChild(HKSpriteMonsterL _childSprite)
    {
        var spriteData = _childSprite.Data;
        int modelId = spriteData.id;
        List<HKSpriteL> list = null;
        // An emptied list stays in the dictionary, so its count falls to 0 and is still found.
        if (childrenSpriteDic.TryGetValue(modelId, out list))
        {
            if(list.Contains(_childSprite))
            {
                list.Remove(_childSprite);
            }
        }
    }

    public bool IsMaxChildrenByModelId(int _modelId)
    {
        ChildInfo info = null;
        if(childrenInfos.TryGetValue(_modelId,out info))
        {
            List<HKSpriteL> list = null;
            if (!childrenSpriteDic.TryGetValue(_modelId, out list))
            {
                return false;
            }
            // For example, max 3 with three children gives true; max 0 gives true even with an
            // empty list.
            return list.Count >= info.max;
        }
        // An id with no ChildInfo is never treated as full.
        return false;
    }

    public void SpriteDead()
    {

    }
}
public class ChildInfo
{
    public int id;
    public int max;
    public float intervalTime;
}
