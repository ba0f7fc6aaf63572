// Stand-in for Unity's engine: Gizmos (written from its callers in src/). Nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
