/*
 * Keeps the HKMonsterData rows in one serializable list, and the GetDatas override returns that
 * same list to the HKScriptableObject base.
 */
using System.Collections.Generic;

/// <summary>
/// 怪物表 (DataBaseTables/monster_model)
/// </summary>
[System.Serializable]
public class HKTableMonsterModel : HKScriptableObject<HKMonsterData>
{
    public List<HKMonsterData> Datas = new List<HKMonsterData>();

    protected override List<HKMonsterData> GetDatas()
    {
        return Datas;
    }
}
