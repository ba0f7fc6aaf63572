// Stand-in for Unity's engine: Rect (written from its callers in src/).
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        // Setting an edge moves that edge only; the opposite edge stays.
        public float xMin
        {
            get => x;
            set
            {
                width += x - value;
                x = value;
            }
        }

        public float yMin
        {
            get => y;
            set
            {
                height += y - value;
                y = value;
            }
        }

        public float xMax
        {
            get => x + width;
            set => width = value - x;
        }

        public float yMax
        {
            get => y + height;
            set => height = value - y;
        }

        public override string ToString() => string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }
}
