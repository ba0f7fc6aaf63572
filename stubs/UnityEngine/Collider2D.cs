// Stand-in for Unity's engine: Collider2D (written from its callers in src/).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
