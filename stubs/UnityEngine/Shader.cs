// Stand-in for Unity's engine: Shader (written from its callers in src/). Nothing is compiled: each name found is one shared Shader object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!_shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader { name = name };
                _shaders[name] = s;
            }
            return s;
        }

        public static void WarmupAllShaders()
        {
        }
    }
}
