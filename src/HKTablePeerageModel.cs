/*
 * Table asset of peerage rows. GetDatas exposes the list, the server primary field name is
 * "level", and there is no assist field name.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKTablePeerageModel : HKScriptableObject<PeerageModel>
{
    public List<PeerageModel> Datas = new List<PeerageModel>();

    protected override List<PeerageModel> GetDatas()
    {
        return this.Datas;
    }

    public override string GetPrimaryNameByServer()
    {
        return "level";
    }

    public override string GetAssistNameByServer()
    {
        return null;
    }
}
