using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In the win or lose panel
/// </summary>
public class GradeInfo  {
	
	/// <summary>
	/// Desc 1-->2 there are 2 numbers next
	/// </summary>
	public int CombatResults=2;
	/// <summary>
	/// Who Win who lose
	/// </summary>
	public string winText="胜利";
	/// <summary>
	/// use the timer guiding or not
	/// </summary>
	public bool showTimeObj=true;
	/// <summary>
	/// show the grade type
	/// </summary>
	public HKUIDefine.WindowType showGradeType;
	public bool showMaxParticle=false;
	public bool isShowStarNotCare=false;
	/// <summary>
	/// pass level time
	/// </summary>
	public float passTime=-1f;
	public string passTimeStr=string.Empty;
	public float threeStarsTime=-1f;
	/// <summary>
	/// dungeon level
	/// </summary>
	public int grade=-1;


	///world boss ranking list
	public int worldBossRankingCount=0;
	///world boss bottom first
	public List<string> worldBossRankingList=new List<string>();
	///the list of battle result
	public List<string> worldBossKillRewardList=new List<string>();
	public int worldBossKillRewardCount=0;
	/// <summary>
	/// shilian  param
	/// </summary>
	public List<int> shilianParam=new List<int>();
	/// <summary>
	/// ladder is new record
	/// </summary>
	public bool isNewRecord=false;
	/// <summary>
	/// Battle result
	/// </summary>
	public bool isHaveBestRecord=false;
	public string bestRecordRoleName;
	public string bestRecordGuildName;
	public int bestRecordTime;
	
	/// <summary>
	/// pvp list
	/// </summary>
	public List<string> pvpList=new List<string>();


	/// <summary>
	/// target drop
	/// </summary>
	public Dictionary<HKTreaSureDefine.TreaSureType,int> attrList=new Dictionary<HKTreaSureDefine.TreaSureType, int>();
	
	/// <summary>
	/// dungeon drop
	/// </summary>
	public Dictionary<int,int> goodsList=new Dictionary<int, int>();


	
	/// <summary>
	/// extraDiamond
	/// </summary>
	public int extraDiamond=-1;
	
	/// <summary>
	/// ladder Rank
	/// </summary>
	public int ladderRank=-1;
	/// <summary>
	/// ladder RankChangeValue
	/// </summary>
	public int ladderRankChangeValue=-1;


	/// <summary>
	/// if "仙宝缺Romit“
	/// "防守裂隙"
	/// show bottom panel
	/// </summary>
	public bool isShowPlusObj=false;

	/// <summary>
	/// 套装属性增加金币数量
	/// </summary>
	public int suitAddGold=0;
	/// <summary>
	/// 套装属性增加经验数量
	/// </summary>
	public int suitAddExp=0;
	/// <summary>
	/// 仙宝缺Romit属性增加经验数量
	/// </summary>
	public int queRomitBuffAddExp=0;
	/// <summary>
	/// 公会属性增加金币
	/// </summary>
	public int guildAddGold=0;
	/// <summary>
	/// 公会属性增加经验
	/// </summary>
	public int guildAddExp=0;

	/// <summary>
	/// commonTypeName1
	/// </summary>
	public string commonTypeName1=string.Empty;
	/// <summary>
	/// commonValue1
	/// </summary>
	public string commonValue1=string.Empty;

	/// <summary>
	/// commonTypeName2
	/// </summary>
	public string commonTypeName2=string.Empty;
	/// <summary>
	/// commonValue2
	/// </summary>
	public string commonValue2=string.Empty;

	/// <summary>
	/// commonTypeName3
	/// </summary>
	public string commonTypeName3=string.Empty;
	/// <summary>
	/// commonValue3
	/// </summary>
	public string commonValue3=string.Empty;


	/******************************时空裂隙*************************************/
	public string RiftDesc	= string.Empty;


}
