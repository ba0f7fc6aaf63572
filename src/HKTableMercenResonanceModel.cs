/*
 * Keeps the TableMercenResonanceModel rows in one serializable list, and the GetDatas override
 * returns that same list to the HKScriptableObject base.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 佣兵共鸣表
/// </summary>
[Serializable]
public class HKTableMercenResonanceModel : HKScriptableObject<TableMercenResonanceModel>
{
    public List<TableMercenResonanceModel> Datas = new List<TableMercenResonanceModel>();

    protected override List<TableMercenResonanceModel> GetDatas()
    {
        return Datas;
    }
}
