// Stand-in for Unity's engine: ParticleSystem (written from its callers in src/). Keeps its settings; emits nothing, so it has
// no collisions to report.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public int safeCollisionEventSize { get { return 0; } }

        public void Play(bool withChildren = true)
        {
        }

        public void Stop()
        {
        }

        public void Pause()
        {
        }

        // Removes every particle: there are none.
        public void Clear()
        {
        }

        public int GetCollisionEvents(GameObject go, CollisionEvent[] collisionEvents)
        {
            return 0;
        }

        public struct CollisionEvent
        {
            public Vector3 intersection { get; set; }
        }
    }
}
