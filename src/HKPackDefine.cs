using UnityEngine;

/// <summary>
/// Shared enums for the equipment crafting and inlay screens.
/// </summary>
public class HKPackDefine
{
    public HKPackDefine()
    {
    }

    /// <summary>
    /// 制作UI界面的按钮枚举
    /// </summary>
    public enum FunBtn
    {
        InlayBtn,       //镶嵌
        CancelBtn,      //卸载
        MaterialReadyBtn,   //材料制作准备
        SmeltingEquipReadyBtn, //熔炼装备准备
    }

    /// <summary>
    /// UI界面样式枚举
    /// </summary>
    public enum Style
    {
        Equip, //骑士黎瑟装备
        Growup_Equip, //成长装备强化界面
        Growup_Materials,   //成长材料
        Inlay_Equip,//镶嵌装备
        Inlay_Stone,//镶嵌宝石
        StoneMake,//石头制作界面
        SkillStone,//技能行玉
        Smelting,//熔炼成长材料
        MakeSuit//成套装备
    };
}
