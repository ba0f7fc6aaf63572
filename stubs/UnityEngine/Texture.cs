// Stand-in for Unity's engine: Texture (written from its callers in src/).
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }
}
