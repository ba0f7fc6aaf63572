// Stand-in for Unity's engine: Renderer (written from its callers in src/). Keeps its materials; draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _instanced;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); _instanced = false; }
        }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { if (_materials.Length == 0) _materials = new Material[1]; _materials[0] = value; }
        }

        // Reading material(s) gives this renderer its own copies, once, as the engine does.
        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    for (int i = 0; i < _materials.Length; i++)
                    {
                        if (_materials[i] != null) _materials[i] = new Material(_materials[i]);
                    }
                    _instanced = true;
                }
                // The kept array itself is returned, so writing into it changes this renderer;
                // Unity returns a copy each time, which has to be set back.
                return _materials;
            }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); _instanced = true; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { sharedMaterial = value; _instanced = true; }
        }
    }
}
