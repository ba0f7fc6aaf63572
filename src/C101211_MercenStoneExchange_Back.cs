/// <summary>
/// Updates a mercenary's spell points. It reads the id and a short point value, and stores the
/// value when the mercenary is held. It then broadcasts 0x413 with the record, which is null when
/// the id is unknown, and refreshes the city tips.
/// </summary>
public class C101211_MercenStoneExchange_Back
{
    // Methods
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int spellPoint = HKNetCore.HKNetWorkMessageBack.ReadShort();
        HKDebug.Log("tempMercenId = " + id + " tempSpellPoint = " + spellPoint, new object[] { "g", "HKDEBUG" });
        HKMercenBaseData mercen = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(id);
        if (mercen != null)
        {
            mercen.spellPoint = spellPoint;
        }
        HKEventSystem.getInstance().broadcastEvent(0x413, mercen);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
    }
}
