// Stand-in for Unity's engine: Font (written from its callers in src/). No glyphs are rasterised.
namespace UnityEngine
{
    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters)
        {
        }
    }
}
