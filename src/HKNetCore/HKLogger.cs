namespace HKNetCore
{
    /// <summary>
    /// 网络层日志: 低于 level 的日志不输出, 输出走 HKDebug
    /// </summary>
    public static class HKLogger
    {
        public static LogLevel level = LogLevel.WARN;

        public static void Warn(string _message)
        {
            if (level <= LogLevel.WARN)
            {
                HKDebug.Warring(_message, "NET");
            }
        }
    }
}
