/*
 * Removes the mercenaries the server lists: a byte count followed by that many int ids. Each held
 * mercenary is taken out of m_mercenNetData and its id collected, while unknown ids are only
 * logged. Owned kinds are then recomputed, event 0x408 carries the removed ids, and the city tips
 * are refreshed.
 */
using System.Collections.Generic;

public class C101209_MercenDelete_Back
{
    // Methods
    public static void parseData()
    {
        List<int> needDeleteEvent = new List<int>();
        int count = HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < count; i++)
        {
            int target = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKDebug.Log("删除佣兵 id = " + target, new object[] { "g", "HKDEBUG" });
            HKMercenBaseData mercen = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(target);
            if (mercen != null)
            {
                HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData.Remove(mercen);
                needDeleteEvent.Add(target);
            }
            else
            {
                HKDebug.LogOrange(string.Format("错误：服务器下发要删除佣兵但是客户端，佣兵服务器id:{0}", target), new object[] { "HKDEBUG" });
            }
        }
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateHadMercenKind();
        HKEventSystem.getInstance().broadcastEvent(0x408, needDeleteEvent);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
    }
}
