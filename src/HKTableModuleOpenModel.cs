/*
 * Keeps the Table_ModuleOpenModel rows in one serializable list, and the GetDatas override returns
 * that same list to the HKScriptableObject base.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能模块开启表
/// </summary>
[Serializable]
public class HKTableModuleOpenModel : HKScriptableObject<Table_ModuleOpenModel>
{
    public List<Table_ModuleOpenModel> Datas = new List<Table_ModuleOpenModel>();

    protected override List<Table_ModuleOpenModel> GetDatas()
    {
        return Datas;
    }
}
