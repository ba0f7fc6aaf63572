/*
 * Decodes the member lists of one rift: defenders first, then invaders, each prefixed by a byte
 * count and made of identical records. While reading the defenders, it notes whether the local
 * hero's id is among them. If CommonTools.IsInRift returns true, both lists and that flag open the
 * start-fight tips; otherwise the lists are stored as detail tips for the rift id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class C_104007_RiftCheckDetail_Back
{
    public static void parseData()
    {
        int temp_riftId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        bool isInRift = false;
        // One variable is reused for every record, but a new instance is assigned each time, so
        // the list entries are distinct objects.
        PlayerItemModel _PlayerItemModel;
        //抵抗
        int temp_defenseNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
        List<PlayerItemModel> DefenseData = new List<PlayerItemModel>();
        for (int i = 0; i < temp_defenseNum; i++)
        {
            _PlayerItemModel = new PlayerItemModel();
            _PlayerItemModel.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
            _PlayerItemModel.grade = HKNetCore.HKNetWorkMessageBack.ReadShort();
            _PlayerItemModel.MemberName = HKNetCore.HKNetWorkMessageBack.ReadString();
            _PlayerItemModel.fightNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _PlayerItemModel.id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // Only the defender list is checked. Once a match sets isInRift, the comparison is
            // skipped for the remaining records.
            if (!isInRift && _PlayerItemModel.id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
            {
                isInRift = true;
            }
            DefenseData.Add(_PlayerItemModel);
        }
        //入侵
        int temp_costNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
        List<PlayerItemModel> DekaronData = new List<PlayerItemModel>();
        for (int i = 0; i < temp_costNum; i++)
        {
            _PlayerItemModel = new PlayerItemModel();
            _PlayerItemModel.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
            _PlayerItemModel.grade = HKNetCore.HKNetWorkMessageBack.ReadShort();
            _PlayerItemModel.MemberName = HKNetCore.HKNetWorkMessageBack.ReadString();
            _PlayerItemModel.fightNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _PlayerItemModel.id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            DekaronData.Add(_PlayerItemModel);
        }
        // The log line includes the local clock time from DateTime.Now.
        HKDebug.Log(string.Format("_104007:riftId:{0},defenseNum:{1},dekaronNum:{2},time:{3}", temp_riftId, temp_defenseNum, temp_costNum,
            DateTime.Now.ToLongTimeString()), "g");

        if (CommonTools.IsInRift())
        {
            HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().OpenStartFightTips(DefenseData, DekaronData, isInRift);
        }
        else
        {
            // The rift id is used only on this path; OpenStartFightTips does not receive it.
            HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().SetRiftDetailsTipsPlays(temp_riftId, DefenseData, DekaronData);
        }

    }
}
