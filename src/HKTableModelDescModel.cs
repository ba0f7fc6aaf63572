/*
 * Keeps the TableModelDescModel rows in one serializable list, and the GetDatas override returns
 * that same list to the HKScriptableObject base.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 说明文字表
/// </summary>
[Serializable]
public class HKTableModelDescModel : HKScriptableObject<TableModelDescModel>
{
    public List<TableModelDescModel> Datas = new List<TableModelDescModel>();

    protected override List<TableModelDescModel> GetDatas()
    {
        return Datas;
    }
}
