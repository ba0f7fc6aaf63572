/*
 * Holds one owned item: its table model, slot, count, quality, strengthening and rune state, gems,
 * properties, suit data and a countdown for time-limited items. Setting SuitId looks up the suit
 * row and its four suit property rows from the two suit managers, so those managers must be loaded
 * first or all five models stay null. Setting Validity records the current game time so that
 * GetRealTime can count down locally between server updates. Sorting through IComparable uses the
 * static sortType, shared by every instance, to choose between capacity order and the model's
 * grade_limit order.
 */
using System;
using System.Collections.Generic;

//==========================
// 这是物品在 Near self 的API
//==========================
public class HKItemDataL : IComparable
{
    public int itemid = 0;
    public int itemModelId = 0;
    public short postion = 0;
    public int num = 0;
    public byte grade = 0;//1-6
    public int capacity = 0;
    public int strengthenGrade = 0;
    public int strengthenExp = 0;//当前强化经验点
    public int nextLevelStrenthenExp = 0;
    public int maxStrengthenLevel = 0;
    public int saleMoney = 0;//出售获得星尘
    //--------------
    public HKItemDataBase itemModel = null;// 将两个弃用的字段用model赋值法
   public int[] StoneIds = new int[0];
   public int runeId = 0;
    public int runeLevel = 0;
    public int runeOdds = 0;//物品额外概率值
    public List<HKProperty> strengthenAddProperty; // 强化增加的属性，此处存储是为了与强化等级耦合解耦
    public List<HKProperty> baseProperty; //物品有自身的属性
    public List<HKProperty> magicElementList = new List<HKProperty>();//附魔元素
    public bool isSelected = false;
    ////////////////////////////////分割线



    public static SortType sortType = SortType.capacity;

    public suit_table SuitModel = null;
    public item_suit_property SuitPropertyModel1 = null;
    public item_suit_property SuitPropertyModel2 = null;
    public item_suit_property SuitPropertyModel3 = null;
    public item_suit_property SuitPropertyModel4 = null;

    private int suitId = 0;
    public int SuitId
    {
        get { return suitId; }
        // A suit id with no row clears all four property models, so property data from an earlier
        // suit id is never left behind.
        set
        {
            suitId = value;
            SuitModel = HKItemSuitDataBaseManager.GetInstance().GetSuitTable(suitId);
            if (SuitModel != null)
            {
                SuitPropertyModel1 = HKItemSuitPropertyDataManager.GetInstance().GetItemSuitProperty(SuitModel.add_pro_id_one);
                SuitPropertyModel2 = HKItemSuitPropertyDataManager.GetInstance().GetItemSuitProperty(SuitModel.add_pro_id_two);
                SuitPropertyModel3 = HKItemSuitPropertyDataManager.GetInstance().GetItemSuitProperty(SuitModel.add_pro_id_three);
                SuitPropertyModel4 = HKItemSuitPropertyDataManager.GetInstance().GetItemSuitProperty(SuitModel.add_pro_id_four);
            }
            else
            {
                SuitPropertyModel1 = null;
                SuitPropertyModel2 = null;
                SuitPropertyModel3 = null;
                SuitPropertyModel4 = null;
            }            
        }
    }

    private int validity;//有时间限制的物品 剩余有效时间 服务器同步客户端倒计时 （秒为单位）
    public int Validity
    {
        get { return validity; }
        set
        {
            validity = value;
            validity_mark = UnityEngine.Time.time;
        }
    }
    public float validity_mark = 0;
    
    /// <summary>
    /// Subtracts the game seconds passed since Validity was last set. For example, if Validity is
    /// set to 600 at Time.time 100, then at Time.time 160 this returns 540. Nothing clamps the
    /// result, so it goes negative once the time runs out.
    /// </summary>
    public float GetRealTime()
    {
        return validity - (UnityEngine.Time.time - validity_mark);
    }

    public DateTime _validityDate = new DateTime();//有时间限制的物品 有效时间点
    public DateTime ValidityDate
    {
        get { return _validityDate; }
        set
        {
            _validityDate = value;
        }
    }

    public void clear()
    {
        itemModel = null;
    }

    public int CompareTo(object obj)
    {
        HKItemDataL tmpData = obj as HKItemDataL;
        if (sortType == SortType.capacity)
        {
            return CapacityCompareTo(tmpData);
        }
        else
        {
            return levelCompareTo(tmpData);
        }
    }

    /// <summary>
    /// Puts higher capacity first: capacity 50 against 30 returns -1, so a sort places the 50 item
    /// ahead.
    /// </summary>
    public int CapacityCompareTo(HKItemDataL tmpData)
    {
        if (capacity == tmpData.capacity)
        {
            return 0;
        }
        else if (capacity > tmpData.capacity)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Runs opposite to the capacity order: a lower grade_limit sorts first. Both items need a
    /// non-null itemModel.
    /// </summary>
    public int levelCompareTo(HKItemDataL tmpData)
    {
        if (itemModel.grade_limit == tmpData.itemModel.grade_limit)
        {
            return 0;
        }
        else if (itemModel.grade_limit > tmpData.itemModel.grade_limit)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    //可以熔炼
    public bool CanSmelting()
    {
        // Since grade runs from 1 to 6, only equipment of grade 4, 5 or 6 can be smelted.
        if (itemModel.kind == HKItemDefine.ItemKind.Equip && grade > 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool CanMakeSuit()
    {
        // Needs grade 5 or 6 and a model grade_limit of at least the game's minimum refine level.
        return itemModel.grade_limit >= HKGameParam.equip_refine_level_min && grade > 4;
    }
}
