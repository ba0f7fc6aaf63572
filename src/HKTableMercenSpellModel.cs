/*
 * Keeps the HKMercenSpellModel table rows in one serializable list, and the GetDatas override
 * returns that same list to the base.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 佣兵技能表
/// </summary>
[Serializable]
public class HKTableMercenSpellModel : HKScriptableObject<HKMercenSpellModel>
{
    public List<HKMercenSpellModel> Datas = new List<HKMercenSpellModel>();

    protected override List<HKMercenSpellModel> GetDatas()
    {
        return Datas;
    }
}
