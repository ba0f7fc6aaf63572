// Stand-in for Unity's engine: AssetBundle (written from its callers in src/). A bundle keeps its file's bytes and name; its
// assets are a TextAsset of those bytes, or a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private byte[] m_bytes = new byte[0];
        private readonly List<Object> m_loaded = new List<Object>();
        private Object m_main;

        public AssetBundle()
        {
        }

        internal AssetBundle(string name, byte[] bytes)
        {
            this.name = name;
            m_bytes = bytes;
        }

        // The name is the file's name without its extensions.
        internal static string NameOf(string path)
        {
            string name = Path.GetFileName(path);
            int dot = name.IndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }

        public static AssetBundle CreateFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle(NameOf(path), File.ReadAllBytes(path)) : null;
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(binary != null ? new AssetBundle("", binary) : null);
        }

        public Object mainAsset => m_main ?? (m_main = Keep(Resources.Blank(typeof(GameObject), name)));

        public Object[] LoadAll()
        {
            return LoadAll(typeof(Object));
        }

        public Object[] LoadAll(Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                return new[] { Keep(new TextAsset(name, m_bytes)) };
            }
            return new[] { Keep(Resources.Blank(type, name)) };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                m_loaded.ForEach(o => DestroyImmediate(o is Component c ? c.gameObject : o));
            }
            m_loaded.Clear();
            m_main = null;
            m_bytes = new byte[0];
        }

        private Object Keep(Object o)
        {
            m_loaded.Add(o);
            return o;
        }
    }
}
