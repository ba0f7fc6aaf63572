/// <summary>
/// Sets a mercenary's index from the message. It reads the id and a byte index, and when the
/// mercenary is held it writes the index both to the record and to the net data's index
/// bookkeeping. It then refreshes the city tips and broadcasts 0x406.
/// </summary>
public class C101206_JoinWar_Back
{
    // Methods
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int target = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKMercenBaseData mercen = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(id);
        if (mercen != null)
        {
            mercen.index = (byte) target;
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateMercenIndexs(id, (byte) target);
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
        HKEventSystem.getInstance().broadcastEvent(0x406, null);
    }
}
