/*
 * Processes a recruitment result: a byte recruit type, then a byte-counted list of mercenary
 * records, a byte-counted item list and an int-counted second item list. Each mercenary is parsed
 * into a new record, stored through UpdateData, added to the owned-kinds list if its config id is
 * new, and appended to one shared recruit list along with every item. Afterwards the city tips and
 * owned kinds are refreshed. Recruit types 0 to 2 broadcast 0x40a and hand the list to the recruit
 * manager, while type 8 shows only the first entry.
 */
using System;
using System.Collections.Generic;

public class C101201_Enlist_Back
{
    // Methods
    public static void parseData()
    {
        HKMercenBaseData sameMercen;
        int recruitT = HKNetCore.HKNetWorkMessageBack.ReadByte();
        // This holds the same list object that HKMercenNetData keeps, so adding to it changes the
        // owned kinds in place.
        List<int> needAdd = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_hadMercenKind;
        List<HKMercenAndItemModel> recruitData = new List<HKMercenAndItemModel>();
        int mercenCount = HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < mercenCount; i++)
        {
            sameMercen = new HKMercenBaseData();
            sameMercen.id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.configId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKDebug.Log("招募佣兵 id = " + sameMercen.configId + " 服务器id= " + sameMercen.id, new object[] { "g", "HKDEBUG" });
            sameMercen.starServer = HKNetCore.HKNetWorkMessageBack.ReadByte();
            sameMercen.level = HKNetCore.HKNetWorkMessageBack.ReadShort();
            sameMercen.haloId = HKNetCore.HKNetWorkMessageBack.ReadByte();
            sameMercen.haloLevel = HKNetCore.HKNetWorkMessageBack.ReadByte();
            // A newly recruited mercenary starts at index 0, and its exp is set to 0 further down.
            sameMercen.index = 0;
            sameMercen.hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.defense = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.PowerValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.exp = 0;
            sameMercen.nextExp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // With exp fixed at 0, expAll is just the level's base experience: for a base of 1200
            // it is 1200 + 0 = 1200.
            sameMercen.expAll = HKSingletonMonoBehaviour<HKMercenModelUpgradeManager>.GetInstance().GetLevelBasicsExp(sameMercen.level) + sameMercen.exp;
            string spells = HKNetCore.HKNetWorkMessageBack.ReadString();
            sameMercen.model = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(sameMercen.configId, sameMercen.starServer);
            // The spell string is parsed against the mercenary's server id, and spellCount mirrors
            // the size of the resulting list.
            sameMercen.spellData = CommonTools.GetMercenSpellByStr(sameMercen.id, spells);
            sameMercen.spellCount = sameMercen.spellData.Count;
            int element = HKNetCore.HKNetWorkMessageBack.ReadInt();
            CommonTools.SetMercenElement(sameMercen, element);
            HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateData(sameMercen);
            // The Contains check keeps each config id in the owned-kinds list once, even when two
            // recruited mercenaries share a kind.
            if (!needAdd.Contains(sameMercen.configId))
            {
                needAdd.Add(sameMercen.configId);
            }
            HKMercenRecruitManager.AddList(recruitData, HKMercenAndItemModel.recruityType.mercen, sameMercen);
            // The two resonance ints are the last fields of each mercenary record, so they must be
            // read here for the next record to start at the right offset.
            sameMercen.resonanceServer = HKNetCore.HKNetWorkMessageBack.ReadInt();
            sameMercen.resonanceExpServer = HKNetCore.HKNetWorkMessageBack.ReadInt();
        }
        int itemCount = HKNetCore.HKNetWorkMessageBack.ReadByte();
        for (int j = 0; j < itemCount; j++)
        {
            int itemId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            int itemNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKMercenRecruitManager.AddList(recruitData, HKMercenAndItemModel.recruityType.item, itemId, itemNum);
        }
        // The second item list uses an int count, unlike the byte count before it, and its entries
        // go into the same recruit list after the first items.
        itemCount = HKNetCore.HKNetWorkMessageBack.ReadInt();
        for (int k = 0; k < itemCount; k++)
        {
            int otherItemId = HKNetCore.HKNetWorkMessageBack.ReadInt();
            int otherItemNum = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKMercenRecruitManager.AddList(recruitData, HKMercenAndItemModel.recruityType.item, otherItemId, otherItemNum);
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UpdateHadMercenKind();
        if (((recruitT == 0) || (recruitT == 1)) || (recruitT == 2))
        {
            HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().recruitType = recruitT;
            HKEventSystem.getInstance().broadcastEvent(0x40a, null);
            HKMercenRecruitManager.SetRecruitData(recruitData);
        }
        else if (recruitT == 8)
        {
            // Type 8 passes only recruitData[0], the first entry added: the first mercenary when
            // any were sent, otherwise the first item.
            HKSingletonMonoBehaviour<HKMercenGetManager>.GetInstance().ShowMercenhunHeCheng(recruitData[0]);
        }
        // The new-mercenary tip is added whenever at least one mercenary arrived, whatever the
        // recruit type.
        if (mercenCount > 0)
        {
            HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance().AddTipsByType(HKModuleDefine.moduleType.Mercen, "有新佣兵");
        }
    }
}
