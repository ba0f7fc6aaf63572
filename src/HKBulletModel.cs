using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子弹表
/// </summary>
[Serializable]
public class HKTableBulletModel : HKScriptableObject<HKBulletData>
{
    /// <summary>
    /// Column names pulled from the server table; the effect and audio lists are filled elsewhere.
    /// </summary>
    public static string[] syncFields = new string[] {
			"id",
			"avatar",
			"speed",
			"max_duration",
			"max_distance",
			"hurt_raidus",
	};
	
	public List<HKBulletData> Datas = new List<HKBulletData>();

	protected override List<HKBulletData> GetDatas()
	{
		return Datas;
	}
}

/// <summary>
/// 子弹条目
/// </summary>
[Serializable]
public class  HKBulletData : HKDataModelInterface
{
    /// <summary>
    /// 子弹ID
    /// </summary>
    public int id;
	
	public string avatar;
	public float speed;
    public float max_duration;
    public float max_distance;
    public float hurt_raidus;

    /// <summary>
    /// 生成特效
    /// </summary>
    public List<HKEffectDataBase> birthEffectDataBases = new List<HKEffectDataBase>();

    /// <summary>
    /// 击中/碰撞 特效
    /// </summary>
    public List<HKEffectDataBase> hurtEffectDataBases = new List<HKEffectDataBase>();

    /// <summary>
    /// 击中音效
    /// </summary>
    public List<HKAudioDataBase> hurtAudioDataBases = new List<HKAudioDataBase>();

    /// <summary>
    /// 飞行音效
    /// </summary>
    public List<HKAudioDataBase> flyAudioDataBases = new List<HKAudioDataBase>();

    /// <summary>
    /// 物品字典
    /// </summary>
    public int PRIMARY_KEY
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}
	
	/// <summary>
	/// 物品字典
	/// </summary>
	public int ASSIST_KEY
	{
		// Plain auto property; the table has no assist column.
		get;set;
	}
	
	/// <summary>
	/// 生成本地物品字典UID
	/// </summary>
	public string LUID
	{
		// Writes are ignored; LUID always follows id.
		get { return this.id.ToString() ; }
		set { }
	}

    /// <summary>
    /// 本地结算方法
    /// </summary>
    /// <param name="_filedName"></param>
    /// <param name="_fieldValue"></param>
    /// <returns></returns>
    public bool CompatibleLocalFiled(string _filedName, object _fieldValue)
    {
        return false;
    }
}
