// Stand-in for Unity's engine: Resolution (written from its callers in src/).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
