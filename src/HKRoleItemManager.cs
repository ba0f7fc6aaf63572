/*
 * Keeps the hero's items in one dictionary keyed by slot position, covering both worn slots and
 * bag slots as HKItemDefine.IsInBody and IsInBag classify them. It answers queries over that
 * dictionary: lookups by id or position, equipment filters, gems for a slot, growth materials,
 * suit bonuses, and strengthen or gem level totals. initItem fills the dictionary from server data
 * and clearAllItems empties it, so a reload must clear first. The req methods only check that the
 * referenced positions exist locally, then pass the request to HKRequestManager; they do not
 * change the dictionary. HKStrengthenModelDataManager separately loads the strengthen table and
 * groups its rows for GetModelList.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

public class HKRoleItemManager : HKSingletonMonoBehaviour<HKRoleItemManager>
{
    /// <summary>
    /// Paired with maxNum by GetSurplusNum; the fashion_ pair below is used the same way by
    /// GetFashionSurplusNum.
    /// </summary>
    public short canUseNum;

    public short maxNum;

    public short fashion_canUseNum;

    public short fashion_maxNum;

    /// <summary>
    /// Keyed by each item's postion; because initItem uses Add, a repeated position throws
    /// ArgumentException instead of replacing the entry.
    /// </summary>
    Dictionary<int, HKItemDataL> itemDatas = new Dictionary<int, HKItemDataL>();

    /// <summary>
    /// 逻辑层获取物品数据列表
    /// </summary>
    public Dictionary<int, HKItemDataL> getItems()
    {
        // Hands out the live dictionary itself, not a copy, so any change a caller makes is seen
        // by every other method here.
        return itemDatas;
    }

    public void clearAllItems()
    {
        // 包裹等背包模块里面的数据
        itemDatas.Clear();
    }

    /// <summary>
    /// 服务器物品数据
    /// </summary>
    public void initItem(List<HKItemDataL> items)
    {
        // Nothing is cleared here, so calling again without clearAllItems throws on the first
        // position that is already present.
        foreach (var _dataL in items)
        {
            itemDatas.Add(_dataL.postion, _dataL);
        }

    }

    /// <summary>
    /// 存放更当前装备好的装备
    /// </summary>
    public Dictionary<int, HKItemDataL> betterEquipDict = new Dictionary<int, HKItemDataL>();

    public static bool showGrowupTip = false;

    public static bool showInlayTip = false;


    /// <summary>
    /// 检查是否有更好的装备
    /// </summary>
    public bool CheckBetterEquip_All_Tip()
    {
        // betterEquipDict is rebuilt on each call and holds at most one candidate per
        // equipment_position; it is cleared before the module check, so a closed module also
        // leaves it empty.
        betterEquipDict.Clear();
        //功能未开启，还检查什么装备啊
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.EquipDress))
            return false;


        // Null means no equipment sits in the bag, which yields false.
        List<HKItemDataL> dataLs = getInBagEquip();
        if (dataLs == null)
            return false;

        for (int i = 0; i < dataLs.Count; i++)
        {
            CheckBetterEquip_Single(dataLs[i]);
        }
        return betterEquipDict.Count > 0;
    }

    /// <summary>
    /// Keeps the strongest candidate per slot: CompareBetterEquip(new, kept) keeps the old one only
    /// if it has more power, or equal power and more capacity, so a full tie goes to the newer
    /// item.
    /// </summary>
    public void CheckBetterEquip_Single(HKItemDataL _data)
    {
        if (IsBetter(_data))
        {
            if (betterEquipDict.ContainsKey(_data.itemModel.equipment_position))
                betterEquipDict[_data.itemModel.equipment_position] = CompareBetterEquip(_data, betterEquipDict[_data.itemModel.equipment_position]);
            else
                betterEquipDict.Add(_data.itemModel.equipment_position, _data);
        }
    }


    /// <summary>
    /// The worn piece is looked up under a dictionary key equal to the candidate's
    /// equipment_position, so body slots must be keyed by their slot number; an empty slot makes
    /// any level- and class-matching item better.
    /// </summary>
    public bool IsBetter(HKItemDataL _data)
    {
        //如果推荐等级高于角色等级或职业不对，都不用继续判定了
        if (_data.itemModel.grade_limit > (int)HKSpriteManager.GetInstance().Hero.Data.level
            || HKSpriteManager.GetInstance().Hero.Data.occupation != _data.itemModel.occupation_limit)
            return false;

        var unwearEquip = getItemByPostion(_data.itemModel.equipment_position);
        if (unwearEquip == null)
            return true;

        // The second argument comes back only when it strictly wins. Example: worn power 100
        // capacity 2, candidate power 100 capacity 3 returns the candidate; equal power and
        // capacity keeps the worn piece, so the candidate is not better.
        if (CompareBetterEquip(unwearEquip, _data) == _data)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns equip2 if it has more power, or the same power and more capacity; otherwise returns
    /// equip1, so ties favour the first argument.
    /// </summary>
    public HKItemDataL CompareBetterEquip(HKItemDataL equip1, HKItemDataL equip2)
    {
        if (equip2.itemModel.power > equip1.itemModel.power)
            return equip2;

        if (equip2.itemModel.power == equip1.itemModel.power
            && equip2.capacity > equip1.capacity)
            return equip2;

        return equip1;
    }

    /// <summary>
    /// Matches on the instance field itemid and returns the first hit in dictionary enumeration
    /// order, or null when nothing matches.
    /// </summary>
    public HKItemDataL getItemDataL(int _id)
    {
        return (from _dataL in itemDatas
                where _dataL.Value.itemid == _id
                select _dataL.Value).FirstOrDefault();
    }


    /// <summary>
    /// Matches itemModelId and returns a list in every case, empty when nothing matches.
    /// </summary>
    public List<HKItemDataL> getItemDataLById(int _id)
    {
        List<HKItemDataL> temps = new List<HKItemDataL>();
        foreach (var _itemDataL in itemDatas)
        {
            if (_itemDataL.Value.itemModelId == _id)
            {
                if (temps == null)
                    temps = new List<HKItemDataL>();

                temps.Add(_itemDataL.Value);
            }
        }
        return temps;
    }

    /// <summary>
    /// Returns the position key of the smallest stack among items of this model id, and through
    /// count the total num over all of them; when none exist it returns -1 and count 0. Example:
    /// stacks at keys 20 (num 5) and 21 (num 3) give 21 with count 8.
    /// </summary>
    public int GetIndexByMinNum(int _id, out int count)
    {
        int index = -1;
        int minValue = 0;
        count = 0;
        foreach (var _itemDateL in itemDatas)
        {
            if (_itemDateL.Value.itemModel.id == _id)
            {
                // A minValue of 0 stands for "no stack chosen yet", so the first match always
                // takes the slot.
                if (minValue == 0 || (minValue != 0 && _itemDateL.Value.num < minValue))
                {
                    index = _itemDateL.Key;
                    minValue = _itemDateL.Value.num;
                }
                count += _itemDateL.Value.num;
            }
        }
        return index;

    }

    /// <summary>
    /// 宠物蛋
    /// </summary>
    public List<HKItemDataL> getItemByType(byte itemType)
    {
        // Stays null when no item has this kind, so callers must check for null rather than for an
        // empty list.
        List<HKItemDataL> list = null;
        foreach (var itemDatas_item in itemDatas)
        {
            if (itemDatas_item.Value.itemModel.kind == itemType)
            {
                if (list == null)
                    list = new List<HKItemDataL>();
                list.Add(itemDatas_item.Value);
            }
        }

        return list;
    }
    /// <summary>
    /// Sums num over every entry of the model, whether worn or in the bag; returns 0 when there are
    /// none.
    /// </summary>
    public int getCountByItemModelId(int _modelid)
    {
        int count = 0;
        foreach (var dataItem in itemDatas)
        {
            if (dataItem.Value.itemModel.id == _modelid)
            {
                count += dataItem.Value.num;
            }
        }
        return count;
    }


    public List<HKItemDataBase> getAllViewBodyEquip()
    {
        // First builds the list of slot numbers to show, then collects the item models found at
        // those worn positions; the weapon slot is 9 when a fashion weapon exists, otherwise 1.
        var hd = HKSpriteManager.GetInstance().Hero;
        // 获取当前身上所有装备
        List<int> postionList = new List<int>();
        if (hd.FashionWeapon != null) // 时装武器
        {
            postionList.Add(9);
        }
        else
        {
            postionList.Add(1);
        }


        List<HKItemDataBase> list = new List<HKItemDataBase>();
        List<int> postions = itemDatas.Keys.ToList();
        // With a fashion coat, the shown slots are the weapon and 10, and the other body parts
        // come from the coat's kind_param through getItemsByFashionCoat; without one, slots 2 to 6
        // are shown. Example: with no fashion items the slots are 1 to 6, so at most six models
        // are returned.
        if (hd.FashionCoat != null) // 时装衣服
        {
            postionList.Add(10);
            HKItemDataBase fashionItem = null;
            for (int i = 0; i < postions.Count; i++)
            {
                int postion = postions[i];
                if (!HKItemDefine.IsInBody(postion)) continue;
                if (!postionList.Contains(postion)) continue;
                var _dataL = itemDatas[postion];
                if (postion == 10)
                {
                    fashionItem = _dataL.itemModel;
                }
                list.Add(_dataL.itemModel);
                // Stops once one model per requested slot has been found; the order follows
                // dictionary key order, not postionList order.
                if (list.Count == postionList.Count) break;
            }
            // fashionItem stays null if slot 10 holds nothing; in that case only an error is
            // logged and no extra parts are added.
            if (fashionItem != null)
            {
                if (string.IsNullOrEmpty(fashionItem.kind_param))
                {
                    HKDebug.Error("时装衣服缺少其他部位.....", "HKDEBUG");
                }
                else
                {
                    list.AddRange(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().getItemsByFashionCoat(fashionItem));
                }
            }
            else
            {
                HKDebug.Error("没有时装衣服 怎么显示.....", "HKDEBUG");
            }
        }
        else // 不是时装
        {

            postionList.Add(2);
            postionList.Add(3);
            postionList.Add(4);
            postionList.Add(5);
            postionList.Add(6);

            for (int i = 0; i < postions.Count; i++)
            {
                int postion = postions[i];
                if (!HKItemDefine.IsInBody(postion)) continue;
                if (!postionList.Contains(postion)) continue;
                var _dataL = itemDatas[postion];
                list.Add(itemDatas[postion].itemModel);
                if (list.Count == postionList.Count) break;
            }
        }


        return list;
    }
    /// <summary>
    /// 获取角色装备
    /// </summary>
    public List<HKItemDataL> GetRoleEquip()
    {
        // Collects worn items of kind 10 whose equipment_position is one of equipPostions (1 to
        // 8). The body check uses the dictionary key, and the break stops at the first matching
        // slot so no item is added twice.
        List<HKItemDataL> datas = new List<HKItemDataL>();

        foreach (var item in itemDatas)
        {
            var model = item.Value.itemModel;
            if (model.kind != 10)
                continue;
            foreach (short pos in equipPostions)
            {
                if (!HKItemDefine.IsInBody(item.Key))
                    continue;
                if (model.equipment_position == pos)
                {
                    datas.Add(item.Value);
                    break;
                }
            }
        }

        return datas;
    }

    /// <summary>
    /// 获取符文
    /// </summary>
    public RoleItemRuneElement GetItemRuneRandom(int _spellId)
    {
        // Searches only worn equipment and returns the first piece whose runeId resolves to a rune
        // entry with this skill_id, paired with that item; returns null when none matches.
        var listItems = GetRoleEquip();
        if (listItems.Count > 0)
        {
            for (int i = 0; i < listItems.Count; i++)
            {
                HKItemDataL itemDataL = listItems[i];
                int itemRuneRandomId = itemDataL.runeId;
                ItemRuneRandom itemRuneRandom = HKSingletonMonoBehaviour<HKItemRunneRandomDataManager>.GetInstance().GetItemRuneRandomDataById(itemRuneRandomId);
                if (itemRuneRandom != null && itemRuneRandom.skill_id == _spellId)
                {
                    return new RoleItemRuneElement() { ItemRuneRandom = itemRuneRandom, itemDataL = itemDataL };
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Slot numbers that GetRoleEquip accepts.
    /// </summary>
    short[] equipPostions = { 1, 2, 3, 4, 5, 6, 7, 8 };
    public List<int> equipAvatarPos = new List<int>() { 1, 2, 3, 4, 5, 6, 9, 9, 11 };
    //武器，衣服，帽子，手套，鞋子，肩膀，法宝，戒指


    public List<HKItemDataL> getInBagEquipByEquipPostions(params short[] equipPostions)
    {
        List<HKItemDataL> ls = null;
        // The params array shadows the field equipPostions, so only the caller's slots count, and
        // passing none yields null. Values is copied to a list before iterating.
        foreach (var _itemDataL in itemDatas.Values.ToList())
        {
            var model = _itemDataL.itemModel;
            if (!model.IsEquip())
                continue;

            if (!HKItemDefine.IsInBag(_itemDataL.postion))
                continue;

            foreach (short pos in equipPostions)
            {
                if (model.equipment_position == pos)
                {
                    if (ls == null)
                        ls = new List<HKItemDataL>();

                    ls.Add(_itemDataL);
                    break;
                }
            }
        }
        // Null rather than an empty list when nothing matches.
        return ls;
    }

    public List<HKItemDataL> getInBagEquip()
    {
        // Returns every bag-held equipment piece regardless of slot, or null when there is none;
        // CheckBetterEquip_All_Tip and GetGrowupMaterials both test for that null.
        List<HKItemDataL> ls = null;
        foreach (var item in itemDatas)
        {
            var model = item.Value.itemModel;
            if (!model.IsEquip())
                continue;

            if (!HKItemDefine.IsInBag(item.Value.postion))
                continue;

            if (ls == null)
                ls = new List<HKItemDataL>();

            ls.Add(item.Value);
        }
        return ls;
    }

    public List<HKItemDataL> getEquipByEquipPostions(bool inBody, bool inBag, params short[] equipPostions)
    {
        List<HKItemDataL> ls = null;
        // With both flags false nothing can qualify, so null is returned at once.
        if (!inBody && !inBag)
            return null;
        foreach (var item in itemDatas)
        {
            var model = item.Value.itemModel;
            if (!model.IsEquip())
                continue;

            // The flags only exclude, so an item whose position is neither body nor bag passes
            // both checks. Example: inBody true and inBag false keeps worn pieces of the listed
            // slots.
            if (!inBody && HKItemDefine.IsInBody(item.Value.postion))
                continue;
            if (!inBag && HKItemDefine.IsInBag(item.Value.postion))
                continue;

            foreach (short pos in equipPostions)
            {
                if (model.equipment_position == pos)
                {
                    if (ls == null)
                        ls = new List<HKItemDataL>();

                    ls.Add(item.Value);
                    break;
                }
            }
        }
        return ls;
    }

    public List<HKItemDataL> getInBudyEquips()
    {
        // Unlike the bag queries, this always returns a list, empty when nothing is worn, and it
        // includes every kind, not only equipment.
        List<HKItemDataL> ls = new List<HKItemDataL>();
        foreach (var item in itemDatas)
        {
            var model = item.Value.itemModel;
            if (HKItemDefine.IsInBody(item.Value.postion))
            {
                ls.Add(item.Value);
            }
        }
        return ls;
    }


    /// <summary>
    /// 获取对应类型的宝石  1头盔类 2武器类 3衣服类 4手套 5鞋子 6肩膀类 7项链类(以前的) 8护符类
    /// </summary>
    /// <param name="_position">装备的位置</param>
    /// <returns></returns>
    public List<HKItemDataL> getStoneByType(int _position)
    {
        // Only kind 4 items are stones, and each slot group accepts two child_kind values.
        // Example: position 2 or 3 accepts child_kind 5 or 6, while a position outside every case
        // yields an empty list.
        List<HKItemDataL> dataLs = new List<HKItemDataL>();
        foreach (var _dataL in itemDatas)
        {
            var _itemModel = _dataL.Value.itemModel;
            if (_itemModel.kind == 4)
            {
                switch (_position)
                {
                    case 1:
                    case 8:
                    case 9:
                        if (_itemModel.child_kind == 1 || _itemModel.child_kind == 2)
                            dataLs.Add(_dataL.Value);
                        break;
                    case 2:
                    case 3:
                        if (_itemModel.child_kind == 5 || _itemModel.child_kind == 6)
                            dataLs.Add(_dataL.Value);
                        break;
                    case 4:
                    case 5:
                    case 11:
                        if (_itemModel.child_kind == 3 || _itemModel.child_kind == 4)
                            dataLs.Add(_dataL.Value);
                        break;
                    case 6:
                    case 7:
                    case 10:
                        if (_itemModel.child_kind == 7 || _itemModel.child_kind == 8)
                            dataLs.Add(_dataL.Value);
                        break;
                }
            }
        }
        // The later OrderBy becomes the main key, so the result is sorted by child_kind ascending;
        // because LINQ ordering is stable, stones with equal child_kind keep the grade-descending
        // order from the first sort.
        dataLs = dataLs.OrderByDescending(l => l.grade).OrderBy(l => l.itemModel.child_kind).ToList();

        return dataLs;
    }

    /// <summary>
    /// Returns true only when the inlay module is open, the item has at least one hole with stone
    /// id 0, and some stored stone fits its equipment_position according to getStoneByType.
    /// </summary>
    public bool CanInlay(HKItemDataL data)
    {
        //功能未开启，还检查什么宝石镶嵌啊
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Inlay))
            return false;

        if (data == null)
            return false;

        int[] stones = data.StoneIds;
        if (stones.Length == 0)
            return false;


        //装备中是否有镶嵌空位
        int stoneId;
        List<int> indexList = new List<int>();
        // A stone id of 0 marks an empty hole; for the result, it only matters whether at least
        // one exists.
        for (int i = 0; i < stones.Length; i++)
        {
            stoneId = stones[i];
            if (stoneId == 0)//未镶嵌
            {
                indexList.Add(i);
            }
        }
        if (indexList.Count == 0)
        {
            return false;
        }

        //背包中是否有可镶嵌的宝石
        List<HKItemDataL> stoneDatas = new List<HKItemDataL>();
        stoneDatas = getStoneByType(data.itemModel.equipment_position);
        if (stoneDatas.Count == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 获取可培养材料列表
    /// </summary>
    /// <param name="lockItemList">已经锁定的材料</param>
    public List<HKItemDataL> GetGrowupMaterials(List<HKItemDataL> lockItemList = null)
    {

        List<HKItemDataL> itemList = getInBagEquip();


        if (itemList == null)
            itemList = new List<HKItemDataL>();
        //如果功能未开启，材料就算不符合条件也默认了，然后返回无结果
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Growup))
        {
            // Every early exit returns a fresh empty list, so callers never receive null.
            return new List<HKItemDataL>();
        }




        if (itemList.Count == 0)
        {
            return new List<HKItemDataL>();
        }

        //过滤锁定的物品
        HKItemDataL itemDataL;
        // Each locked item removes at most one occurrence, found with List.Contains and IndexOf.
        if (lockItemList != null && lockItemList.Count > 0)
        {
            for (int i = 0; i < lockItemList.Count; i++)
            {
                itemDataL = lockItemList[i];
                if (itemList.Contains(itemDataL))
                {
                    itemList.RemoveAt(itemList.IndexOf(itemDataL));
                }
            }
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            itemDataL = itemList[i];
            if (!CheckMaterial(itemDataL))
            {
                itemList.RemoveAt(i);
                // Stepping i back after RemoveAt keeps the element that shifted into index i from
                // being skipped.
                i--;
            }
        }

        return itemList;
    }

    /// <summary>
    /// 检查物品是否可用于培养材料
    /// </summary>
    private bool CheckMaterial(HKItemDataL _data)
    {
        // 戒指和护符不能作为材料
        if (_data.itemModel.equipment_position == 7
            || _data.itemModel.equipment_position == 8)
            return false;

        // 超过角色当前等级
        if (_data.itemModel.grade_limit > HKSpriteManager.GetInstance().Hero.Data.level)
            return false;

        // 已经培养3次
        if (_data.grade >= 4)
            return false;
        // 已经镶嵌宝石
        for (int i = 0; i < _data.StoneIds.Length; i++)
        {
            if (_data.StoneIds[i] != 0)
                return false;
        }

        return true;
    }

    public List<HKItemDataL> getNotEquipItems()
    {
        // Null when every stored item is equipment.
        List<HKItemDataL> ls = null;
        foreach (var item in itemDatas)
        {
            var model = item.Value.itemModel;
            if (!model.IsEquip())//非装备
            {
                if (ls == null)
                    ls = new List<HKItemDataL>();
                ls.Add(item.Value);
            }
        }
        return ls;
    }

    /// <summary>
    /// Returns null when the position is empty; IsBetter uses this lookup to find the worn piece
    /// for a slot.
    /// </summary>
    public HKItemDataL getItemByPostion(int postion)
    {
        HKItemDataL dataL;
        if (itemDatas.TryGetValue(postion, out dataL))
        {
            return dataL;
        }
        return null;
    }



    /// <summary>
    /// Sends the request only when the source position exists locally. A destPostion of 0 is passed
    /// unchanged, and both positions are narrowed to short.
    /// </summary>
    public void reqUpdatePostion(int srcPostion, int destPostion = 0)
    {
        HKItemDataL _hkItemDataL;
        if (itemDatas.TryGetValue(srcPostion, out _hkItemDataL))
        {
            HKDebug.Log("点击了" + _hkItemDataL.itemModel.name_i18n, "g", "HKDEBUG");
            HKRequestManager.getInstance().reqUpdatePostionItem((short)srcPostion, (short)destPostion);
        }
    }

    /// <summary>
    /// Unlike reqStrengthen, a missing position is ignored here without a log.
    /// </summary>
    public void reqSaleItem(short postion, short num = 1)
    {
        HKItemDataL item;
        if (itemDatas.TryGetValue(postion, out item))
        {
            HKDebug.Log("出售装备:" + item.itemModel.name_i18n, "g", "HKDEBUG");
            HKRequestManager.getInstance().reqSaleItem(postion, num);
        }
    }

    public void reqUseItem(short position, short num = 1)
    {
        HKItemDataL item;
        if (itemDatas.TryGetValue(position, out item))
        {
            HKDebug.Log("使用道具:" + item.itemModel.name_i18n, "g", "HKDEBUG");
            HKRequestManager.getInstance().reqUseItem(position, num);
        }
    }

    /// <summary>
    /// Only the main item's position is checked; otherPostions are forwarded without a local check.
    /// </summary>
    public void reqStrengthen(short postion, List<short> otherPostions)
    {
        HKItemDataL item;
        if (!itemDatas.TryGetValue(postion, out item))
        {
            HKDebug.Log("强化的物品不存在!!", "g", "HKDEBUG");
            return;
        }
        HKRequestManager.getInstance().reqStrengthenItem(postion, otherPostions);
    }

    /// <summary>
    /// Both the equipment and the stone must be present locally. The variable item is reused for
    /// the second lookup, since only the existence checks matter.
    /// </summary>
    public void reqStoneAdd(short equipPostion, byte holePostion, short stonePostion)
    {
        HKItemDataL item;
        if (!itemDatas.TryGetValue(equipPostion, out item))
        {
            HKDebug.Log("要镶嵌的装备不存在", "g", "HKDEBUG");
            return;
        }
        if (!itemDatas.TryGetValue(stonePostion, out item))
        {
            HKDebug.Log("镶嵌的宝石不存在", "g", "HKDEBUG");
            return;
        }

        HKRequestManager.getInstance().reqStoneItem_Add(equipPostion, holePostion, stonePostion);
    }

    /// <summary>
    /// Only the equipment position is checked; the hole index is sent as given.
    /// </summary>
    public void reqStoneDelete(short equipPostion, byte holePostion)
    {
        HKItemDataL item;
        if (!itemDatas.TryGetValue(equipPostion, out item))
        {
            HKDebug.Log("要镶嵌的装备不存在", "g", "HKDEBUG");
            return;
        }

        HKRequestManager.getInstance().reqStoneItem_Del(equipPostion, holePostion);
    }

    /// <summary>
    /// Collects worn kind-10 pieces of one suit, keyed by postion; GetSuitProperty compares the
    /// count of this dictionary with the suit thresholds.
    /// </summary>
    public Dictionary<int, HKItemDataL> GetSuitEquipInBody(int suitGroup, int suitId)
    {
        List<HKItemDataL> ls = itemDatas.Values.ToList();
        Dictionary<int, HKItemDataL> suitDic = new Dictionary<int, HKItemDataL>();
        for (int i = 0; i < ls.Count; i++)
        {
            HKItemDataL itemDatal = ls[i];
            if (itemDatal.itemModel.kind != 10)
                continue;
            if (HKItemDefine.IsInBody(itemDatal.postion)
                && itemDatal.SuitId == suitId
                && itemDatal.itemModel.item_suit_group == suitGroup)
                suitDic.Add(itemDatal.postion, itemDatal);
        }

        return suitDic;
    }

    /// <summary>
    /// 获取符合的套装属性
    /// </summary>
    /// <returns></returns>
    public List<int> GetSuitProperty()
    {
        // For each item that belongs to a suit, whether worn or in the bag, counts the worn pieces
        // of that suit and adds each reached threshold's property id once. Example: with
        // thresholds 2 and 4 and 3 pieces worn, only add_pro_id_one is added.
        List<HKItemDataL> ls = itemDatas.Values.ToList();
        List<int> proAttribute = new List<int>();
        List<int> equipDicByGId = new List<int>();
        for (int i = 0; i < ls.Count; i++)
        {
            HKItemDataL itemDatal = ls[i];
            // A SuitId or item_suit_group of 0 means the item belongs to no suit.
            if (itemDatal.SuitId == 0 || itemDatal.itemModel.item_suit_group == 0)
                continue;
            if (equipDicByGId.Contains(itemDatal.SuitId))
                continue;
            Dictionary<int, HKItemDataL> itemDatalDic = GetSuitEquipInBody(itemDatal.itemModel.item_suit_group, itemDatal.SuitId);
            // proAttribute.Contains keeps the ids unique even when several items of the same suit
            // are visited.
            if (itemDatalDic.Count >= itemDatal.SuitModel.pro_act_num_one && !proAttribute.Contains(itemDatal.SuitModel.add_pro_id_one))
            {
                proAttribute.Add(itemDatal.SuitModel.add_pro_id_one);
            }
            if (itemDatalDic.Count >= itemDatal.SuitModel.pro_act_num_two && !proAttribute.Contains(itemDatal.SuitModel.add_pro_id_two))
            {
                proAttribute.Add(itemDatal.SuitModel.add_pro_id_two);
            }
            if (itemDatalDic.Count >= itemDatal.SuitModel.pro_act_num_three && !proAttribute.Contains(itemDatal.SuitModel.add_pro_id_three))
            {
                proAttribute.Add(itemDatal.SuitModel.add_pro_id_three);
            }
            if (itemDatalDic.Count >= itemDatal.SuitModel.pro_act_num_four && !proAttribute.Contains(itemDatal.SuitModel.add_pro_id_four))
            {
                proAttribute.Add(itemDatal.SuitModel.add_pro_id_four);
            }
        }

        return proAttribute;
    }

    public int GetSurplusNum()
    {
        // The shorts are promoted to int before subtracting. Example: maxNum 60 and canUseNum 45
        // give 15.
        return maxNum - canUseNum;
    }

    public int GetFashionSurplusNum()
    {
        return fashion_maxNum - fashion_canUseNum;
    }

    /// <summary>
    /// 角色装备培养等级总和
    /// </summary>
    /// <returns></returns>
    public int GetBodyAllEquipStrengthenLevel()
    {
        // Sums strengthenGrade over worn items, skipping kind 18.
        int level = 0;
        List<HKItemDataL> ls = getInBudyEquips();
        for (int i = 0; i < ls.Count; i++)
        {
            HKItemDataL itemDatal = ls[i];
            if (itemDatal.itemModel.kind == 18)
                continue;
            level += itemDatal.strengthenGrade;
        }

        return level;
    }

    /// <summary>
    /// 角色装备培养等级最小值
    /// </summary>
    /// <returns></returns>
    public int GetBodyEquipStrengthenLevel_Min()
    {
        List<HKItemDataL> ls = getInBudyEquips();
        // A level of -1 means no grade has been seen yet; the first counted item sets it.
        int level = -1;
        int equipCount = 0;
        for (int i = 0; i < ls.Count; i++)
        {
            HKItemDataL itemDatal = ls[i];
            if (itemDatal.itemModel.kind == 18)
                continue;
            if (level == -1)
                level = itemDatal.strengthenGrade;
            else if (level > itemDatal.strengthenGrade)
                level = itemDatal.strengthenGrade;
            equipCount++;
        }
        // Fewer than 8 counted pieces returns 0, so a minimum is reported only for a full set.
        // Example: eight worn pieces with grades 3 to 10 give 3, while seven pieces give 0.
        if (equipCount < 8)
            return 0;
        return level;
    }

    /// <summary>
    /// 装备宝石总等级
    /// </summary>
    /// <returns></returns>
    public int GetTotalEquipGemLevel()
    {
        // Adds GetEquipGemLevel for every worn item, whatever its kind.
        List<HKItemDataL> ls = getInBudyEquips();
        int level = 0;
        for (int i = 0; i < ls.Count; i++)
        {
            HKItemDataL itemDatal = ls[i];
            level += GetEquipGemLevel(itemDatal);
        }

        return level;
    }

    /// <summary>
    /// Each non-zero stone id is resolved to its item definition and that definition's grade is
    /// added; ids without a definition add nothing. Example: stones of grade 2 and 3 plus one empty
    /// hole give 5.
    /// </summary>
    public int GetEquipGemLevel(HKItemDataL _dataL)
    {
        int[] stones = _dataL.StoneIds;
        HKItemDataBase itemDatal;
        int level = 0;
        for (int j = 0; j < stones.Length; j++)
        {
            if (stones[j] != 0)
            {
                itemDatal = HKItemDataManager.GetInstance().GetItemDataById(stones[j]);
                if (itemDatal != null)
                    level += itemDatal.grade ;
            }
        }
        return level;
    }
}

/// <summary>
/// Result of GetItemRuneRandom: the matched rune entry together with the worn item that carries it.
/// </summary>
public class RoleItemRuneElement
{
    public ItemRuneRandom ItemRuneRandom;
    public HKItemDataL itemDataL;
}
//--------------------------------------------------------------------------------------------------


public class HKStrengthenModelDataManager : HKSingletonMonoBehaviour<HKStrengthenModelDataManager>
{

    /// <summary>
    /// Rows of the suit_strengthen_add_property table, grouped under a key of the form
    /// type_itemModelId, with each list kept in ascending level_limit order.
    /// </summary>
    private Dictionary<string, List<HKTableStrengthenItem>> Datas = new Dictionary<string, List<HKTableStrengthenItem>>();
    /// <summary>
    /// Reads the table through HKResLoad first and falls back to Resources under DataBaseTables.
    /// Datas is not cleared, so a second call appends the rows again. The callback runs only after
    /// grouping, so GetModelList gives meaningful results once it has fired.
    /// </summary>
    public void LoadData(Action _loadEndEvent)
    {

        HKTableStrengthenModel pCommonTableProperty = (HKTableStrengthenModel)HKResLoad.GetInstance().LoadConfig("suit_strengthen_add_property");
        if (pCommonTableProperty == null)
        {
            pCommonTableProperty = Resources.Load<HKTableStrengthenModel>("DataBaseTables/suit_strengthen_add_property");
        }
        if (pCommonTableProperty.Datas.Count > 0)//属性表解析
        {
            System.Text.StringBuilder sb = null;
            for (int i = 0; i < pCommonTableProperty.Datas.Count; i++)
            {
                HKTableStrengthenItem Item = pCommonTableProperty.Datas[i];
                if (Item == null) continue;

                int type = Item.type;
                int itemModelId = Item.item_model_id;
                string sType = null;

                // Example: type 1 with item_model_id 2001 gives the key 1_2001, the same key that
                // GetModelList builds.
                sb = new System.Text.StringBuilder();
                sb.Append(type);
                sb.Append("_");
                sb.Append(itemModelId);
                sType = sb.ToString();

                if (string.IsNullOrEmpty(sType)) continue;
                List<HKTableStrengthenItem> list = null;
                if (!Datas.TryGetValue(sType, out list))
                {
                    list = new List<HKTableStrengthenItem>();
                    Datas.Add(sType, list);
                }
                list.Add(Item);
                // Sorting after each add keeps the list ordered by level_limit at every step.
                list.Sort((_one, _other) =>
                {
                    return _one.level_limit.CompareTo(_other.level_limit);
                });

            }
        }



        HKDebug.Log("temp models = " + Datas.Count, "g", "HKDEBUG");
        if (_loadEndEvent != null)
            _loadEndEvent();

    }

    /// <summary>
    ///获取对应强化模板
    /// </summary>
    /// <param name="_type">1装备2人物</param>
    /// <param name="_itemModelId">装备MODELID</param>
    /// <returns></returns>
    public List<HKTableStrengthenItem> GetModelList(int _type, int _itemModelId)
    {
        // Builds the same type_itemModelId key as LoadData and returns the stored list itself, or
        // null when no rows exist for that pair.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(_type);
        sb.Append("_");
        sb.Append(_itemModelId);
        string s_type = sb.ToString();
        if (string.IsNullOrEmpty(s_type))
            return null;

        List<HKTableStrengthenItem> list = null;
        if (Datas.TryGetValue(s_type, out list))
            return list;

        return list;
    }

}
