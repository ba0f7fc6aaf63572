// Stand-in for Unity's engine: CharacterController (written from its callers in src/). Move shifts the transform; a fall
// stops on the ground, which is the top of a collider below or else the height at which the character was last placed.
using System;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        private Vector3 m_last;
        private float m_ground;
        private bool m_placed;

        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public bool isGrounded { get; private set; }

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            if (!m_placed || p != m_last)
            {
                m_placed = true;
                m_ground = p.y;
            }
            RaycastHit hit;
            if (Physics.Cast(p + Vector3.up * 0.5f, Vector3.down, out hit, float.PositiveInfinity, Physics.DefaultRaycastLayers, this))
            {
                m_ground = hit.point.y;
            }
            p += motion;
            isGrounded = p.y <= m_ground;
            if (isGrounded)
            {
                p.y = m_ground;
            }
            transform.position = p;
            m_last = p;
        }
    }
}
