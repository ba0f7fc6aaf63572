/*
 * Decodes the list of players applying to a rift team and passes it to
 * HKRiftNetData.RiftTeamApplyListBack.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_104009_RiftTeamApplyList_Back
{
    public static void parseData()
    {
        int count = (int)(HKNetCore.HKNetWorkMessageBack.ReadByte());
        List<RiftTeamApplyItemModel> dataList = new List<RiftTeamApplyItemModel>();
        for(int i=0;i<count;i++)
        {
            RiftTeamApplyItemModel item = new RiftTeamApplyItemModel();
            // The player id is read once and written to both the item and its nested
            // PlayerItemModel.
            int playerId =  HKNetCore.HKNetWorkMessageBack.ReadInt();
            item.id =playerId;
            item.playerItemModel = new PlayerItemModel();
            item.playerItemModel.id = playerId;
            // Here grade is read before job, the reverse of the record order in the rift detail
            // message.
            item.playerItemModel.grade = HKNetCore.HKNetWorkMessageBack.ReadShort();
            item.playerItemModel.job = HKNetCore.HKNetWorkMessageBack.ReadByte();
            item.playerItemModel.MemberName = HKNetCore.HKNetWorkMessageBack.ReadString();
            item.playerItemModel.fightNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
            dataList.Add(item);
        }
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().RiftTeamApplyListBack(dataList);
    }
}
