using UnityEngine;

/// <summary>
/// 主城移动命令: one point of a player's walk in the main city, queued in
/// HKPlayerMainCityMoveCmdList.
/// </summary>
public class MainCityMoveHandler
{
    /// <summary>
    /// 目标点
    /// </summary>
    public Vector3 toPotion;

    /// <summary>
    /// 行走速度
    /// </summary>
    public float walkSpeed;
}
