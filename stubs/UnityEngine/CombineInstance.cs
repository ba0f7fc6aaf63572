// Stand-in for Unity's engine: CombineInstance (written from its callers in src/).
namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
    }
}
