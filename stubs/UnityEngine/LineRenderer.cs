// Stand-in for Unity's engine: LineRenderer (written from its callers in src/). Keeps its points, widths and colours.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];
        private float _startWidth = 1f, _endWidth = 1f;
        private Color _startColor = Color.white, _endColor = Color.white;

        public bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref _positions, Mathf.Max(0, count));
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
            _startWidth = start;
            _endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            _startColor = start;
            _endColor = end;
        }
    }
}
