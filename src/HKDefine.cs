/// <summary>
/// 场景名定义
/// </summary>
public class HKDefine
{
    /// <summary>
    /// Same string HKEventSystem compares against before refreshing the dungeon progress bar.
    /// </summary>
    public const string Scene_HKScene_Login = "HKScene_Login";
    public const string Scene_HKScene_Dungeon = "HKScene_Dungeon";
}
