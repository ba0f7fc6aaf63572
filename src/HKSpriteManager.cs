using UnityEngine;

/// <summary>
/// 精灵管理
/// </summary>
public class HKSpriteManager : HKSingletonMonoBehaviour<HKSpriteManager>
{
}
