/*
 * Shared enums and interfaces for the game's data, asset and effect layers. A data model exposes a
 * primary key, an assist key and a LUID. A list interface stores models, looks them up or creates
 * them by those keys, and walks over them. A manager holds models in a string-keyed dictionary
 * loaded from a path. The remaining enums name animator events, asset bundle kinds, audio pick
 * modes, effect binding points and several game states.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public enum AnimatorEvent
{
	Start,
	End,
	Transition_In,
	Transition_Out,
	Transition_In_From,
	Transition_Out_TO,
	On
}

public enum AssetBundleType
{
	/// <summary>
	/// 材质
	/// </summary>
	Material,

	/// <summary>
	/// 预制  
	/// </summary>
	Prefab,

	/// <summary>
	/// 场景预制
	/// </summary>
	PrefabScene,

	/// <summary>
	/// json文件
	/// </summary>
	json,

	/// <summary>
	/// 场景
	/// </summary>
	Scene,

	/// <summary>
	/// 资源文件
	/// </summary>
	Asset,

	/// <summary>
	/// 代码
	/// </summary>
	Script,

	/// <summary>
	/// 图片文件
	/// </summary>
	Texture,

	/// <summary>
	/// 动画文件
	/// </summary>
	Controller,
	
	/// <summary>
	/// 音频文件
	/// </summary>
	Audio,
}

public enum AudioPickSubItemMode
{
	Disabled,
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst
}

public enum AudioSubItemType
{
	Clip,
	Item
}

public enum ChatBubbleStyle
{
	Right,
	Left,
	Center
}

public enum EffectBindGameObject
{
	Self,
	Target,
}

public enum EffectBindPos
{
	Weapon,      //武器位置
	Cost,     //脚底
}

//场景特效绑点
public enum EffectBindPosType
{
	Rig_Point_Top,      //部位上
	Rig_Point_Mid,      //部位中
	Rig_Point_Chest,      //胸腔
	Rig_Point_Bottom,      //部位下
	None,
	BindName,
}

//武将类型
public enum EmployeeType
{
	Mercen,     //佣兵
	Turned,      //转生武将
	Hero,    //主角
}

public enum FrameState
{
	Nothing,   // 什么都不干  
	Slow,   // 快起来  
	Finish   // 完啦  
}

/// <summary>
/// None is declared last, so its value is 3, after the three real levels rather than 0.
/// </summary>
public enum GameQualityLevel
{
	Low,
	Medium,
	Hight,
	None,
}

public enum GuanQiaState
{
	None,
	Procing,
	Paurse,
	Finish,
	Clearing,
}

/// <summary>
/// Lookups and creation take a primary key and an optional assist key, and callers that omit the
/// assist key pass -1. Traversal hands each stored model to the callback together with an int.
/// </summary>
public interface HKDataListInterface<T> where T : HKDataModelInterface
{
	string GetPrimaryNameByServer();
	string GetAssistNameByServer();
	T GetDataModelByList(int _primaryKey, int _assistKey = -1);
	T CreateTObject(int _primaryKey, int _assitKey = -1);
	void AddData(T _dataModel);
	void Traversal(Action<int, T> _action);
	void ClearAllData();
}

public interface HKDataManagerInterface
{
	string Path { get; set; }

	/// <summary>
	/// Values are stored as the base model interface, while GetData is generic over the concrete
	/// model type.
	/// </summary>
	Dictionary<string, HKDataModelInterface> Datas { get; set; }

	/// <summary>
	/// GetData uses the same -1 default for its level argument as the list lookups use for the
	/// assist key.
	/// </summary>
	T GetData<T>(int _id, int _level = -1) where T : HKDataModelInterface;

	void LoadData();
}

public interface HKDataModelInterface
{
	int PRIMARY_KEY { get; set; }

	int ASSIST_KEY { get; set; }

	string LUID { get; set; }

	bool CompatibleLocalFiled(string _filedName, object _fieldValue);
}

public interface HKGuideCommpant
{
	void GuideProgress(HKGuideBaseData _baseData);
	void GuideClear();
}

public enum HKHotfixMethodOrder
{
	Befor,
	After,
	/// <summary>
	/// Before is an alias of Befor with the same value 0, so both names compare equal and either
	/// can be written in code.
	/// </summary>
	Before = Befor,
}

public enum HotFixType
{
	Add,    //添加方法
	Override,       //覆盖方法
}
