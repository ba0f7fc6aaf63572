/*
 * Keeps the HKMercenHalo table rows in one serializable list and returns that same list from the
 * GetDatas override.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 佣兵光环表
/// </summary>
[Serializable]
public class HKTableMercenHaloModel : HKScriptableObject<HKMercenHalo>
{
    public List<HKMercenHalo> Datas = new List<HKMercenHalo>();

    protected override List<HKMercenHalo> GetDatas()
    {
        return Datas;
    }
}
