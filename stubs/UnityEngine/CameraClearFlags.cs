// Stand-in for Unity's engine: CameraClearFlags (written from its callers in src/).
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3
    }
}
