// Stand-in for Unity's engine: Transform, position, rotation and scale in a parent chain (written from its callers in src/).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        // The world scale, taken axis by axis as the engine approximates it.
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null) t = t.m_parent;
                return t;
            }
        }

        public int childCount { get { return m_children.Count; } }

        /// <summary>
        /// An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException in
        /// this stub, where Unity throws a UnityException for a transform child out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        // Moves it under the parent (null: the scene's root); with worldPositionStays it keeps its place in the world.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_parent) return;
            for (Transform p = parent; p != null; p = p.m_parent)
            {
                if (p == this) return;
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = m_gameObject.activeInHierarchy;
            Link(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != m_gameObject.activeInHierarchy) m_gameObject.ActivityChanged();
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        internal void Link(Transform parent)
        {
            Unlink();
            m_parent = parent;
            (parent == null ? EngineLoop.s_roots : parent.m_children).Add(this);
        }

        internal void Unlink()
        {
            (m_parent == null ? EngineLoop.s_roots : m_parent.m_children).Remove(this);
            m_parent = null;
        }

        // A descendant by its path of names "a/b/c", inactive ones too.
        public Transform Find(string name)
        {
            return Find(name.Split('/'), 0);
        }

        private Transform Find(string[] path, int i)
        {
            if (i == path.Length) return this;
            foreach (Transform child in m_children)
            {
                if (child.name != path[i]) continue;
                Transform found = child.Find(path, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
            return m_parent == null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(m_localRotation) * ((m_parent == null ? p : m_parent.InverseTransformPoint(p)) - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Translate(Vector3 translation)
        {
            position += TransformDirection(translation);
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Rotate(Vector3 eulerAngles)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void Rotate(Vector3 axis, float angle)
        {
            m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        // Turns its forward towards the point, with the world's up as up.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        /// <summary>
        /// Enumerates a copy of the children taken when the loop starts, so reparenting inside a
        /// foreach neither skips nor repeats a child; Unity's enumerator calls GetChild by index as
        /// it goes and sees such changes.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        // Itself and every transform below it, depth first.
        internal List<Transform> Tree(List<Transform> list = null)
        {
            list = list ?? new List<Transform>();
            list.Add(this);
            foreach (Transform child in m_children)
            {
                child.Tree(list);
            }
            return list;
        }

        internal List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (Transform t in Tree())
            {
                foreach (Component c in t.m_gameObject.m_components)
                {
                    if (c is MonoBehaviour b) list.Add(b);
                }
            }
            return list;
        }
    }
}
