// Stand-in for Unity's engine: AudioClip (written from its callers in src/). No sound is decoded or played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
