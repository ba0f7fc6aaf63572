/*
 * Table asset of title rows. GetDatas exposes the list, the server primary field name is "id", and
 * no assist field name is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKTableTitleModel : HKScriptableObject<TitleModel>
{
    public List<TitleModel> Datas = new List<TitleModel>();

    protected override List<TitleModel> GetDatas()
    {
        return this.Datas;
    }

    public override string GetPrimaryNameByServer()
    {
        return "id";
    }

    public override string GetAssistNameByServer()
    {
        return null;
    }
}
