/*
 * Updates mercenary soul counts from a counted list of (mercenary id, soul count) pairs, then
 * rechecks the soul tips. The menu tip is added when ShowMercenHunTips returns true and removed
 * otherwise. The same text is used for both calls, so the removal matches the tip that was added.
 */
using UnityEngine;
using HKNetCore;

public class C103801_MercenHunGetAll_Back
{
    public static void parseData()
    {
        int _hunNum = HKNetWorkMessageBack.ReadInt();
        HKDebug.Log(string.Format("103801:num:{0}",_hunNum),"g","HKDEBUG");
        for (int i = 0; i < _hunNum; i++)
        {
            int _mercenInfoId = HKNetWorkMessageBack.ReadInt();//佣兵ID
            int _hunNumId = HKNetWorkMessageBack.ReadInt();//佣兵魂条数
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateMercenHun(_mercenInfoId, _hunNumId);
        }
        // Every pair is stored before either check runs.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenHunTipsForPackChange();//包裹变更检查佣兵魂
        bool _IsShow = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShowMercenHunTips();
        if (_IsShow)//检查佣兵魂
        {
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.Mercen, "可合成新佣兵");

        }
        else
        {
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().RemoveTipsByType(HKModuleDefine.moduleType.Mercen, "可合成新佣兵");
        }
    }
}
