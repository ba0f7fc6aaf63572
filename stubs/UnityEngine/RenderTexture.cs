// Stand-in for Unity's engine: RenderTexture (written from its callers in src/). Nothing is drawn into it.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
    }
}
