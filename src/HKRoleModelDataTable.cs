/*
 * An asset holding a list of HKRoleModelItem entries, each pairing a PreName with three
 * HKDalroDexTransform values (Left, Right and DiLaoMercen). The fields start as new instances, so
 * a freshly created entry never holds null transforms.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 角色模型配置表
/// </summary>
public class HKRoleModelDataTable : ScriptableObject
{
    public List<HKRoleModelItem> Data = new List<HKRoleModelItem>();
}

[System.Serializable]
public class HKRoleModelItem
{
    public string PreName;

    public HKDalroDexTransform LeftTransform = new HKDalroDexTransform();
    public HKDalroDexTransform RightTransform = new HKDalroDexTransform();
    public HKDalroDexTransform DiLaoMercenTransform = new HKDalroDexTransform();
}
