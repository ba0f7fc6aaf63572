/// <summary>
/// Applies a star-quality upgrade. It reads the id and the new star, and for a locally held
/// mercenary sets the star, reads its stats, recomputes the model, then reads the element, power
/// and spell points. The record, or null when the id is unknown, goes into jinjie_Mercen before
/// event 0x411 is broadcast and the city tips are refreshed.
/// </summary>
public class C101203_Quality_Back
{
    // Methods
    public static void parseData()
    {
        HKMercenBaseData _oldMercen;
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int star = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKMercenNetData instance = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance();
        if ((_oldMercen = instance.GetMercenBaseDataById(id)) != null)
        {
            // The star must be stored before GetMercenSpellModel below, which takes starServer and
            // so picks the model for the new star.
            _oldMercen.starServer = (byte) star;
            _oldMercen.hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.defense = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(_oldMercen.configId, _oldMercen.starServer);
            int element = HKNetCore.HKNetWorkMessageBack.ReadInt();
            CommonTools.SetMercenElement(_oldMercen, element);
            _oldMercen.PowerValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.spellPoint = HKNetCore.HKNetWorkMessageBack.ReadShort();
        }
        instance.jinjie_Mercen = _oldMercen;
        HKEventSystem.getInstance().broadcastEvent(0x411, null);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
    }
}
