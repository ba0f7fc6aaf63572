// Stand-in for Unity's engine: MeshFilter (written from its callers in src/).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
