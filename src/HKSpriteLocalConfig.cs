/*
 * ScriptableObject asset holding a serialized list of sprite local items, which starts empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class HKSpriteLocalConfig : ScriptableObject
{
    public List<HKSpriteLocalItem> spriteLocalItems = new List<HKSpriteLocalItem>();
}
