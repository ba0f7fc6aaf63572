// Stand-in for Unity's engine: MeshCollider (written from its callers in src/). Without a mesh it is a unit box.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
    }
}
