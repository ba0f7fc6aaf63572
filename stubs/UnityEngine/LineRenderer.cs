// Stand-in for Unity's engine: LineRenderer (written from its callers in src/). Draws nothing.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        public bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count)
        {
        }

        public void SetPosition(int index, Vector3 position)
        {
        }

        public void SetWidth(float start, float end)
        {
        }

        public void SetColors(Color start, Color end)
        {
        }
    }
}
