/// <summary>
/// Applies a strengthen result to an owned mercenary. It reads the id and, when the mercenary is
/// held locally, overwrites its level, stats, power, experience, spells, model, element and spell
/// points from the message in that order. The record found, or null when none matched, is then
/// stored in tunshi_Mercen, event 0x407 is broadcast and the city tips are refreshed.
/// </summary>
public class C101202_Intensify_Back
{
    // Methods
    public static void parseData()
    {
        HKMercenBaseData mercen;
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKMercenNetData instance = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance();
        if ((mercen = instance.GetMercenBaseDataById(id)) != null)
        {
            HKDebug.Log("佣兵强化返回 id = " + id, new object[] { "g", "HKDEBUG" });
            mercen.level = HKNetCore.HKNetWorkMessageBack.ReadShort();
            mercen.hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.defense = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.PowerValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.exp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercen.nextExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // expAll adds the level's base experience to the current exp: a base of 3000 with exp
            // 250 gives 3250.
            mercen.expAll = HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance().GetLevelBasicsExp(mercen.level) + mercen.exp;
            string spells = HKNetCore.HKNetWorkMessageBack.ReadString();
            // The model is recomputed from the stored config id and star, and this message changes
            // neither of them.
            mercen.model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(mercen.configId, mercen.starServer);
            mercen.spellData = CommonTools.GetMercenSpellByStr(mercen.id, spells);
            mercen.spellCount = mercen.spellData.Count;
            int element = HKNetCore.HKNetWorkMessageBack.ReadInt();
            CommonTools.SetMercenElement(mercen, element);
            mercen.spellPoint = HKNetCore.HKNetWorkMessageBack.ReadShort();
        }
        instance.tunshi_Mercen = mercen;
        HKEventSystem.getInstance().broadcastEvent(0x407, null);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
    }
}
