// Stand-in for Unity's engine: the ContextMenu attribute, an editor menu item (written from its callers in src/).
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class ContextMenu : System.Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
