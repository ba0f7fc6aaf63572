/*
 * Applies a halo upgrade. It reads the mercenary id, halo id and halo level, and for a held
 * mercenary stores both halo values along with the new stats and power. Event 0x40b is then
 * broadcast with the fixed type 3 and the record, which is null when the id matched nothing.
 */
using UnityEngine;

public class C101205_UpgradeHalo_Back
{
    // Methods
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int haloId = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int haloLevel = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKDebug.Log("佣兵光环升级返回 id = " + id + " level = " + haloLevel, new object[] { "g", "HKDEBUG" });
        HKMercenBaseData _oldMercenBase = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(id);
        if (_oldMercenBase != null)
        {
            _oldMercenBase.haloLevel = haloLevel;
            _oldMercenBase.haloId = haloId;
            _oldMercenBase.hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercenBase.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercenBase.defense = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercenBase.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercenBase.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercenBase.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercenBase.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercenBase.PowerValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
        }
        // The spell result uses this same event id with a five-element payload; here the array
        // holds only the 3 and the record.
        HKEventSystem.getInstance().broadcastEvent(0x40b, new object[] { 3, _oldMercenBase });
    }
}
