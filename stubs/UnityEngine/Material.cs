// Stand-in for Unity's engine: Material (written from its callers in src/). Keeps its shader and property values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, object> _props = new Dictionary<string, object>();
        private int _renderQueue = -1;

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        // A material from shader source text: the shader is named by the source's first quoted name.
        public Material(string contents)
        {
            string[] parts = (contents ?? "").Split('"');
            shader = Shader.Find(parts.Length > 1 ? parts[1] : "");
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _props = new Dictionary<string, object>(source._props);
            _renderQueue = source._renderQueue;
        }

        public Shader shader { get; set; }

        // -1 (unset) reads as the shader's default queue, the engine's Geometry queue 2000.
        public int renderQueue
        {
            // An unset queue reads as 2000 whatever the shader, unlike Unity, which reads the
            // shader's own queue.
            get { return _renderQueue < 0 ? 2000 : _renderQueue; }
            set { _renderQueue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex_ST_Offset", Vector2.zero); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return Get("_MainTex_ST_Scale", Vector2.one); }
            set { _props["_MainTex_ST_Scale"] = value; }
        }

        private T Get<T>(string key, T fallback)
        {
            object v;
            return _props.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        public bool HasProperty(string propertyName)
        {
            // Only properties already set on this material are found in this stub, unlike Unity,
            // which asks the shader, so declared properties are found before any is set.
            return _props.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            _props[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            return Get(propertyName, Color.white);
        }

        public void SetFloat(string propertyName, float value)
        {
            _props[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            return Get(propertyName, 0f);
        }

        public void SetTexture(string propertyName, Texture value)
        {
            _props[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return Get<Texture>(propertyName, null);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            _props[propertyName + "_ST_Offset"] = offset;
        }

        // Nothing is drawn: the pass is always available.
        public bool SetPass(int pass)
        {
            return true;
        }
    }
}
