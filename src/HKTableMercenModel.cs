/*
 * Keeps the HKMercenModel table rows in one serializable list and returns that same list from the
 * GetDatas override.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 佣兵表
/// </summary>
[Serializable]
public class HKTableMercenModel : HKScriptableObject<HKMercenModel>
{
    public List<HKMercenModel> Datas = new List<HKMercenModel>();

    protected override List<HKMercenModel> GetDatas()
    {
        return Datas;
    }
}
