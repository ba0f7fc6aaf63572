/*
 * Loads the full mercenary list from the server. A byte count N is followed by N records, and each
 * is parsed into a new HKMercenBaseData with stats, an unread flag, experience, spells, model and
 * element, plus a dungeon placement when flagged, then stored through UpdateData. A trailing short
 * count is compared with the stored list size to decide whether follow setup runs, and any unread
 * record adds the new-mercenary tip.
 */
using System;

public class C101207_AllMercenData_Back
{
    // Methods
    public static void parseData()
    {
        bool hasNew = false;
        int length = HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < length; i++)
        {
            HKMercenBaseData mercenData = new HKMercenBaseData();
            mercenData.id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.configId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.starServer = HKNetCore.HKNetWorkMessageBack.ReadByte();
            mercenData.level = HKNetCore.HKNetWorkMessageBack.ReadShort();
            mercenData.haloId = HKNetCore.HKNetWorkMessageBack.ReadByte();
            mercenData.haloLevel = HKNetCore.HKNetWorkMessageBack.ReadByte();
            mercenData.index = HKNetCore.HKNetWorkMessageBack.ReadByte();
            HKDebug.Log("mercen index = " + mercenData.index, new object[] { "g", "HKDEBUG" });
            mercenData.hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.defense = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // A zero byte means unread, so 0 gives unread true and 1 gives false; a single unread
            // record sets hasNew for the whole batch.
            bool isUnread = HKNetCore.HKNetWorkMessageBack.ReadByte() == 0;
            mercenData.unread = isUnread;
            if (mercenData.unread && !hasNew)
            {
                hasNew = true;
            }
            mercenData.PowerValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKDebug.LogMagenta("佣兵信息同步 id = " + mercenData.id + " Hp= " + mercenData.hp, new object[] { "HKDEBUG" });
            mercenData.exp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.nextExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // expAll is the level's base experience plus the partial exp: a base of 800 with exp
            // 40 gives 840.
            mercenData.expAll = HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance().GetLevelBasicsExp(mercenData.level) + mercenData.exp;
            mercenData.spellPoint = HKNetCore.HKNetWorkMessageBack.ReadShort();
            string spells = HKNetCore.HKNetWorkMessageBack.ReadString();
            mercenData.spellData = CommonTools.GetMercenSpellByStr(mercenData.id, spells);
            mercenData.spellCount = mercenData.spellData.Count;
            mercenData.model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(mercenData.configId, mercenData.starServer);
            int element = HKNetCore.HKNetWorkMessageBack.ReadInt();
            CommonTools.SetMercenElement(mercenData, element);
            // The four placement fields are present only when this byte is 1. For any other value
            // they are absent, and reading them anyway would shift every later field.
            int inDungeon = HKNetCore.HKNetWorkMessageBack.ReadByte();
            if (inDungeon == 1)
            {
                mercenData.m_roomId = HKNetCore.HKNetWorkMessageBack.ReadByte();
                mercenData.m_indexH = HKNetCore.HKNetWorkMessageBack.ReadShort();
                mercenData.m_indexV = HKNetCore.HKNetWorkMessageBack.ReadShort();
                int gold = HKNetCore.HKNetWorkMessageBack.ReadInt();
                HKDungeonModelBaseData modelData = new HKDungeonModelBaseData();
                // The dungeon entry reuses the mercenary's server id as its model id, together
                // with the room and grid indices and the gold value just read.
                modelData.m_modelId = mercenData.id;
                // The model type marks this dungeon entry as a mercenary placed by its id.
                modelData.m_modelType = (int)HKDungeonModelData.ModelType.Mercen;
                modelData.m_roomId = mercenData.m_roomId;
                modelData.m_indexH = mercenData.m_indexH;
                modelData.m_indexV = mercenData.m_indexV;
                modelData.m_gold = gold;
                HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.UpdateHKDungeonModelBaseData(modelData, true);
            }
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateData(mercenData);
            // The resonance values are the last fields of each record and are read after
            // UpdateData, so the next record starts right after them.
            mercenData.resonanceServer = HKNetCore.HKNetWorkMessageBack.ReadInt();
            mercenData.resonanceExpServer = HKNetCore.HKNetWorkMessageBack.ReadInt();
        }
        // When this short equals the number of stored mercenaries, for example 5 sent and 5 held,
        // SetFollowForMercenLoadEnd runs; a mismatch skips it.
        int retNum = HKNetCore.HKNetWorkMessageBack.ReadShort();
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
        // Owned kinds are recomputed once, after all records have been stored.
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateHadMercenKind();
        if (retNum == HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData.Count)
        {
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().SetFollowForMercenLoadEnd();
        }
        if (hasNew)
        {
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.Mercen, "有新佣兵");
        }
    }
}
