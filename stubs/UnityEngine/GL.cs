// Stand-in for Unity's engine: GL (written from its callers in src/). Nothing is drawn.
namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void Begin(int mode)
        {
        }

        public static void End()
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }
    }
}
