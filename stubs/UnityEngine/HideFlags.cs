// Stand-in for Unity's engine: HideFlags (written from its callers in src/).
namespace UnityEngine
{
    [System.Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideAndDontSave = 61
    }
}
