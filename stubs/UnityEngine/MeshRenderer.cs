// Stand-in for Unity's engine: MeshRenderer (written from its callers in src/).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
