/*
 * Keeps the Table_MercenModelUpgradeModel rows in one serializable list, and the GetDatas override
 * returns that same list to the HKScriptableObject base.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 佣兵升级表
/// </summary>
[Serializable]
public class HKTableMercenModelUpgradeModel : HKScriptableObject<Table_MercenModelUpgradeModel>
{
    public List<Table_MercenModelUpgradeModel> Datas = new List<Table_MercenModelUpgradeModel>();

    protected override List<Table_MercenModelUpgradeModel> GetDatas()
    {
        return Datas;
    }
}
