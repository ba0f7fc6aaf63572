// Stand-in for Unity's engine: HideFlags (written from its callers in src/).
namespace UnityEngine
{
    [System.Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1,
        HideAndDontSave = 61
    }
}
