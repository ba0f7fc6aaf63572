// Stand-in for Unity's engine: TrailRenderer (written from its callers in src/).
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
    }
}
