/*
 * Shows or hides city NPCs through their mesh renderers. Params[0] is JSON that LitJson maps onto
 * MyParam. IsAll selects every entry in HKSpriteManager.NPCs; otherwise BanList gives the
 * dictionary keys to affect. IsHide picks whether they are hidden or shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Trigger_P_HideCityNpc : NewTriggerBase
{
    public override string GetName()
    {
        return "隐藏/显示城市NPC";
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        MyParam parsedParam = JsonMapper.ToObject<MyParam>(Params[0]);
        List<HKSpriteL> targetList = new List<HKSpriteL>();
        Dictionary<string, HKSpriteL> pool = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().NPCs;
        if (parsedParam.IsAll)
        {
            targetList.AddRange(pool.Values);
        }
        else {
            foreach (String tem in parsedParam.BanList)
            {
                // Unknown names are logged and skipped, so the rest of the list is still applied.
                if (!pool.ContainsKey(tem.ToString()))
                {
                    HKDebug.Error("没有找到城市NPC：" + tem);
                    continue;
                }
                else {
                    targetList.Add(pool[tem.ToString()]);
                }   
            }
        }

        foreach (HKSpriteL item in targetList)
        {
            item.ShowOrHideByMeshRender(!parsedParam.IsHide);
        }
       
    }


    [System.Serializable]
    class MyParam 
    {
        /// <summary>
        /// Fields missing from the JSON keep these defaults, so an empty object {} hides every city
        /// NPC.
        /// </summary>
        public bool IsAll = true;
        public List<String> BanList = new List<String>();
        public bool IsHide = true;
    }
}
