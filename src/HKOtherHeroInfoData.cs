/*
 * Holds another player's shown stats and rebuilds their equipment from server strings. Setting
 * avatar_str parses a comma list of item ids into equipIds, one slot per entry, and into equips,
 * which is keyed by equipment position. The stone, strengthen, magic, base and rune strings are
 * comma lists parallel to equipIds, and each setter writes into the item that getItemById finds
 * for that slot. avatar_str therefore has to be set before the others, since they read equipIds
 * and equips. Setting it again rebuilds both and drops the data filled in earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class HKOtherHeroInfoData
{
    /// <summary>
    /// 0：为自己查看属性，1：交易所查看属性，2：拍卖行查看属性
    /// </summary>
    public int ShowType;
    public int heroId;

    public bool onLine;

    public string heroName;

    public int vip;
    public int level;
    public int hp_now;
    public int hp_max;
    public int mp_now;
    public int mp_max;
    public int attack;
    public int defence;
    public int critical;
    public int critical_break;
    public float critical_multiple;
    public float critical_break_multiple;
    public int power;
    public float currentSoul;
    public float turned_life_time;
    public int maxSoul;
    public float move_speed;

    public int elment_fire;
    public int elment_thunder;
    public int elment_poison;
    public int elment_light;
    public int elment_ice;
    public int elment_wind;
    public int occupation;

    public HKSpriteDefine.HKPlayerState state;



    public byte sex;
    public int guildOnLineTime;

    public int guildMoney;

    /// <summary>
    /// These properties are write-only. Each setter stores the raw string and parses it right away.
    /// </summary>
    public string avatar_str
    {
        set
        {
            _avatar_str = value;
            parseEquip(_avatar_str);
        }
    }


    /// <summary>
    /// Depends on avatar_str having been set first. equipIds is null until then, and reading its
    /// Count would throw.
    /// </summary>
    public string stone_str
    {
        set
        {
            _stone_str = value;
            parseStone(_stone_str);
        }
    }


    public string strengthLv_str
    {
        set
        {
            _strengthLv_str = value;
            parseStrengthLv(_strengthLv_str);
        }
    }


    public string equipMagic_str
    {
        set
        {
            _equipMagic_str = value;
            parseEquipMagic(_equipMagic_str);
        }
    }


    public string equipBase_str
    {
        set
        {
            _equipBase_str = value;
            parseEquipBase(_equipBase_str);
        }
    }

    public string equipRune_str
    {
        set
        {
            _equipRune_str = value;
            parseEquipRune(_equipRune_str);
        }
    }

    private string _avatar_str;

    private string _stone_str;

    private string _strengthLv_str;

    private string _equipMagic_str;

    private string _equipBase_str;


    private string _equipRune_str;

    /// <summary>
    /// Holds one entry per comma slot of the avatar string, including 0 for empty slots and ids
    /// that have no item data.
    /// </summary>
    public List<int> equipIds;

    /// <summary>
    /// Keyed by equipment_position, so each position holds at most one item.
    /// </summary>
    public Dictionary<int, HKItemDataL> equips;

    private void parseEquip(string str)
    {
        HKDebug.Log("目标玩家装备:" + str);
        // Both collections are rebuilt even for an empty string, which then leaves them empty.
        equipIds = new List<int>();

        equips = new Dictionary<int, HKItemDataL>();

        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] tempList = str.Split(',');

        for (int i = 0; i < tempList.Length; i++)
        {
            if (string.IsNullOrEmpty(tempList[i]))
            {
                // Keeps the position so equipIds stays parallel to the other equipment strings.
                equipIds.Add(0);
                continue;
            }

            // int.Parse throws on a non-numeric entry, which ends the parse with the collections
            // only partly filled.
            int exampleId = int.Parse(tempList[i]);
            equipIds.Add(exampleId);

            // An id that is unknown to HKItemDataManager keeps its place in equipIds but gets no
            // item, so the other equipment strings skip its entry.
            HKItemDataBase itemModel = HKItemDataManager.GetInstance().GetItemDataById(exampleId);
            if (itemModel == null)
            {
                continue;
            }

            HKItemDataL itemDataL = new HKItemDataL();
            itemDataL.itemModelId = exampleId;
            itemDataL.itemModel = itemModel;
            itemDataL.grade = (byte)itemModel.grade;

            itemDataL.postion = (short)itemModel.equipment_position;
            // If two ids share an equipment_position, Add throws ArgumentException and the parse
            // stops.
            equips.Add(itemDataL.postion, itemDataL);
        }
    }

    /// <summary>
    /// Example with equipIds [a, 0, b] and the string "101;102,,103": item a gets StoneIds [101,
    /// 102], the middle slot is skipped, and item b gets [103].
    /// </summary>
    private void parseStone(string str)
    {
        HKDebug.Log("目标玩家镶嵌宝石:" + str);

        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        string[] allStoneList = str.Split(',');
        // The counts must match exactly. Empty entries in the avatar string keep their position in
        // equipIds as 0, and any mismatch discards all stone data.
        if (allStoneList.Length != this.equipIds.Count)
        {
            HKDebug.Error("宝石信息跟装备不匹配:" + str);
            return;
        }
        for (int i = 0; i < allStoneList.Length; i++)
        {
            string stone = allStoneList[i];
            // Slots are matched to items by model id through getItemById, so two slots holding the
            // same id both resolve to the item that getItemById finds first.
            if (string.IsNullOrEmpty(stone) || getItemById(this.equipIds[i]) == null)
            {
                continue;
            }

            HKItemDataL itemDataL = getItemById(this.equipIds[i]);


            string[] tempList = stone.Split(';');

            itemDataL.StoneIds = new int[tempList.Length];

            for (int j = 0; j < tempList.Length; j++)
            {
                // Every ';' part must parse as an int, so an empty part, such as one left by a
                // trailing ';', throws.
                itemDataL.StoneIds[j] = int.Parse(tempList[j]);
            }
        }
    }

    /// <summary>
    /// One integer per slot. For example, "5,,12" sets strengthenGrade to 5 and 12 on the first and
    /// third slots' items.
    /// </summary>
    private void parseStrengthLv(string str)
    {
        HKDebug.Log("目标玩家强化数据:" + str);

        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] allStrengthLvList = str.Split(',');
        if (allStrengthLvList.Length != this.equipIds.Count)
        {
            HKDebug.Error("强化信息跟装备不匹配:" + str);
            return;
        }
        for (int i = 0; i < allStrengthLvList.Length; i++)
        {
            string strengthLv = allStrengthLvList[i];
            if (string.IsNullOrEmpty(strengthLv) || getItemById(this.equipIds[i]) == null)
            {
                continue;
            }

            HKItemDataL itemDataL = getItemById(this.equipIds[i]);
            itemDataL.strengthenGrade = int.Parse(strengthLv);
        }
    }



    /// <summary>
    /// Each slot holds "key|value" pairs separated by '#'. Empty pairs and pairs that do not split
    /// into exactly two parts are skipped.
    /// </summary>
    private void parseEquipMagic(string str)
    {
        HKDebug.Log("目标玩家装备魔法属性数据:" + str);

        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] allEquipMagicList = str.Split(',');
        if (allEquipMagicList.Length != this.equipIds.Count)
        {
            HKDebug.Error("魔法属性数据跟装备不匹配:" + str);
            return;
        }

        for (int i = 0; i < allEquipMagicList.Length; i++)
        {
            string equipMagic = allEquipMagicList[i];
            if (string.IsNullOrEmpty(equipMagic) || getItemById(this.equipIds[i]) == null)
            {
                continue;
            }

            HKItemDataL itemDataL = getItemById(this.equipIds[i]);

            string[] tempList = equipMagic.Split('#');

            List<HKProperty> magicProList = new List<HKProperty>();
            // The list is attached before it is filled, so a slot with no valid pairs still
            // replaces any earlier magicElementList with an empty one.
            itemDataL.magicElementList = magicProList;
            for (int j = 0; j < tempList.Length; j++)
            {
                string temp = tempList[j];
                if (string.IsNullOrEmpty(temp))
                {
                    continue;
                }
                string[] protyArr = temp.Split('|');
                if (protyArr.Length != 2)
                {
                    continue;
                }
                HKProperty protery = new HKProperty();
                protery.propertyKey = int.Parse(protyArr[0]);

                // The property's ValueType picks the field: 1 fills int_value, 2 fills long_value,
                // and anything else fills float_value. For example, "k|250" for a key whose
                // ValueType is 1 sets int_value to 250.
                HKPropertyType type = HKSpritePropertyDefine.GetPropertyType(protery.propertyKey);
                if (type.ValueType == 1)
                {
                    protery.int_value = int.Parse(protyArr[1]);
                }
                else if (type.ValueType == 2)
                {
                    protery.long_value = long.Parse(protyArr[1]);
                }
                else
                {
                    // float.Parse here passes no culture, so it follows the current culture's
                    // number format.
                    protery.float_value = float.Parse(protyArr[1]);
                }
                magicProList.Add(protery);
            }
        }
    }

    /// <summary>
    /// Each slot must be "id#level#odds". For example, "7#3#50" sets runeId 7, runeLevel 3 and
    /// runeOdds 50, and any other part count skips the slot.
    /// </summary>
    private void parseEquipRune(string str)
    {
        HKDebug.Log("目标玩家装备符文属性数据:" + str);

        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        string[] allEquipRuneList = str.Split(',');

        if (allEquipRuneList.Length != this.equipIds.Count)
        {
            HKDebug.Error("符文属性数据跟装备不匹配:" + str);
            return;
        }

        for (int i = 0; i < allEquipRuneList.Length; i++)
        {
            string equipRune = allEquipRuneList[i];
            if (string.IsNullOrEmpty(equipRune) || getItemById(this.equipIds[i]) == null)
            {
                continue;
            }

            HKItemDataL itemDataL = getItemById(this.equipIds[i]);

            string[] tempList = equipRune.Split('#');

            if (tempList.Length != 3)
            {
                continue;
            }

            itemDataL.runeId = int.Parse(tempList[0]);
            itemDataL.runeLevel = int.Parse(tempList[1]);
            itemDataL.runeOdds = int.Parse(tempList[2]);
        }
    }

    /// <summary>
    /// Uses the same '#' and '|' pair format as parseEquipMagic, but fills baseProperty instead.
    /// </summary>
    private void parseEquipBase(string str)
    {
        HKDebug.Log("目标玩家装备基础属性数据:" + str);

        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] allEquipBaseList = str.Split(',');
        if (allEquipBaseList.Length != this.equipIds.Count)
        {
            HKDebug.Error("基础属性数据跟装备不匹配:" + str);
            return;
        }

        for (int i = 0; i < allEquipBaseList.Length; i++)
        {
            string equipBase = allEquipBaseList[i];
            if (string.IsNullOrEmpty(equipBase) || getItemById(this.equipIds[i]) == null)
            {
                continue;
            }

            HKItemDataL itemDataL = getItemById(this.equipIds[i]);

            // As with magic data, the new list replaces baseProperty even when none of its pairs
            // are valid.
            string[] tempList = equipBase.Split('#');

            List<HKProperty> baseList = new List<HKProperty>();
            itemDataL.baseProperty = baseList;
            for (int j = 0; j < tempList.Length; j++)
            {
                string temp = tempList[j];
                if (string.IsNullOrEmpty(temp))
                {
                    continue;
                }
                string[] protyArr = temp.Split('|');
                if (protyArr.Length != 2)
                {
                    continue;
                }
                HKProperty protery = new HKProperty();
                protery.propertyKey = int.Parse(protyArr[0]);

                HKPropertyType type = HKSpritePropertyDefine.GetPropertyType(protery.propertyKey);
                if (type.ValueType == 1)
                {
                    protery.int_value = int.Parse(protyArr[1]);
                }
                else if (type.ValueType == 2)
                {
                    protery.long_value = long.Parse(protyArr[1]);
                }
                else
                {
                    protery.float_value = float.Parse(protyArr[1]);
                }

                baseList.Add(protery);
            }
        }
    }

    /// <summary>
    /// Returns null when nothing is at that position. equips is null until avatar_str has been set.
    /// </summary>
    public HKItemDataL getItemByPostion(short position)
    {
        if (equips.ContainsKey(position))
        {
            return equips[position];
        }
        return null;
    }

    /// <summary>
    /// Linear scan over equips that returns the first item with that model id, or null.
    /// </summary>
    public HKItemDataL getItemById(int id)
    {
        foreach (HKItemDataL dataL in equips.Values)
        {
            if (dataL.itemModelId == id)
            {
                return dataL;
            }
        }
        return null;
    }

    /// <summary>
    /// 1头部，4手肘，5手掌，2左肩，3右肩，9腰部，6脚部，10时装衣服
    /// 
    /// </summary>
    /// <returns></returns>
    public List<HKItemDataBase> getAllViewBodyEquip()
    {
        // Position 9 replaces 1 when present. A fashion coat at 10 replaces positions 2–6 and adds
        // the extra items that its kind_param yields, ahead of the slot items. For example, with
        // items at 1, 2, 5 and 9 and none at 10, the positions checked are 9, 2, 3, 4, 5, 6, and
        // the models returned are those at 9, 2 and 5.
        List<HKItemDataBase> result = new List<HKItemDataBase>();
        List<int> checkPostions = new List<int>();
        if (equips.ContainsKey(9))
        {
            checkPostions.Add(9);
        }
        else
        {
            checkPostions.Add(1);
        }

        if (equips.ContainsKey(10))
        {
            checkPostions.Add(10);
            //时装

            if (string.IsNullOrEmpty(equips[10].itemModel.kind_param))
            {
                HKDebug.Error("时装衣服缺少其他部位.....");
            }
            else
            {
                result.AddRange(HKItemDataManager.GetInstance().getItemsByFashionCoat(equips[10].itemModel));
            }
        }
        else
        {
            checkPostions.Add(2);
            checkPostions.Add(3);
            checkPostions.Add(4);
            checkPostions.Add(5);
            checkPostions.Add(6);
            //如果没有时装，那么需要取探索的装备部位          

        }
        HKItemDataL itemDataL;
        for (int i = 0; i < checkPostions.Count; i++)
        {
            if (equips.TryGetValue(checkPostions[i], out itemDataL))
            {
                result.Add(itemDataL.itemModel);
            }
        }

        return result;
    }



    /// <summary>
    /// 获取身体上的套装部位
    /// </summary>
    /// <param name="suitGroup"></param>
    /// <returns></returns>
    public Dictionary<int, HKItemDataL> GetSuitEquipInBody(int suitGroup, int suitId)
    {
        List<HKItemDataL> allItemDataList = equips.Values.ToList();
        Dictionary<int, HKItemDataL> dic = new Dictionary<int, HKItemDataL>();
        for (int i = 0; i < allItemDataList.Count; i++)
        {
            HKItemDataL itemDataL = allItemDataList[i];

            // Keeps only Equip-kind items at in-body positions whose SuitId and suit group both
            // match. Because equips is keyed by position, the Add here cannot see the same key
            // twice.
            if (itemDataL.itemModel.kind == HKItemDefine.ItemKind.Equip && HKItemDefine.IsInBody(itemDataL.postion) && itemDataL.SuitId == suitId && itemDataL.itemModel.item_suit_group == suitGroup)
            {
                dic.Add(itemDataL.postion, itemDataL);
            }

        }
        return dic;
    }



    /// <summary>
    /// 获取强化数据--排除戒子数据--等级为0时：人物身上武器等级不足8件则为0
    /// </summary>
    /// <returns></returns>
    public int GetBodyEquipStrengthenLevel_Min()
    {
        if (equips == null || equips.Count == 0)
            return 0;

        List<HKItemDataL> allItemDataList = equips.Values.ToList();

        HKItemDataL itemData;

        // -1 marks that no grade has been seen yet, and the first counted item replaces it.
        int lv = -1;
        int count = 0;

        //统计括、弗、最小值---所以当装备等级为0时等级显示为0
        for (int i = 0; i < allItemDataList.Count; i++)
        {
            itemData = allItemDataList[i];

            // FashionSuit items are neither part of the minimum nor counted toward the eight.
            if (itemData.itemModel.kind == HKItemDefine.ItemKind.FashionSuit)
            {
                continue;
            }

            if (lv == -1)
            {
                lv = itemData.strengthenGrade;
            }
            else
            {
                if (lv > itemData.strengthenGrade)
                {
                    lv = itemData.strengthenGrade;
                }
            }

            count++;
        }

        // For example, eight counted items with a lowest grade of 3 return 3, while seven counted
        // items return 0 whatever their grades.
        if (count < 8)
            return 0;

        return lv;
    }
}
