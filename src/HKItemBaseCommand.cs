/*
 * Reads item records off the current network message in a fixed field order and turns them into
 * HKItemDataL objects. parseItemData reads a count and calls parseOneItemData that many times.
 * Each item reads its magic and strengthen properties through parseProperty, then fills static
 * fields from the item config and strengthen tables. All reads pull from the shared
 * HKNetWorkMessageBack stream, so calls must follow the wire order exactly.
 */
using System.Collections.Generic;
using HKNetCore;

/// <summary>
/// 物品消息的公共解析
/// 一个物品: int 物品id, int 配置id, short 位置, short 数量, byte 强化等级, string 宝石id(以 ';' 分隔),
/// byte 魔法属性数 × (byte 属性, 值按属性的值类型: 1 int, 2 long, 其他 float), byte 强化增加的属性数 × (同魔法属性)
/// </summary>
public class HKItemBaseCommand
{
    /// <summary>
    /// 物品列表: short 数量, 然后逐个物品
    /// </summary>
    public static List<HKItemDataL> parseItemData()
    {
        int count = HKNetWorkMessageBack.ReadShort();
        List<HKItemDataL> items = new List<HKItemDataL>(count);
        for (int i = 0; i < count; i++)
        {
            // Items are read back to back with no length prefix, so one misread field shifts every
            // later item.
            items.Add(parseOneItemData());
        }
        return items;
    }

    public static HKItemDataL parseOneItemData()
    {
        HKItemDataL item = new HKItemDataL();
        item.itemid = HKNetWorkMessageBack.ReadInt();
        item.itemModelId = HKNetWorkMessageBack.ReadInt();
        item.postion = HKNetWorkMessageBack.ReadShort();
        item.num = HKNetWorkMessageBack.ReadShort();
        item.strengthenGrade = HKNetWorkMessageBack.ReadByte();
        // The stone string is read here to keep wire order but is parsed only after the config
        // lookup.
        string stones = HKNetWorkMessageBack.ReadString();
        int magics = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < magics; i++)
        {
            item.magicElementList.Add(parseProperty());
        }
        item.strengthenAddProperty = new List<HKProperty>();
        int strengthens = HKNetWorkMessageBack.ReadByte();
        for (int i = 0; i < strengthens; i++)
        {
            item.strengthenAddProperty.Add(parseProperty());
        }
        // If the config id is unknown, grade, base property, price, power and the strengthen
        // limits keep their defaults.
        item.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.itemModelId);
        if (item.itemModel != null)
        {
            item.grade = (byte)item.itemModel.grade;
            item.baseProperty = item.itemModel.baseProperty;
            item.saleMoney = item.itemModel.sale_price;
            item.capacity = item.itemModel.power;
            //强化上限与下一级所需经验, 按物品等级和品质查表
            item.maxStrengthenLevel = HKSingletonMonoBehaviour<HKItemStrengthenGradeLimitDataManager>.GetInstance().GetGradeExpByIdAndItemGrade(item.itemModel.grade_limit, item.grade);
            item.nextLevelStrenthenExp = HKSingletonMonoBehaviour<HKItemStrengthenUpGradeDataManager>.GetInstance().GetGradeExpByLevelAndStrengthLevel(item.itemModel.grade_limit, item.strengthenGrade, item.grade);
        }
        //解析宝石, 不是数字的跳过
        if (!string.IsNullOrEmpty(stones))
        {
            List<int> stoneIds = new List<int>();
            // Example: "12;x;;34" gives StoneIds [12, 34]; an empty or null string leaves StoneIds
            // unset.
            foreach (string stone in stones.Split(';'))
            {
                int stoneId;
                if (int.TryParse(stone, out stoneId))
                {
                    stoneIds.Add(stoneId);
                }
            }
            item.StoneIds = stoneIds.ToArray();
        }
        return item;
    }

    /// <summary>
    /// 一个属性: byte 属性, 值按属性的值类型: 1 int, 2 long, 其他 float
    /// </summary>
    private static HKProperty parseProperty()
    {
        HKProperty property = new HKProperty();
        property.propertyKey = HKNetWorkMessageBack.ReadByte();
        // The value type must be looked up before reading, since it decides which reader runs and
        // so how much of the stream the value takes.
        int valueType = HKSpritePropertyDefine.GetPropertyType(property.propertyKey).ValueType;
        if (valueType == 1)
        {
            property.int_value = HKNetWorkMessageBack.ReadInt();
        }
        else if (valueType == 2)
        {
            property.long_value = HKNetWorkMessageBack.ReadLong();
        }
        else
        {
            property.float_value = HKNetWorkMessageBack.ReadFloat();
        }
        return property;
    }
}
