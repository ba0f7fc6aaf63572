// Stand-in for Unity's engine: SkinnedMeshRenderer (written from its callers in src/).
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }
}
