// Stand-in for Unity's engine: SleepTimeout (written from its callers in src/).
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
