// Stand-in for Unity's engine: GameObject, a node of the scene with its components (written from its callers in src/).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad, m_isAsset;

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag settings.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            Attach(m_transform);
            EngineLoop.s_roots.Add(m_transform);
        }

        public Transform transform { get { return m_transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        // The engine's old name: reads activeInHierarchy, sets activeSelf.
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf || t.m_gameObject.m_isAsset) return false;
                }
                return !m_destroyed;
            }
        }

        // Scripts below get OnEnable (and Awake the first time) or OnDisable as their activity changes.
        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) ActivityChanged();
            // Its Animator starts again from the default state, as Unity's does when its object is activated again.
            if (activeInHierarchy && !was) GetComponent<Animator>()?.Rebind();
        }

        // Takes it out of the scene as an asset (a prefab): not found, not woken, not updated; its copies are.
        internal void MakeAsset()
        {
            bool was = activeInHierarchy;
            m_transform.Unlink();
            m_isAsset = true;
            if (was) ActivityChanged();
        }

        internal void ActivityChanged()
        {
            if (activeInHierarchy) ActivateTree();
            else foreach (MonoBehaviour b in m_transform.Behaviours()) EngineLoop.Deactivate(b);
        }

        internal void ActivateTree()
        {
            foreach (MonoBehaviour b in m_transform.Behaviours())
            {
                if (b.m_gameObject.activeInHierarchy && IsAlive(b)) EngineLoop.Awaken(b);
            }
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour b) EngineLoop.s_behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds the components it requires first; a script is woken at once on an active GameObject.
        public Component AddComponent(Type componentType)
        {
            // Only the first type of each RequireComponent is added in this stub, while Unity also
            // adds the second and third types the attribute can name.
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            var c = (Component)New(componentType);
            Attach(c);
            if (c is MonoBehaviour b && activeInHierarchy) EngineLoop.Awaken(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find(type.IsInstanceOfType);
        }

        public Component GetComponent(string type)
        {
            return m_components.Find(c => c.GetType().Name == type || c.GetType().FullName == type);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        // This object and those below it, depth first; inactive ones only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (Transform t in m_transform.Tree())
            {
                if (!includeInactive && !t.m_gameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_gameObject.m_components)
                {
                    if (c is T x) list.Add(x);
                }
            }
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Array.FindAll(GetComponentsInChildren<Component>(includeInactive), type.IsInstanceOfType);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        // Calls the method of that name on every script of this object (with the value when it takes one).
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour b && EngineLoop.Method(b.GetType(), methodName) != null)
                {
                    found = true;
                    EngineLoop.Call(b, methodName, value);
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // An active object by name, or by path "a/b/c" ("/a/b" from a root).
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in EngineLoop.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.m_transform;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.m_parent;
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, because the search simply finds
        /// nothing, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.AllGameObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            // Only a cube gets a collider in this stub, unlike Unity, which gives every primitive
            // a collider fitting its shape, such as a SphereCollider for a sphere.
            if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            return go;
        }

        // Copies the tree (names, tags, layers, activity, transforms, component instances) without waking it;
        // the map tells each original object and component its copy.
        internal static GameObject CloneTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(from.name) { tag = from.tag, layer = from.layer, isStatic = from.isStatic, m_activeSelf = from.m_activeSelf };
            map[from] = go;
            map[from.m_transform] = go.m_transform;
            Transform t = go.m_transform, ft = from.m_transform;
            if (parent != null) t.Link(parent);
            t.m_localPosition = parent == null ? ft.position : ft.m_localPosition;
            t.m_localRotation = parent == null ? ft.rotation : ft.m_localRotation;
            t.m_localScale = parent == null ? ft.lossyScale : ft.m_localScale;
            foreach (Component c in from.m_components)
            {
                if (c is Transform) continue;
                var copy = (Component)New(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in ft.m_children)
            {
                CloneTree(child.m_gameObject, t, map);
            }
            return go;
        }

        // Destroys the children, then its scripts get OnDisable and OnDestroy; then it leaves the scene.
        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.m_gameObject.DestroyNow();
            }
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour b) EngineLoop.Destroying(b);
            }
            m_transform.Unlink();
            foreach (Component c in m_components)
            {
                c.m_destroyed = true;
            }
            m_destroyed = true;
        }
    }
}
