// Stand-in for Unity's engine: ParticleSystem (written from its callers in src/). Keeps its settings and play state; emits nothing,
// so it has no collisions to report.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private enum State
        {
            Stopped,
            Playing,
            Paused
        }

        private State _state;

        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public int safeCollisionEventSize { get { return 0; } }

        private void SetState(State state, bool withChildren)
        {
            foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                ps._state = state;
            }
        }

        public void Play(bool withChildren = true)
        {
            SetState(State.Playing, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            SetState(State.Stopped, withChildren);
        }

        public void Pause(bool withChildren = true)
        {
            SetState(State.Paused, withChildren);
        }

        // Removes every particle: there are none.
        public void Clear(bool withChildren = true)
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
