// Stand-in for Unity's engine: NavMeshAgent (written from its callers in src/). There is no navigation mesh: a path is the
// straight line to the target, and the agent walks it at its speed each frame (the loop steps every agent after Update).
using System.Collections.Generic;

namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        private static readonly List<NavMeshAgent> s_all = new List<NavMeshAgent>();
        private Vector3 m_destination;

        public NavMeshAgent()
        {
            s_all.Add(this);
        }

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public float stoppingDistance { get; set; }
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public bool autoBraking { get; set; } = true;
        public bool autoRepath { get; set; } = true;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public int avoidancePriority { get; set; } = 50;
        public bool hasPath { get; private set; }
        public NavMeshPath path { get; private set; } = new NavMeshPath();
        public Vector3 nextPosition => transform.position;

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                path.corners = new Vector3[0];
                path.status = NavMeshPathStatus.PathInvalid;
                return false;
            }
            path.corners = new[] { transform.position, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public bool SetDestination(Vector3 target)
        {
            if (!CalculatePath(target, path))
            {
                return false;
            }
            m_destination = target;
            hasPath = true;
            return true;
        }

        internal static void StepAll()
        {
            s_all.RemoveAll(a => a == null);
            foreach (NavMeshAgent a in s_all.ToArray())
            {
                if (a.enabled && a.gameObject.activeInHierarchy && a.hasPath) a.Step();
            }
        }

        /// <summary>
        /// Step ignores acceleration, angularSpeed and autoBraking. From its first frame the agent
        /// moves at full speed, stops at stoppingDistance without slowing, and never turns the
        /// transform. Unity instead accelerates the agent, brakes it near the goal and rotates it
        /// toward its path.
        /// </summary>
        private void Step()
        {
            Vector3 p = transform.position, to = m_destination - p;
            float step = speed * Time.deltaTime, left = to.magnitude - stoppingDistance;
            if (left <= step)
            {
                transform.position = left > 0f ? p + to.normalized * left : p;
                hasPath = false;
                return;
            }
            transform.position = p + to.normalized * step;
            path.corners = new[] { transform.position, m_destination };
        }
    }
}
