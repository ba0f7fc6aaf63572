// Stand-in for Unity's engine: the physics step's contact messages. Once a frame, colliders whose world boxes overlap, one
// of them with a Rigidbody (its own or a parent's) or a CharacterController, send OnTriggerEnter/Stay/Exit(Collider) when
// either is a trigger, else OnCollisionEnter/Exit(Collision), to the scripts on both objects; an object destroyed in the
// frame takes no part (in Unity its destroy comes before the next step).
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PhysicsEvents
    {
        private static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            Collider.s_all.RemoveAll(c => c == null);
            var live = Collider.s_all.FindAll(c => c.enabled && c.gameObject.activeInHierarchy && !EngineLoop.Doomed(c.gameObject));
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject != b.gameObject && (Moves(a) || Moves(b)) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        Send(a, b, s_touching.Contains((a, b)) || s_touching.Contains((b, a)) ? "Stay" : "Enter");
                    }
                }
            }
            foreach ((Collider a, Collider b) in s_touching)
            {
                if (!now.Contains((a, b)) && !now.Contains((b, a))) Send(a, b, "Exit");
            }
            s_touching.Clear();
            s_touching.UnionWith(now);
        }

        private static bool Moves(Collider c)
        {
            if (c is CharacterController) return true;
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<Rigidbody>() != null) return true;
            }
            return false;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            a.WorldBox(out Vector3 amin, out Vector3 amax);
            b.WorldBox(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        // A collision has no Stay here: no script in the game uses it.
        private static void Send(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            if (!trigger && phase == "Stay") return;
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                if (self == null || other == null || !self.gameObject.activeInHierarchy) continue;
                object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject };
                foreach (MonoBehaviour m in self.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (Object.IsAlive(m)) EngineLoop.Call(m, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
                }
            }
        }
    }
}
