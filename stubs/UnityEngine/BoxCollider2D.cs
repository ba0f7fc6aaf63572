// Stand-in for Unity's engine: BoxCollider2D (written from its callers in src/).
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 center { get; set; }
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }
}
