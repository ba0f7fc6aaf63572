/*
 * Singleton that owns the BranchInstanceData table keyed by instance id, and reports whether any
 * branch instance can still be entered. The table is filled by the branch instance window's
 * RefreshPages, which HasBlueTips triggers itself when the table is empty and that window exists.
 */
using UnityEngine;
using System.Collections.Generic;
using HKBranchInstanceDefine;
public class HKBranchInstanceManager : HKSingletonMonoBehaviour<HKBranchInstanceManager>
{
    public Dictionary<int, BranchInstanceData> Datas = new Dictionary<int,BranchInstanceData>();
    public int lastInstanceId = -1;
    public int lastPage = 1;
    private HKBranchInstanceWindow window { get { return HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKBranchInstanceWindow>(HKUIDefine.WindowType.BranchInstanceWindow); } }

    public bool HasBlueTips
    {
        get
        {
            // With an empty table and no window, nothing fills it, so the loop finds no entries
            // and the result is false.
            if (Datas.Count == 0)
            {
                if (window != null)
                {
                    window.RefreshPages();
                }
            }
            foreach (var item in Datas.Values)
            {
                // An instance counts only when it is unlocked at the hero's level and still has
                // entries left.
                if (item.InstanceModel.doom_open_level <= (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level)
                {
                    if (item.SurplusEnterTimes > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
    public void ReqEnter(BranchInstanceData _data)
    {
        HKRequestManager.getInstance().reqInstanceEnter(_data.MapID, _data.GuanQiaId);
    }
}
