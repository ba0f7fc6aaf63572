/*
 * Reads one crystal record and adds it through AddCrystal with the second argument true; the batch
 * path in the remaining-time message uses AddCrystalList instead.
 */
using UnityEngine;

// 重生水晶
public class C_104018_RiftRebornCrystal_Back
{
    public static void parseData()
    {
        HKDebug.Log(string.Format("104018复活一个水晶"), "g");
       
        RiftAddCrystalModel _RiftAddCrystalModel = new RiftAddCrystalModel();
        // The field order must match the batch records: monster id, id, current HP, then the x, y
        // and z floats.
        _RiftAddCrystalModel.monsterId = HKNetCore.HKNetWorkMessageBack.ReadInt();
        _RiftAddCrystalModel.id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        _RiftAddCrystalModel.currHP = HKNetCore.HKNetWorkMessageBack.ReadInt();
        _RiftAddCrystalModel.x = HKNetCore.HKNetWorkMessageBack.ReadFloat();
        _RiftAddCrystalModel.y = HKNetCore.HKNetWorkMessageBack.ReadFloat();
        _RiftAddCrystalModel.z = HKNetCore.HKNetWorkMessageBack.ReadFloat();
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().AddCrystal(_RiftAddCrystalModel, true);
    }
}
