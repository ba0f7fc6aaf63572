// Stand-in for Unity's engine: QualitySettings (written from its callers in src/).
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
        }
    }
}
