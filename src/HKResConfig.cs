/// <summary>
/// 资源配置：Resources 下配置表的路径
/// </summary>
public class HKResConfig
{
    /// <summary>
    /// 任务表 (task)
    /// </summary>
    public const string TableTask = "DataBaseTables/task";
}
