// Stand-in for Unity's engine: Keyframe (written from its callers in src/).
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        // Flat tangents, so a curve eases in and out of each key.
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }
    }
}
