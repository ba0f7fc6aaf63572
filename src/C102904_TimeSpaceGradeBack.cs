/*
 * Builds the world boss score report. It reads a success flag, then a counted list of players;
 * each player has a name, occupation byte, level, damage, damage ratio, final-blow flag,
 * experience, coin and a counted list of (item id, count) pairs. The whole report goes to
 * GradeInfoBack.
 */
using UnityEngine;
using HKNetCore;
using System.Collections.Generic;
using HKWorldBossDefine;

/// <summary>
/// 时空密境分数相关返回
/// </summary>
public class C102904_TimeSpaceGradeBack
{
    public static void parseData()
    {
        HKGradeInfo _info = new HKGradeInfo();
        _info.IsSuncess = HKNetWorkMessageBack.ReadBool();
        int _itemCount = HKNetWorkMessageBack.ReadInt();
        for (int i = 0; i < _itemCount; i++)
        {
            HKGradeItem _grade = null;
            _grade = new HKGradeItem();
            _grade.Name = HKNetWorkMessageBack.ReadString();
            _grade.Occ = (HKSpriteDefine.HKPlayerState)HKNetWorkMessageBack.ReadByte();
            _grade.Lv = HKNetWorkMessageBack.ReadInt();
            _grade.DamNum = HKNetWorkMessageBack.ReadInt();
            // The ratio arrives as a percentage and is stored as a fraction, so 37.5 becomes
            // 0.375.
            _grade.DamRadio = HKNetWorkMessageBack.ReadFloat()/100;
            _grade.IsEndKiller = HKNetWorkMessageBack.ReadBool();
            _grade.Exp = HKNetWorkMessageBack.ReadInt();
            _grade.Coin = HKNetWorkMessageBack.ReadInt();
            int _gradeItemCount = HKNetWorkMessageBack.ReadInt();
            // Each player's item list is read in full before the next player's name, because the
            // lists are nested inside each player's record.
            for (int j = 0; j < _gradeItemCount; j++)
            {
                int _id = HKNetWorkMessageBack.ReadInt();
                int _num = HKNetWorkMessageBack.ReadInt();
                _grade.Items.Add(new KeyValuePair<int, int>(_id, _num));
            }
            _info.GradeItems.Add(_grade);
        }

        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().GradeInfoBack(_info);

    }

}
