// Stand-in for Unity's engine: Object, the base of every engine object (written from its callers in src/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId;
        private int m_id;
        private string m_name = "";
        internal bool m_destroyed;

        public Object()
        {
            m_id = System.Threading.Interlocked.Increment(ref s_nextId);
        }

        public virtual string name { get { return m_name; } set { m_name = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_id;
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !IsAlive(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool IsAlive(Object o)
        {
            return (object)o != null && !o.m_destroyed;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aa = IsAlive(a), ba = IsAlive(b);
            return aa && ba ? ReferenceEquals(a, b) : aa == ba;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // The object goes at the end of the frame in which the delay runs out.
        public static void Destroy(Object obj, float t)
        {
            if (IsAlive(obj)) EngineLoop.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        /// <summary>
        /// allowDestroyingAssets is ignored. Here any live object goes at once, whereas Unity
        /// refuses to destroy an asset unless this argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsAlive(obj)) obj.DestroyNow();
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // This marks the root of whatever object is given, so a child keeps its whole tree.
            // Unity only honours DontDestroyOnLoad for root GameObjects or components on them, and
            // only warns for a child.
            if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        // Components (or GameObjects) of the type on active objects of the scene.
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in EngineLoop.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.m_components)
                {
                    if (type.IsInstanceOfType(c)) list.Add(c);
                }
            }
            return list.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        // Overridden by GameObject and Component; a plain object just goes.
        internal virtual void DestroyNow()
        {
            m_destroyed = true;
        }

        private static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                Object copy = (Object)New(original.GetType());
                copy.m_id = System.Threading.Interlocked.Increment(ref s_nextId);
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.CloneTree(go, null, map);
            clone.name = go.name + "(Clone)";
            Transform t = clone.transform;
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
            }
            clone.ActivateTree();
            return map[original];
        }

        // Copies what the engine would serialize: the game's public or [SerializeField] fields (every field of
        // a stand-in's own types), deep for lists, arrays and [Serializable] classes; references into the
        // copied tree point at the copies.
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                bool game = t.Assembly.GetName().Name == "Assembly-CSharp";
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (game && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    // A null field of a [Serializable] class stays null in the copy. After
                    // copying, Unity's serializer gives such a field a new instance rather than
                    // null.
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
        }

        private static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Nested values deeper than this are cut to null, a shallower limit than the ten
            // levels of Unity's serializer.
            if (depth > 7) return null;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList l)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            // The copy keeps the value's runtime type. Without [SerializeReference], Unity
            // serializes a plain class field as its declared type and drops the subclass.
            object n = New(v.GetType());
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        // A new instance through its parameterless constructor, or a blank one where it has none.
        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
