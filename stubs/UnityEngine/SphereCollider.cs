// Stand-in for Unity's engine: SphereCollider (written from its callers in src/).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
    }
}
