/*
 * Shared enums and lookup tables for the QueRomit mode, plus two small data holders: a trigger
 * node that pairs a board index with a trigger id, and a reward bundle of items, experience and
 * coins.
 */
using System.Collections.Generic;

public class QueRomitDefine
{
    /// <summary>
    /// Each member has an explicit underlying number that does not follow declaration order, so
    /// casts to and from int depend on these numbers.
    /// </summary>
    public enum QRColorType
    {
        White = 5,
        Red = 1,
        Yellow = 4,
        Blue = 2,
        Green = 3,
        TrongGuan = 6,
    }

    /// <summary>
    /// Both tables have an entry for each of the six color types, so indexing them with any defined
    /// value finds an entry.
    /// </summary>
    public static readonly Dictionary<QRColorType, string> ColorNameDict = new Dictionary<QRColorType, string>() {
        { QRColorType.White, "不用显示" },
        { QRColorType.Red, "除灵事件" },
        { QRColorType.Yellow, "稀有事件" },
        { QRColorType.Blue, "挑战事件" },
        { QRColorType.Green, "奖励事件" },
        { QRColorType.TrongGuan, "前往下一层" },
    };

    public static readonly Dictionary<QRColorType, string> ColorEffectDict = new Dictionary<QRColorType, string>(){
        { QRColorType.White, "FX/EVN/COM/FX_Evn_C1S4_Item_Dizuo_Bai" },
        { QRColorType.Red, "FX/EVN/COM/FX_Evn_C1S4_Item_Dizuo_Hong" },
        { QRColorType.Yellow, "FX/EVN/COM/FX_Evn_C1S4_Item_Dizuo_Huang" },
        { QRColorType.Blue, "FX/EVN/COM/FX_Evn_C1S4_Item_Dizuo_Lan" },
        { QRColorType.Green, "FX/EVN/COM/FX_Evn_C1S4_Item_Dizuo_Lv" },
        { QRColorType.TrongGuan, "FX/EVN/COM/FX_Evn_C1S4_Item_Dizuo_Huang" },
    };

    public enum QRGamblingType
    {
        None = 0,
        Large = 2,
        Small = 1,
    }

    public enum QRLogicTriggerType
    {
        None = 0,
        ClearMonster = 1,
        DropCoin = 2,
        EndBox = 3,
        SaveInWizard = 4,
        PieceBack = 5,
        AddDiceNum = 6,
        PieceForword = 7,
        Goblin = 8,
        HeroImage = 9,
    }
}

public class QueRomitTriggerNode
{
    public int Index;
    public int TriggerId;
}

/// <summary>
/// A new instance starts with an empty item list and zero experience and coins.
/// </summary>
public class HKQueRomitRewardItem
{
    public List<HKItemDataL> Items = new List<HKItemDataL>();
    public int Exp = 0;
    public int Coin = 0;
}
