/*
 * Reads the rift's remaining time and a list of crystal records, then sets the scene time and adds
 * the crystals through HKRiftNetData.
 */
using UnityEngine;
using System.Collections.Generic;

// 剩余时间和水晶
public class C_104017_RiftSetLastTiem_Back
{
    public static void parseData()
    {
        // The time is a long but is narrowed to int for SetSceneTime. No unit conversion happens
        // here, unlike the divide by 1000 in the rift list message.
        long time = HKNetCore.HKNetWorkMessageBack.ReadLong();
        HKDebug.Log(string.Format("104017裂隙剩余时间：{0}，", time), "g");
        int count = HKNetCore.HKNetWorkMessageBack.ReadByte();
        List<RiftAddCrystalModel> _RiftAddCrystalModelList = new List<RiftAddCrystalModel>();
        // Each crystal record is monster id, id, current HP, then an x, y, z position, the same
        // layout the single-crystal message uses.
        for (int i = 0; i < count; i++)
        {
            RiftAddCrystalModel _RiftAddCrystalModel = new RiftAddCrystalModel();
            _RiftAddCrystalModel.monsterId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _RiftAddCrystalModel.id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _RiftAddCrystalModel.currHP = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _RiftAddCrystalModel.x = HKNetCore.HKNetWorkMessageBack.ReadFloat();
            _RiftAddCrystalModel.y = HKNetCore.HKNetWorkMessageBack.ReadFloat();
            _RiftAddCrystalModel.z = HKNetCore.HKNetWorkMessageBack.ReadFloat();
            _RiftAddCrystalModelList.Add(_RiftAddCrystalModel);
        }
        // The scene time is set before the crystals are added.
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().SetSceneTime((int)time);
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().AddCrystalList(_RiftAddCrystalModelList);



    }
}
