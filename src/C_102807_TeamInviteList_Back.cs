/*
 * Reads the list of heroes that can be invited to a team and hands it to HKHeroListManager to
 * show. The count is an int, and each hero's seven fields must be read in this exact order. An
 * empty list is still passed on.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_102807_TeamInviteList_Back
{
    public C_102807_TeamInviteList_Back()
    {
    }

    public static void parseData()
    {
        int num = HKNetCore.HKNetWorkMessageBack.ReadInt();

        List<HKHeroItemModel> list = new List<HKHeroItemModel>();

        for (int i = 0; i < num; i++)
        {
            HKHeroItemModel heroItemModel = new HKHeroItemModel();

            heroItemModel.heroId = HKNetCore.HKNetWorkMessageBack.ReadInt();

            heroItemModel.heroName = HKNetCore.HKNetWorkMessageBack.ReadString();

            heroItemModel.job = HKNetCore.HKNetWorkMessageBack.ReadByte();

            heroItemModel.grade = HKNetCore.HKNetWorkMessageBack.ReadShort();

            heroItemModel.power = HKNetCore.HKNetWorkMessageBack.ReadInt();

            heroItemModel.haveInvited = HKNetCore.HKNetWorkMessageBack.ReadBool();

            heroItemModel.vipGrade = HKNetCore.HKNetWorkMessageBack.ReadByte();

            list.Add(heroItemModel);
        }

        HKSingletonMonoBehaviour<HKHeroListManager>.GetInstance().SetShowHeroListWindow(list);
    }
}
