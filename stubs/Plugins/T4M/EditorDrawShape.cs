// Stand-in for the T4M plugin: EditorDrawShape, the shape of an editor handle (written from its callers in src/).
namespace UnityT4M.Attribute
{
    public enum EditorDrawShape
    {
        ArcCone
    }
}
