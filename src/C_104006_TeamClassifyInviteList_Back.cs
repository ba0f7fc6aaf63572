/*
 * Decodes a categorised list of heroes for team invites and stores it in HKHeroListManager under
 * the category byte.
 */
using UnityEngine;
using System.Collections.Generic;


public class C_104006_TeamClassifyInviteList_Back
{
    
    /// <summary>
    /// 解析
    /// </summary>
    public static  void parseData ( )
    {
        int _classify = HKNetCore.HKNetWorkMessageBack.ReadByte() ;
        // Unlike most lists in these messages, the count here is a full int, not a byte.
        int _count = HKNetCore.HKNetWorkMessageBack.ReadInt () ;
        List<HKHeroItemModel> _list=new List<HKHeroItemModel>();
        // A count of zero or less yields an empty list, which is still stored for the category.
        for ( int i = 0; i < _count; i++ )
        {
            HKHeroItemModel item=new HKHeroItemModel();
            item.heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            item.heroName = HKNetCore.HKNetWorkMessageBack.ReadString();
            item.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
            item.grade = HKNetCore.HKNetWorkMessageBack.ReadShort();
            item.power = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // haveInvited is a bool read between power and vipGrade, and the record layout depends
            // on that position.
            item.haveInvited = HKNetCore.HKNetWorkMessageBack.ReadBool();
            item.vipGrade = HKNetCore.HKNetWorkMessageBack.ReadByte();
            _list.Add(item);
        }
        HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().SetClassifyHeroListData(_classify,_list);
    }
}
