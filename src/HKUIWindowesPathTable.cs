/*
 * A serialized asset listing WindowModel rows and handing them to the HKScriptableObject base
 * through GetDatas.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUIWindowesPathTable : HKScriptableObject<WindowModel>
{
    public List<WindowModel> Datas = new List<WindowModel>();

    protected override List<WindowModel> GetDatas()
    {
        return Datas;
    }
}
