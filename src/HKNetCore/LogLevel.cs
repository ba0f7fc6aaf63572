namespace HKNetCore
{
    /// <summary>
    /// 网络层日志等级
    /// </summary>
    public enum LogLevel
    {
        WARN,
    }
}
