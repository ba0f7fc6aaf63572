// Stand-in for Unity's engine: FontStyle (written from its callers in src/).
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold
    }
}
