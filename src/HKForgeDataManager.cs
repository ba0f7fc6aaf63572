using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared state for forge screens: the equipment being upgraded or inlaid and the upgrade costs.
/// </summary>
public class HKForgeDataManager : HKSingletonMonoBehaviour<HKForgeDataManager>
{
    public HKItemDataL growupEquip;
    public HKItemDataL suitEquip;

    /// <summary>
    /// 当前镶嵌的模式 0：穿戴界面 1：背包界面
    /// </summary>
    public int Inlay_Type;

    /// <summary>
    /// 当前镶嵌的装备信息
    /// </summary>
    public HKItemDataL inlayEquip;
    /// <summary>
    /// 当前镶嵌的宝石
    /// </summary>
    public HKItemDataL inlayStone;
    /// <summary>
    /// 当前槽位的Index
    /// </summary>
    public int slotIndex;

    /// <summary>
    /// 升级的消耗金币
    /// </summary>
    public int p_gold;

    /// <summary>
    /// 升级的目标等级
    /// </summary>
    public int p_growup_grade;

    /// <summary>
    /// 升级的经历值
    /// </summary>
    public int p_exp;

    /// <summary>
    /// 当前升级的时候消耗的材料列表
    /// </summary>
    public List<HKItemDataL> materialList = new List<HKItemDataL>();

    /// <summary>
    /// 服务器端传过来的属性值
    /// </summary>
    public Dictionary<int, HKProperty> attrDict = new Dictionary<int, HKProperty>();

}
