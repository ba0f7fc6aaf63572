// Stand-in for Unity's prefab assets: reads a `.prefab` under Resources/, a small JSON tree, one object a GameObject:
// { "name", "active", "tag", "layer", "pos"/"rot"/"scale" (local; rot as euler angles), "components": [ { "type", "enabled",
// "fields": { member: value } } ] (in order, the Transform implicit), "children": [ node, ... ] }. A type is a class name
// (global, UnityEngine or full) of Assembly-CSharp, NGUI, UnityEngine or Plugins; a member is a field (public or not, base
// classes too) or else a settable property. Values by the member's type: JSON numbers, bools, strings; enums by name ("A, B")
// or number; vectors, quaternions, colours, rects as arrays of numbers; arrays and lists as arrays; [Serializable] classes
// as objects; a GameObject or component of the tree as its path from the root ("" the root, "a/b", "a/b:Type"); another
// asset as "res:<Resources path>"; an EventDelegate as { "target": "path:Type", "method": name, "params": [value, ...] }.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabFile
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, GameObject> s_trees = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        private static readonly string[] s_assemblies = { "Assembly-CSharp", "NGUI", "UnityEngine", "Plugins" };

        // The file's tree, built once and kept out of the scene (not woken); its copies are.
        internal static GameObject Read(string file, string name)
        {
            GameObject go;
            if (s_trees.TryGetValue(file, out go) && go != null) return go;
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
                {
                    go = new GameObject(name);
                    go.MakeAsset();
                    var fields = new List<KeyValuePair<Component, JsonElement>>();
                    Build(go, doc.RootElement, fields);
                    // Handler lists last, so that a value set through a property (UIToggle.value...) runs none while loading.
                    foreach (bool handlers in new[] { false, true })
                    {
                        foreach (var pair in fields)
                        {
                            foreach (JsonProperty p in pair.Value.EnumerateObject())
                            {
                                JsonElement v = p.Value, e;
                                bool isHandlers = v.ValueKind == JsonValueKind.Array && v.GetArrayLength() > 0
                                    && v[0].ValueKind == JsonValueKind.Object && v[0].TryGetProperty("method", out e);
                                if (isHandlers == handlers) Set(pair.Key, p.Name, v, go);
                            }
                        }
                    }
                }
            }
            catch (Exception e) when (!(e is IOException))
            {
                throw new InvalidDataException(file + ": " + e.Message, e);
            }
            return s_trees[file] = go;
        }

        private static void Build(GameObject go, JsonElement node, List<KeyValuePair<Component, JsonElement>> fields)
        {
            JsonElement v;
            Transform t = go.m_transform;
            if (node.TryGetProperty("name", out v)) go.name = v.GetString();
            if (node.TryGetProperty("active", out v)) go.m_activeSelf = v.GetBoolean();
            if (node.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (node.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            if (node.TryGetProperty("pos", out v)) t.m_localPosition = (Vector3)Value(v, typeof(Vector3), go);
            if (node.TryGetProperty("rot", out v)) t.m_localRotation = Quaternion.Euler((Vector3)Value(v, typeof(Vector3), go));
            if (node.TryGetProperty("scale", out v)) t.m_localScale = (Vector3)Value(v, typeof(Vector3), go);
            if (node.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component comp = go.GetComponent(type) ?? go.AddComponent(type);
                    JsonElement e;
                    if (c.TryGetProperty("enabled", out e) && comp is Behaviour b) b.m_enabled = e.GetBoolean();
                    if (c.TryGetProperty("fields", out e)) fields.Add(new KeyValuePair<Component, JsonElement>(comp, e));
                }
            }
            if (node.TryGetProperty("children", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    var child = new GameObject(c.GetProperty("name").GetString());
                    child.m_transform.Link(t);
                    Build(child, c, fields);
                }
            }
        }

        private static Type FindType(string name)
        {
            Type type;
            if (s_types.TryGetValue(name, out type)) return type;
            foreach (string n in s_assemblies)
            {
                Assembly a = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), x => x.GetName().Name == n);
                try { a = a ?? Assembly.Load(n); } catch (IOException) { continue; }
                type = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (type != null) return s_types[name] = type;
            }
            throw new InvalidDataException("no type " + name);
        }

        // A field of that name on the class or a base class, else a settable property.
        private static void Set(object target, string member, JsonElement v, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Members | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Value(v, f.FieldType, root));
                    return;
                }
            }
            PropertyInfo p = target.GetType().GetProperty(member, Members);
            if (p == null || !p.CanWrite) throw new InvalidDataException(target.GetType() + " has no " + member);
            p.SetValue(target, Value(v, p.PropertyType, root));
        }

        private static object Value(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDecimal(), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String) return Ref(v.GetString(), t, root);
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray()) a.SetValue(Value(e, t.GetElementType(), root), i++);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Value(e, t.GetGenericArguments()[0], root));
                return list;
            }
            if (t.IsValueType && v.ValueKind == JsonValueKind.Array)
            {
                // Vector2/3/4, Quaternion, Color, Color32, Rect: the constructor taking that many numbers.
                foreach (ConstructorInfo c in t.GetConstructors())
                {
                    ParameterInfo[] ps = c.GetParameters();
                    if (ps.Length != v.GetArrayLength() || !Array.TrueForAll(ps, p => p.ParameterType.IsPrimitive)) continue;
                    var args = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++) args[i] = Value(v[i], ps[i].ParameterType, root);
                    return c.Invoke(args);
                }
            }
            if (t.Name == "EventDelegate" && v.ValueKind == JsonValueKind.Object) return Handler(v, t, root);
            if (v.ValueKind == JsonValueKind.Object)
            {
                object o = Object.New(t);
                foreach (JsonProperty p in v.EnumerateObject()) Set(o, p.Name, p.Value, root);
                return o;
            }
            throw new InvalidDataException(v.GetRawText() + " is no " + t);
        }

        // "res:<path>" another asset; else "path[:Type]" an object of this tree (a component of the field's type or the named one).
        private static Object Ref(string s, Type t, GameObject root)
        {
            if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), t);
            int colon = s.LastIndexOf(':');
            string path = colon < 0 ? s : s.Substring(0, colon);
            Transform node = path.Length == 0 ? root.m_transform : root.m_transform.Find(path);
            if (node == null) throw new InvalidDataException("no object " + path);
            Type want = colon < 0 ? t : FindType(s.Substring(colon + 1));
            if (!typeof(Component).IsAssignableFrom(want)) return node.m_gameObject;
            return node.m_gameObject.GetComponent(want) ?? throw new InvalidDataException("no " + want + " on " + path);
        }

        // A handler: the target script's method by name, its parameters read by the method's parameter types.
        private static object Handler(JsonElement v, Type t, GameObject root)
        {
            var target = (MonoBehaviour)Ref(v.GetProperty("target").GetString(), typeof(MonoBehaviour), root);
            string method = v.GetProperty("method").GetString();
            MethodInfo m = target.GetType().GetMethod(method) ?? throw new InvalidDataException(target.GetType() + " has no public " + method);
            object del = Activator.CreateInstance(t, target, method);
            JsonElement ps;
            if (v.TryGetProperty("params", out ps))
            {
                ParameterInfo[] types = m.GetParameters();
                var slots = (Array)t.GetProperty("parameters").GetValue(del);
                for (int i = 0; i < types.Length; i++)
                {
                    object value = Value(ps[i], types[i].ParameterType, root), slot = slots.GetValue(i);
                    slot.GetType().GetField(value is Object ? "obj" : "value").SetValue(slot, value);
                }
            }
            return del;
        }
    }
}
