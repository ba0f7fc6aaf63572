/*
 * Handles a spell upgrade or new-spell result for a mercenary. It reads the spell type, id and
 * spell points, and for a held mercenary it updates the stats. It then compares the newly sent
 * spell list with the stored one to find the changed spell: type 1 looks for a spell whose level
 * rose, and type 2 looks for a spell that was absent before. The new list replaces the old one,
 * and a found change is broadcast as event 0x40b with the type, id, spell key, level and record.
 */
using System.Collections.Generic;

public class C101204_UpgradeSpell_Back
{
    // Methods
    public static void parseData()
    {
        int spellType = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int ndPonit = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int key = 0;
        int spellLevel = 0;
        HKMercenNetData instance = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance();
        HKMercenBaseData _oldMercen = instance.GetMercenBaseDataById(id);
        if (_oldMercen != null)
        {
            _oldMercen.spellPoint = ndPonit;
            _oldMercen.hp = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.defense = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            _oldMercen.PowerValue = HKNetCore.HKNetWorkMessageBack.ReadInt();
            string spellStr = HKNetCore.HKNetWorkMessageBack.ReadString();
            List<KeyValuePair<int, int>> mercenSpellByStr = CommonTools.GetMercenSpellByStr(_oldMercen.id, spellStr);
            // Example for type 1: an old list {(101,2),(102,1)} and a new list {(101,3),(102,1)}
            // give key 101 and level 3. The break ends only the inner scan, so when several spells
            // rose, the last one in the new list is kept.
            if (spellType == 1)
            {
                for (int i = 0; i < mercenSpellByStr.Count; i++)
                {
                    for (int j = 0; j < _oldMercen.spellData.Count; j++)
                    {
                        if (mercenSpellByStr[i].Key == _oldMercen.spellData[j].Key)
                        {
                            if (mercenSpellByStr[i].Value > _oldMercen.spellData[j].Value)
                            {
                                key = mercenSpellByStr[i].Key;
                                spellLevel = mercenSpellByStr[i].Value;
                                break;
                            }
                        }
                    }
                }
            }
            else if (spellType == 2)
            {
                // For type 2, each new spell is searched for in the old list. The first one with
                // no match, such as (205,1) when 205 was not there before, sets the key and level
                // and stops the search.
                bool found = false;
                for (int k = 0; k < mercenSpellByStr.Count; k++)
                {
                    found = false;
                    for (int m = 0; m < _oldMercen.spellData.Count; m++)
                    {
                        if (mercenSpellByStr[k].Key == _oldMercen.spellData[m].Key)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        key = mercenSpellByStr[k].Key;
                        spellLevel = mercenSpellByStr[k].Value;
                        break;
                    }
                }
            }
            // The comparison above needs the old list, so the list is replaced only after the
            // search.
            _oldMercen.spellData = mercenSpellByStr;
            _oldMercen.spellCount = _oldMercen.spellData.Count;
            // spellLevel stays 0 when no change was found, which includes any spell type other
            // than 1 or 2; in that case only a log is written. The success tip is shown only for
            // type 1.
            if ((id == 0) || (spellLevel == 0))
            {
                HKDebug.LogBlue("101204佣兵技能升级或者获取技能，没有检索到有升级或者获取新的佣兵技能", new object[] { "HKDEBUG" });
            }
            else
            {
                if (spellType == 1)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("佣兵技能升级成功", false);
                }
                HKEventSystem.getInstance().broadcastEvent(0x40b, new object[] { spellType, id, key, spellLevel, _oldMercen });
            }
        }
        // The city tips are refreshed even when the id matched no mercenary.
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenShowTips();
    }
}
