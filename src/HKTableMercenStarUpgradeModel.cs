/*
 * Keeps the Table_MercenStarUpgradeModel rows in one serializable list, and the GetDatas override
 * returns that same list to the HKScriptableObject base.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 佣兵升星表
/// </summary>
[Serializable]
public class HKTableMercenStarUpgradeModel : HKScriptableObject<Table_MercenStarUpgradeModel>
{
    public List<Table_MercenStarUpgradeModel> Datas = new List<Table_MercenStarUpgradeModel>();

    protected override List<Table_MercenStarUpgradeModel> GetDatas()
    {
        return Datas;
    }
}
