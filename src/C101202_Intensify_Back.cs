public class C101202_Intensify_Back
{
    // Methods
    public static void parseData()
    {
        HKMercenBaseData mercenBaseDataById;
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        HKMercenNetData instance = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance();
        // An unknown id skips every field read, so the rest of this message stays unread.
        if ((mercenBaseDataById = instance.GetMercenBaseDataById(id)) != null)
        {
            HKDebug.Log("佣兵强化返回 id = " + id, new object[] { "g", "HKDEBUG" });
            mercenBaseDataById.level = HKNetCore.HKNetWorkMessageBack.ReadShort();
            mercenBaseDataById.hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.defense = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.PowerValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.exp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenBaseDataById.nextExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // Total exp is the level's base exp plus the exp carried within the level.
            mercenBaseDataById.expAll = HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance().GetLevelBasicsExp(mercenBaseDataById.level) + mercenBaseDataById.exp;
            string spells = HKNetCore.HKNetWorkMessageBack.ReadString();
            // The model is looked up again from the stored star value, which this message does not
            // change.
            mercenBaseDataById.model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(mercenBaseDataById.configId, mercenBaseDataById.starServer);
            mercenBaseDataById.spellData = CommonTools.GetMercenSpellByStr(mercenBaseDataById.id, spells);
            mercenBaseDataById.spellCount = mercenBaseDataById.spellData.Count;
            int element = HKNetCore.HKNetWorkMessageBack.ReadInt();
            CommonTools.SetMercenElement(mercenBaseDataById, element);
            mercenBaseDataById.spellPoint = HKNetCore.HKNetWorkMessageBack.ReadShort();
        }
        // This may store null when the id is unknown, and listeners receive it as is.
        instance.tunshi_Mercen = mercenBaseDataById;
        HKEventSystem.getInstance().broadcastEvent(0x407, null);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
    }
}
