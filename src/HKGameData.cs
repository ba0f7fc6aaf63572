using System;
using UnityEngine;

/// <summary>
/// Runtime data for the hero's skill schools.
/// </summary>
public class HKGameData
{
    /// <summary>
    /// 三系信息更新后回调，传入一个bool值表示当前是否可以突破
    /// </summary>
    public Action<bool> turnedInfoFinishUpdate;

    /// <summary>
    /// 系别信息
    /// </summary>
    public HKTurnedDefine.HkTurnedItem[] turnedItems = new HKTurnedDefine.HkTurnedItem[2];
}
