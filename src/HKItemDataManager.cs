//==========================
// 物品数据静态管理器
//==========================
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Singleton that holds every item table row keyed by id. LoadAllItemData fills it and also sets
/// each row's derived lists. The other methods only read itemDatas or parse a row's string fields.
/// </summary>
public class HKItemDataManager : HKSingletonMonoBehaviour<HKItemDataManager>
{
    /// <summary>
    /// Keys are item ids. During loading the first row for an id wins and later duplicates are
    /// ignored.
    /// </summary>
    public readonly Dictionary<int, HKItemDataBase> itemDatas = new Dictionary<int, HKItemDataBase>();

    /// <summary>
    /// 货币类道具id: 金币、经验、钻石为道具表中的 102/103/104, 其余与属性键相同
    /// </summary>
    public enum ItemID
    {
        /// <summary>
        /// Each member reuses an existing property key or award type number, so an item id can be
        /// compared directly with those values.
        /// </summary>
        ITEM_Energe = HKSpritePropertyDefine.CURR_SP,                //体力
        ITEM_Exp = (int)HKTaskDefine.HKAwardItemType.Exp,            //经验
        ITEM_Gold = (int)HKTaskDefine.HKAwardItemType.Gold,          //金币
        ITEM_Gem = (int)HKTaskDefine.HKAwardItemType.Diamond,        //钻石
        ITEM_guanxun = HKSpritePropertyDefine.CURR_HONOR,            //功勋(荣誉)
        ITEM_jueweipoint = HKSpritePropertyDefine.CURR_TITLEINTEGRAL,//爵位积分
        ITEM_guildPoint = HKSpritePropertyDefine.GUILD_DONATION,     //公会币
    }


    #region 加载
    /// <param name="_onLoad">创建空对象之后就立刻回调</param>
    public void LoadAllItemData(System.Action _onLoad)
    {
        if (string.IsNullOrEmpty("DataBaseTables/item_model"))
        {
            return;
        }
        // The config loader is tried first. Resources is used only when the loader returns null.
        HKTableItemModel table = (HKTableItemModel)HKResLoad.GetInstance().LoadConfig("item_model");
        if (table == null)
        {
            table = UnityEngine.Resources.Load<HKTableItemModel>("DataBaseTables/item_model");
        }
        
        if (table.Datas.Count > 0)
        {
            HKItemDataBase tmpData;
            for (int i = 0; i < table.Datas.Count; i++)
            {
                tmpData = table.Datas[i];
                // Derived fields are parsed only when an id is first added. A row repeated in the
                // table, or a second load, never re-parses an entry that is already present.
                if (!itemDatas.ContainsKey(tmpData.id))
                {
                    itemDatas.Add(tmpData.id, tmpData);
                    // baseProperty is null when every stat is zero, and stoneProperty is either
                    // one property or null. fromSystemInfos, smeltingItemList, itemMergeList and
                    // fashionProperty come back as empty lists, not null.
                    tmpData.baseProperty = initBaseProperty(tmpData);
                    tmpData.stoneProperty = initStoneProperty(tmpData);
                    tmpData.fromSystemInfos = initFromSystemInfos(tmpData);
                    tmpData.smeltingItemList = ParseSmelting(tmpData);
                    tmpData.itemMergeList = ParseItemMerge(tmpData);
                    tmpData.fashionProperty = ParseFashionProperty(tmpData);
                }
            }
        }

        // The callback runs only after all rows are stored and parsed.
        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    #endregion

    #region 锻造相关
    /// <summary>
    /// Scans all rows and keeps the equipment whose item_suit_group matches. Result order follows
    /// the dictionary's enumeration order, and no match gives an empty list.
    /// </summary>
    public List<HKItemDataBase> GetSuitEquips(int suitGroup)
    {
        HKItemDataBase equip;
        var result = new List<HKItemDataBase>();
        var tmpList = itemDatas.Values.ToList();
        for (int i = 0; i < tmpList.Count; i++)
        {
            equip = tmpList[i];
            if (equip.kind == HKItemDefine.ItemKind.Equip && equip.item_suit_group == suitGroup)
            {
                result.Add(equip);
            }
        }
        return result;
    }
    #endregion

    /// <summary>
    /// 根据物品类型取得物品列表
    /// </summary>
    /// <param name="_kind"></param>
    /// <returns></returns>
    public List<HKItemDataBase> GetItemListByKind(int _kind)
    {
        HKItemDataBase tmpData;

        List<HKItemDataBase> resultList = new List<HKItemDataBase>();
        // Copies the values to a list first, so results follow dictionary enumeration order. An
        // unknown kind gives an empty list.
        var tmpList = itemDatas.Values.ToList();
        for (int i = 0; i < tmpList.Count; i++)
        {
            tmpData = tmpList[i];
            if (tmpData.kind == _kind)
            {
                resultList.Add(tmpData);
            }
        }
        return resultList;
    }

    /// <summary>
    /// 解析物品的来源系统信息
    /// </summary>
    /// <param name="_data"></param>
    private List<int> initFromSystemInfos(HKItemDataBase _data)
    {
        // A missing field, or the single value "0", means no source systems and gives an empty
        // list.
        if (string.IsNullOrEmpty(_data.come_from_ids) || _data.come_from_ids == "0")
        {
            return new List<int>();
        }

        // 123|23|42
        List<int> resultList = new List<int>();
        int tmpValue = -1;
        // For "123|23|42" the result is [123, 23, 42]. A token that is not an integer is logged
        // together with the item id and skipped, so the remaining tokens still parse.
        string[] tmpArr = _data.come_from_ids.Split('|');
        foreach (string tmpInfo in tmpArr)
        {
            if (int.TryParse(tmpInfo, out tmpValue))
            {
                resultList.Add(tmpValue);
            }
            else
            {
                HKDebug.Error("物品来源系统信息发生了解析错误，错误请给李华。", "HKDEBUG");
                HKDebug.Error("错误物品Id：" + _data.id + "错误字段：" + _data.come_from_ids + "错误字节：" + tmpInfo, "HKDEBUG");
            }
        }
        return resultList;
    }


    #region 物品解析相关
    /// <summary>
    /// Turns each nonzero flat stat column into one property, in a fixed order from attack to crit
    /// magnification reduction. Negative values are kept, since only zero is skipped. Returns null
    /// instead of an empty list when no column is set, so callers must check for null.
    /// </summary>
    private List<HKProperty> initBaseProperty(HKItemDataBase _data)
    {
        List<HKProperty> tmpList = new List<HKProperty>();
        HKProperty tmpProperty;
        if (_data.add_attack != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.ATTACK;
            tmpProperty.int_value = _data.add_attack;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_defense != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.DEFENCE;
            tmpProperty.int_value = _data.add_defense;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_attackspeed != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.ATTACK_SPEED;
            tmpProperty.int_value = _data.add_attackspeed;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_movespeed != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.MOVE_SPEED;
            tmpProperty.int_value = _data.add_movespeed;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_maxhp != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.MAX_HP;
            tmpProperty.int_value = _data.add_maxhp;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_turned_time != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.TURNED_LIFE_TIME;
            // Turned time is the only stat stored in float_value. All the others use int_value.
            tmpProperty.float_value = _data.add_turned_time;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_crit != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.CRT;
            tmpProperty.int_value = _data.add_crit;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_crit_resistance != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.CRT_RESISTANCE;
            tmpProperty.int_value = _data.add_crit_resistance;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_crit_magnification != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.CRT_MAGNIFICATION;
            tmpProperty.int_value = _data.add_crit_magnification;
            tmpList.Add(tmpProperty);
        }
        if (_data.add_crit_magnification_reduction != 0)
        {
            tmpProperty = new HKProperty();
            tmpProperty.propertyKey = HKSpritePropertyDefine.CRT_MAGNIFICATION_REDUCTION;
            tmpProperty.int_value = _data.add_crit_magnification_reduction;
            tmpList.Add(tmpProperty);
        }
        if (tmpList.Count > 0)
        {
            return tmpList;
        }
        return null;
    }

    /// <summary>
    /// Only stone kinds get a property, and only one. The first nonzero column, in the same order
    /// as initBaseProperty, wins, so a stone with both attack and defense reports attack alone.
    /// </summary>
    private HKProperty initStoneProperty(HKItemDataBase data)
    {
        if (data.kind != HKItemDefine.ItemKind.Stone) return null;
        if (data.add_attack != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.ATTACK, int_value = data.add_attack };
        }
        if (data.add_defense != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.DEFENCE, int_value = data.add_defense };
        }
        if (data.add_attackspeed != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.ATTACK_SPEED, int_value = data.add_attackspeed };
        }
        if (data.add_movespeed != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.MOVE_SPEED, int_value = data.add_movespeed };
        }
        if (data.add_maxhp != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.MAX_HP, int_value = data.add_maxhp };
        }
        if (data.add_turned_time != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.TURNED_LIFE_TIME, float_value = data.add_turned_time };
        }
        if (data.add_crit != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.CRT, int_value = data.add_crit };
        }
        if (data.add_crit_resistance != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.CRT_RESISTANCE, int_value = data.add_crit_resistance };
        }
        if (data.add_crit_magnification != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.CRT_MAGNIFICATION, int_value = data.add_crit_magnification };
        }
        if (data.add_crit_magnification_reduction != 0)
        {
            return new HKProperty { propertyKey = HKSpritePropertyDefine.CRT_MAGNIFICATION_REDUCTION, int_value = data.add_crit_magnification_reduction };
        }
        return null;
    }
    #endregion

    /// <summary>
    /// 根据物品Id获取物品数据
    /// </summary>
    /// <param name="_itemId"></param>
    /// <returns></returns>
    public HKItemDataBase GetItemDataById(int _itemId)
    {
        HKItemDataBase data;

        // A miss is logged and answered with null rather than an exception.
        if (!itemDatas.TryGetValue(_itemId, out data))
        {
            HKDebug.Log("[HK:<r>]找不到id为=" + _itemId + "的物品" , "g", "HKDEBUG");
            return null;
        }
        return data;
    }

    /// <summary>
    /// 根据Id字符串获取物品数据
    /// </summary>
    /// <param name="itemIds"></param>
    /// <returns></returns>
    public List<HKItemDataBase> GetItemDataByIds(string itemIds)
    {
        // Returns null for null or empty input, but an empty list when none of the ids match.
        if (itemIds == null || itemIds.Length == 0)
        {
            return null;
        }
        // For "101,,102" the empty token is skipped. Ids not found in the table are dropped
        // without a log, while a non-numeric token makes int.Parse throw.
        string[] idStrings = itemIds.Split(',');
        List<HKItemDataBase> itemDataList = new List<HKItemDataBase>();
        HKItemDataBase itemModel;
        int id;
        for (int i = 0; i < idStrings.Length; i++)
        {
            if (idStrings[i] == null || idStrings[i].Length == 0)
                continue;
            id = int.Parse(idStrings[i]);
            if (itemDatas.TryGetValue(id, out itemModel))
            {
                itemDataList.Add(itemModel);
            }
        }
        return itemDataList;
    }

    /// <summary>
    /// 替换时装
    /// </summary>
    /// <param name="equipList"></param>
    /// <returns></returns>
    public void ReplaceFashionEquip(ref List<HKItemDataBase> equipList)
    {
        // The first pass records the last fashion head (position 9) and the last fashion body
        // (position 10) found in the list.
        HKItemDataBase fHead = null;
        HKItemDataBase fBody = null;

        HKItemDataBase equip;
        for (int i = 0; i < equipList.Count; i++)
        {
            equip = equipList[i];
            if (equip.equipment_position == 9)
            {
                fHead = equip;
            }
            else if (equip.equipment_position == 10)
            {
                fBody = equip;
            }
        }

        // The second pass edits the caller's list in place. It decrements i after each RemoveAt so
        // the element that shifts into slot i is not skipped. Position 9 always stays and
        // positions 10 and 11 always go. A normal head (position 1) goes only when a fashion head
        // exists, and every other position goes only when a fashion body exists.
        for (int i = 0; i < equipList.Count; i++)
        {
            equip = equipList[i];
            //头
            if (equip.equipment_position == 9)
            {
                continue;
            }
            //大衣
            if (equip.equipment_position == 10)
            {
                equipList.RemoveAt(i);
                i--;
            }
            else if (equip.equipment_position == 11)
            {
                equipList.RemoveAt(i);
                i--;
            }
            //身上的头
            else if (equip.equipment_position == 1)
            {
                if (fHead != null)
                {
                    equipList.RemoveAt(i);
                    i--;
                }
            }
            else if (fBody != null)
            {
                equipList.RemoveAt(i);
                i--;
            }
        }
        // The removed coat is replaced by the items it lists. Example: a list with positions 1, 3
        // and 10 and no fashion head keeps 1, drops 3 and 10, then appends the coat's items.
        if (fBody != null)
        {
            equipList.AddRange(HKItemDataManager.GetInstance().getItemsByFashionCoat(fBody));
        }
    }

    /// <summary>
    /// 根据当前宝石等级和类型 获取下一宝石物品数据
    /// </summary>
    /// <param name="_grade"></param>
    /// <param name="_childKind"></param>
    /// <returns></returns>
    public HKItemDataBase getNextStoneByGradeAndChildKind(int _grade,int _childKind)
    {
        // Looks for the stone of the same child_kind exactly one grade higher. The first match in
        // enumeration order is returned, or null when no higher grade exists.
        int grade = _grade + 1;

        foreach (HKItemDataBase model in itemDatas.Values)
        {
            if (model.kind == HKItemDefine.ItemKind.Stone && model.child_kind==_childKind
                && model.grade == grade)
            {
                return model;
            }
        }
        return null;
    }

    public List<HKItemDataBase> getItemsByFashionCoat(HKItemDataBase coatModel)
    {
        List<HKItemDataBase> itemList = new List<HKItemDataBase>();
        // kind_param holds item ids joined by '#'. Each id is parsed with int.Parse and looked up,
        // so an id missing from the table adds a null entry to the list.
        string[] itemIds = coatModel.kind_param.Split('#');
        for (int j = 0; j < itemIds.Length; ++j)
        {
            itemList.Add(HKItemDataManager.GetInstance().GetItemDataById(int.Parse(itemIds[j])));
        }
        return itemList;
    }

    /// <summary>
    /// 解析物品熔金列表
    /// </summary>
    /// <param name="_data"></param>
    /// <returns></returns>
    public List<KeyValuePair<int, int>> ParseSmelting(HKItemDataBase _data)
    {
        string tmpStr = _data.decompose_items;//"38#1|37#1|36#1"
        List<KeyValuePair<int, int>> resultList = new List<KeyValuePair<int, int>>();
        if (string.IsNullOrEmpty(_data.decompose_items))
        {
            return resultList;
        }

        string[] arr = tmpStr.Split('|');
        if (arr != null && arr.Length > 0)
        {
            string tmpper;
            string[] tmpArr;
            for (int i = 0; i < arr.Length; i++)
            {
                tmpper = arr[i];
                if (string.IsNullOrEmpty(tmpper))
                {
                    continue;
                }
                // Each '|' piece must split on '#' into exactly two parts, id then count; pieces
                // of any other shape are skipped. For example, "38#1|37" gives only (38, 1).
                // Non-numeric parts make int.Parse throw.
                tmpArr = tmpper.Split('#');
                if (tmpArr == null || tmpArr.Length != 2)
                {
                    continue;
                }
                resultList.Add(new KeyValuePair<int, int>(int.Parse(tmpArr[0]), int.Parse(tmpArr[1])));
            }
        }
        return resultList;
    }
    /// <summary>
    /// Same parsing as ParseSmelting, but with ',' between pairs and ':' inside each pair:
    /// "5:2,6:1" gives (5, 2) and (6, 1).
    /// </summary>
    public List<KeyValuePair<int, int>> ParseItemMerge(HKItemDataBase _data)
    {
        string tmpStr = _data.compose_items;
        List<KeyValuePair<int, int>> resultList = new List<KeyValuePair<int, int>>();
        if (string.IsNullOrEmpty(tmpStr))
        {
            return resultList;
        }

        string[] arr = tmpStr.Split(',');
        if (arr != null && arr.Length > 0)
        {
            string tmpper;
            string[] tmpArr;
            for (int i = 0; i < arr.Length; i++)
            {
                tmpper = arr[i];
                if (string.IsNullOrEmpty(tmpper))
                {
                    continue;
                }
                tmpArr = tmpper.Split(':');
                if (tmpArr == null || tmpArr.Length != 2)
                {
                    continue;
                }
                resultList.Add(new KeyValuePair<int, int>(int.Parse(tmpArr[0]), int.Parse(tmpArr[1])));
            }
        }
        return resultList;
    }


    /// <summary>
    /// 解析时装属性
    /// </summary>
    /// <param name="_data"></param>
    public List<HKProperty> ParseFashionProperty(HKItemDataBase _data)
    {
        List<HKProperty> resultList = new List<HKProperty>();
        HKProperty property;
        // Only strictly positive percent columns become properties, so zero and negative values
        // are left out, unlike initBaseProperty, which keeps any nonzero value. The list is empty,
        // not null, when none apply.
        if (_data.add_attack_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_ATTACK_PERCENT, int_value = _data.add_attack_percent };
            resultList.Add(property);
        }
        if (_data.add_maxhp_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_MAXHP_PERCENT, int_value = _data.add_maxhp_percent };
            resultList.Add(property);
        }

        if (_data.add_defense_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_DEFENSE_PERCENT, int_value = _data.add_defense_percent };
            resultList.Add(property);
        }

        if (_data.add_crit_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_CRIT_PERCENT, int_value = _data.add_crit_percent };
            resultList.Add(property);
        }

        if (_data.add_crit_resistance_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_CRIT_RESISTANCE_PERCENT, int_value = _data.add_crit_resistance_percent };
            resultList.Add(property);
        }
        if (_data.add_crit_mag_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_CRIT_MAG_PERCENT, int_value = _data.add_crit_mag_percent };
            resultList.Add(property);
        }
        if (_data.add_crit_mag_red_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_CRIT_MAG_RED_PERCENT, int_value = _data.add_crit_mag_red_percent };
            resultList.Add(property);
        }

        if (_data.add_turned_time_percent > 0)
        {
            property = new HKProperty { propertyKey = HKSpritePropertyDefine.ADD_TURNED_TIME_PERCENT, int_value = _data.add_turned_time_percent };
            resultList.Add(property);
        }
        return resultList;
    }
}
