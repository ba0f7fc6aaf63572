/*
 * Serializable data classes for level editing. A monster group carries per-monster entries plus
 * group triggers, and scene items and traps carry placement and trigger data. Positions, rotations
 * and scales are stored as comma-separated or formatted text rather than Unity vectors, so any
 * reader has to parse them back. List fields start as empty lists rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region 怪物配置类
[Serializable]
public class MonsterQunConfig
{
    public int ID;
    public string Name;
    public bool isHideInEditor;
    public string QiClass;
    public string QiGroup;
    public List<MonsterConfig> MonsterConfigs = new List<MonsterConfig>();
    /// <summary>
    /// Each new group gets its own three-element array of 2, 4 and 6, because field initializers
    /// run once per object.
    /// </summary>
    public int[] AttackNum = new[] { 2, 4, 6 };
    /// <summary>
    /// Builds the string "(0,0,0)", since the char ',' is concatenated as text. Unlike the bare
    /// "0,0,0" in HKDalroDexTransform, this keeps the parentheses.
    /// </summary>
    public string QunPotin = "(0" + ',' + "0" + ',' + "0" + ')';
    public List<TriggerConfigBase> QunTriggers = new List<TriggerConfigBase>();
}
#endregion

#region 关卡编辑配置

[Serializable]
public class MonsterConfig
{
    public int ID;
    public String Name; //name
    public int MonsterID; //monsterID
    public List<string> BornPotin = new List<string>();
    /// <summary>
    /// new Quaternion() is the default struct with all components zero, not the identity rotation.
    /// The default BornRotation is therefore that value's ToString text.
    /// </summary>
    public string BornRotation = new Quaternion().ToString();
    public List<MonsterTriggerConfig> Triggers = new List<MonsterTriggerConfig>();
    public int PlotID = -1;
    public String PlotName = string.Empty;
    public int Power;
    public bool IsNpc;

    public bool DefaultAi = true;
}

[Serializable]
public class GuanQiaValue
{
    public string Name = string.Empty;
    public int Value;
}

[Serializable]
public class SceneItemConfig
{
    public int ID; //自增id
    public int ConfigID; //陷阱配置id
    public HKDalroDexTransform hkDalroDexTransform = new HKDalroDexTransform();
    public int DeadTrap = -1; //死亡执行陷阱ID, -1 为不执行
}

[Serializable]
public class TrapConfig
{
    public int ID; //TrapID
    public string colliderSize; //障碍碰撞体的大小
    public string colliderCenter; //障碍碰撞体中心点偏移
    public HKSpriteDefine.SpriteType TargetType = HKSpriteDefine.SpriteType.Hero; //碰撞类型
    public int ExcuteCondition = -1;
    public bool IsAutoSet; //是否设置自动触发
    public bool IsAutoPlay; //设置是否默认调用
    public string Name; //名称
    public string Position; //位置
    public string LocalScale; //缩放
    public string Rotation; //旋转信息
    public string TrapPreName; //障碍prefabname
    public List<TrapTriggerConfig> Triggers = new List<TrapTriggerConfig>();
}

[Serializable]
public class HKDalroDexTransform
{
    public string Position = "0,0,0";
    /// <summary>
    /// Holds four components, one more than Position. It defaults to all zeros, the same as
    /// BornRotation, rather than an identity rotation.
    /// </summary>
    public string Rotation = "0,0,0,0";
    public string Scale = "1,1,1";
}
#endregion
