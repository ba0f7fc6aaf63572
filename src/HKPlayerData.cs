/*
 * Subclass of HKSpriteData that adds no members of its own.
 */
using UnityEngine;

public class HKPlayerData : HKSpriteData
{
    
}
