/*
 * Builds the rift list from a byte count and fixed-size records, then passes it to
 * HKRiftNetData.SetRiftListData.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_104001_RiftGetList_Back
{
    /// <summary>
    /// 解析
    /// </summary>
    public static void parseData()
    {
        int tempNum = HKNetCore.HKNetWorkMessageBack.ReadByte();

        List<RiftListItemModel> _RiftListData = new List<RiftListItemModel>();

        for (int i = 0; i < tempNum; i++)
        {
            RiftListItemModel _RiftListItemModel = new RiftListItemModel();
            _RiftListItemModel.id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _RiftListItemModel.difficulty = HKNetCore.HKNetWorkMessageBack.ReadByte();
            _RiftListItemModel.defenseNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
            _RiftListItemModel.dekaronNum = HKNetCore.HKNetWorkMessageBack.ReadByte();
            // number is the sum of the two counts: a defenseNum of 2 and a dekaronNum of 3 give 5.
            _RiftListItemModel.number = _RiftListItemModel.defenseNum + _RiftListItemModel.dekaronNum;
            // 1 = open; 2 = success; 3 = end;
            _RiftListItemModel.status = _RiftListItemModel.dekaronNum > 0 ? 2 : 1;
            // The long is integer-divided by 1000 and narrowed to int, so 90500 becomes 90.
            _RiftListItemModel.lastTime = (int)(HKNetCore.HKNetWorkMessageBack.ReadLong() / 1000);
            _RiftListData.Add(_RiftListItemModel);
        }



        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().SetRiftListData(_RiftListData);
    }
}
