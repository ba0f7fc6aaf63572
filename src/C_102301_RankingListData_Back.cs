/*
 * Decodes one ranking list of a given type, stores the player's own rank and the sorted entries in
 * HKRankingDataManager, then refreshes the window that shows that type. Each entry has a shared
 * head (id, job, ranking, name) followed by a type-specific tail chosen by the switch. Hunt-kill
 * lists go straight to the ranking view inside an open HuntKillWindow; all other types notify the
 * RankingListWindow through SetData(type).
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class C_102301_RankingListData_Back
{
    public static void parseData()
    {


        HKRankingListDefine.Type type = (HKRankingListDefine.Type)HKNetCore.HKNetWorkMessageBack.ReadByte();
        int myRanking = HKNetCore.HKNetWorkMessageBack.ReadInt();
        if (HKSingletonMonoBehaviour<HKRankingDataManager>.GetInstance().myRanking.ContainsKey(type))
        {
            HKSingletonMonoBehaviour<HKRankingDataManager>.GetInstance().myRanking.Remove(type);
        }
        // The indexer adds or replaces the value, so each type keeps exactly one own-rank value.
        HKSingletonMonoBehaviour<HKRankingDataManager>.GetInstance().myRanking[type] = myRanking;
        // The entry count is a single byte read.
        int count = HKNetCore.HKNetWorkMessageBack.ReadByte();

        List<HKRankingListData> datas = new List<HKRankingListData>();
        for (int i = 0; i < count; i ++)
        {
            
            HKRankingListData data = new HKRankingListData();
            data.rankType = type;
            data.Id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
            // ranking is also a single byte, and it is the key later used for sorting.
            data.ranking = HKNetCore.HKNetWorkMessageBack.ReadByte();
            data.name = HKNetCore.HKNetWorkMessageBack.ReadString();

            // Tails differ per type. A type with no case reads no tail, so the next entry starts
            // right after the name.
            switch(type)
            {
                case HKRankingListDefine.Type.Level:
                    data.rankingValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    break;
                case HKRankingListDefine.Type.FightValue:
                    data.rankingValue = HKNetCore.HKNetWorkMessageBack.ReadInt(); 
                    break;
                case HKRankingListDefine.Type.Mercen:
                    data.mercenID         = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    data.mercenStar       = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    data.mercenFightValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    data.mercenLevel      = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    break;
                case HKRankingListDefine.Type.Group:
                    data.iconID       = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    data.groupName    = HKNetCore.HKNetWorkMessageBack.ReadString();
                    data.groupLevel   = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    // Group entries carry a second name, which overwrites the one read in the
                    // shared head.
                    data.name          = HKNetCore.HKNetWorkMessageBack.ReadString();
                    break;
                case HKRankingListDefine.Type.ShiLianPuTong:
                    // Each of the three ShiLian types reads a short into rankingValue and sets
                    // isShiLian.
                    data.rankingValue = HKNetCore.HKNetWorkMessageBack.ReadShort();  
                    data.isShiLian = true;
                    break;
                case HKRankingListDefine.Type.ShiLianJingYing:
                    data.rankingValue = HKNetCore.HKNetWorkMessageBack.ReadShort();
                    data.isShiLian = true;
                    break;
                case HKRankingListDefine.Type.ShiLianYingXiong:
                    data.rankingValue = HKNetCore.HKNetWorkMessageBack.ReadShort();
                    data.isShiLian = true;
                    break;
                case HKRankingListDefine.Type.HuntKill:
                    data.huntKillLevel = HKNetCore.HKNetWorkMessageBack.ReadShort();
                    data.huntKillNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    data.huntIntegral = HKNetCore.HKNetWorkMessageBack.ReadInt();
                    break;
                default:
                    break;
            }
            //默认，传过来的都是在线的
            data.onLine = true;

            datas.Add(data);
        }

        //现在网络层返回的是没有顺序的
        datas = datas.OrderBy(l => l.ranking).ToList();

        HKSingletonMonoBehaviour<HKRankingDataManager>.GetInstance().SetRankingListData(type, datas);

        // Hunt-kill data goes directly to the view. The method returns early if the window or its
        // ranking view is missing or inactive, but the data has already been stored by then.
        if (type == HKRankingListDefine.Type.HuntKill)
        {
            var parent = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.HuntKillWindow);
            if (null == parent || !parent.activeInHierarchy)
                return;
            var rankView = parent.GetComponent<HKUIHuntKillWindow>().rankingWin;
            if (null == rankView || !rankView.gameObject.activeInHierarchy)
                return;
            rankView.SetData(datas);
        }
        else
        {
            // Unlike the hunt-kill branch, this path does not check activeInHierarchy; the window
            // reads the stored list by type.
            GameObject windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.RankingListWindow);
            if (windowObj != null)
            {
                HKRankingListWindow rankingListScript = windowObj.GetComponent<HKRankingListWindow>();
                if (rankingListScript != null)
                {
                    rankingListScript.SetData(type);
                }
            }
        }
    }
}
