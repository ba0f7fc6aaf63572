// 字符串扩展: "需要{0}".fmt(x) 即 string.Format
public static class HKStringExtensions
{
    public static string fmt(this string format, params object[] args)
    {
        return string.Format(format, args);
    }
}
