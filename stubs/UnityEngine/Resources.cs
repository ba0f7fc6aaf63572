// Stand-in for Unity's engine: Resources (written from its callers in src/). Reads the files under Application.dataPath +
// "/Resources": text as a TextAsset, an image as a Texture2D, a ScriptableObject from JSON, a prefab from its JSON tree
// (PrefabFile), an animator controller (.controller, its art left out) as a blank one; missing art (a GameObject,
// component, texture or clip) is a blank placeholder. Loads are kept by data folder, path and type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
        private static readonly string[] s_text = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly string[] s_image = { ".png", ".jpg", ".jpeg", ".tga", ".bmp", ".psd", ".gif" };
        private static readonly string[] s_audio = { ".mp3", ".ogg", ".wav" };

        private static string Root => Path.Combine(Application.dataPath, "Resources");

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // An untyped load takes its kind from the file's extension.
        public static Object Load(string path, Type type)
        {
            // Typed and untyped loads of one path are kept under different keys, so a text file
            // read both ways gives two TextAsset objects, where Unity gives the same asset.
            string key = Root + "|" + path + "|" + type;
            Object found;
            if (s_loaded.TryGetValue(key, out found) && found != null)
            {
                return found;
            }
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
            string file = null;
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, name + ".*"))
                {
                    if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta"))
                    {
                        file = f;
                        break;
                    }
                }
            }
            // A missing file asked for with no type or an art type gives a blank placeholder here,
            // where Unity gives null.
            found = file != null ? FromFile(file, type) : type == null || IsArt(type) ? Blank(type ?? typeof(GameObject), name) : null;
            if (found != null)
            {
                s_loaded[key] = found;
            }
            return found;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir))
                {
                    if (!f.EndsWith(".meta") && Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T)) is T t)
                    {
                        list.Add(t);
                    }
                }
            }
            return list.ToArray();
        }

        public static Object GetBuiltinResource(Type type, string path)
        {
            // Any path gives a new blank of the asked type, not the engine's built-in asset that
            // Unity returns.
            return Blank(type, Path.GetFileNameWithoutExtension(path));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new List<KeyValuePair<string, Object>>(s_loaded))
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    s_loaded.Remove(pair.Key);
                }
            }
        }

        public static void UnloadUnusedAssets()
        {
            // Only the cache is cleared, so a later Load may build a new object for an asset still
            // in use, where Unity hands back the loaded one; nothing is returned in place of
            // Unity's AsyncOperation.
            s_loaded.Clear();
        }

        private static bool IsArt(Type type)
        {
            return typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)
                || typeof(Texture).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type);
        }

        private static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            if (type == null)
            {
                type = Array.IndexOf(s_text, ext) >= 0 ? typeof(TextAsset) : Array.IndexOf(s_image, ext) >= 0 ? typeof(Texture2D)
                    : Array.IndexOf(s_audio, ext) >= 0 ? typeof(AudioClip) : ext == ".prefab" ? typeof(GameObject)
                    : ext == ".controller" ? typeof(RuntimeAnimatorController) : null;
                if (type == null)
                {
                    return null;
                }
            }
            if (ext == ".prefab" && (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject go = PrefabFile.Read(file, name);
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)) && type != typeof(Object))
            {
                return new TextAsset(name, File.ReadAllBytes(file));
            }
            string json = typeof(ScriptableObject).IsAssignableFrom(type) ? File.ReadAllText(file).Trim() : "";
            if (json.StartsWith("{"))
            {
                Object so = (Object)JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
                so.name = name;
                return so;
            }
            Object blank = Blank(type, name);
            if (blank is Texture2D tex)
            {
                tex.LoadImage(File.ReadAllBytes(file));
            }
            return blank;
        }

        // A prefab: a GameObject kept out of the scene (not found, woken or updated; its copies are).
        private static GameObject Asset(string name)
        {
            var go = new GameObject(name);
            go.MakeAsset();
            return go;
        }

        // A blank object of the asked type, out of the scene as an asset: a component comes on a GameObject of its own.
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Asset(name);
                return type.IsSubclassOf(typeof(Component)) ? go.GetComponent(type) ?? go.AddComponent(type) : go;
            }
            Object o = typeof(Texture2D).IsAssignableFrom(type) || type == typeof(Texture) ? new Texture2D(2, 2, TextureFormat.ARGB32, false) : (Object)Object.New(type);
            o.name = name;
            return o;
        }
    }
}
