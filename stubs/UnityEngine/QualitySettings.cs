// Stand-in for Unity's engine: QualitySettings (written from its callers in src/).
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int _level = 2;

        public static void SetQualityLevel(int index)
        {
            _level = index;
        }
    }
}
