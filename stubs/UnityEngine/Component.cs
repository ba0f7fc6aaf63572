// Stand-in for Unity's engine: Component, a part attached to a GameObject (written from its callers in src/).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A part attached to a GameObject: its lookups, name and tag all pass through to that object,
    /// and destroying it takes it off the object's component list and marks it destroyed.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject?.m_transform; } }
        public override string name { get { return m_gameObject?.name; } set { if (m_gameObject != null) m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return m_gameObject.GetComponentsInChildren(type); }
        public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

        // Removes it from its GameObject, with OnDisable/OnDestroy for a script.
        internal override void DestroyNow()
        {
            if (this is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            if (this is MonoBehaviour mb) EngineLoop.Destroying(mb);
            m_gameObject?.m_components.Remove(this);
            m_destroyed = true;
        }
    }
}
