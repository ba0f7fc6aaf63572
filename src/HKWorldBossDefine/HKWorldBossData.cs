/*
 * Plain data holders for the world boss feature: the daily boss setup, a grade result made of
 * per-player HKGradeItem rows, and HKFightDamInfo damage entries. None of these classes has any
 * behaviour.
 */
using System.Collections.Generic;
using HKWorldBossDefine;
using UnityEngine;
namespace HKWorldBossDefine
{
	public class HKWorldBossData
	{
        public int TodayBossId;
        public int NextdayBossId;
        public int EnterTimes;
        public int BuyLimitTimes;
        /// <summary>
        /// The list fields start empty, so callers can add to them without a null check.
        /// </summary>
        public List<int> DropsItems = new List<int>();
        public Vector3 BornPos;
        public int NextNeedDamon;
        public int NextRebornDamon;

	}

    public class HKGradeInfo
    {
        public bool IsSuncess;
        public List<HKGradeItem> GradeItems = new List<HKGradeItem>();
    }
    public class HKFightDamInfo
    {
        public string Name;
        public int ranking;
        public int DamNum;
        public float DamRadio;
    }
    public class HKGradeItem
    {
        public string Name;
        public HKSpriteDefine.HKPlayerState Occ;
        public int Lv;
        public int DamNum;
        public float DamRadio;
        public bool IsEndKiller;
        public int Exp;
        public int Coin;
        /// <summary>
        /// Each entry pairs two ints. The code shown here does not define their meaning.
        /// </summary>
        public List<KeyValuePair<int,int>> Items = new List<KeyValuePair<int, int>>();
    }
}
