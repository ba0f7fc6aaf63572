/// <summary>
/// 锻造界面定义
/// </summary>
public class HKForgeDefine
{
    /// <summary>
    /// 锻造子界面 (HKForgeWindow.SubUI): 从角色界面的时装进来为 2, 与事件 1067 的最后一个参数一致
    /// </summary>
    public enum ForgeSubUI_Style
    {
        ForgeSubUI_PlayerEquip = 2,
    }
}
