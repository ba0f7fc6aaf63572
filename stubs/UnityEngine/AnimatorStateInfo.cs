// Stand-in for Unity's engine: AnimatorStateInfo (written from its callers in src/).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private string _name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            _name = name ?? "";
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; private set; }

        // The hash of the state's full path; a bare state name sits in the base layer.
        public int nameHash
        {
            get { return string.IsNullOrEmpty(_name) ? 0 : Animator.StringToHash(_name.Contains(".") ? _name : "Base Layer." + _name); }
        }

        // True for the name it was played under, its full path, or its last part(s).
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(_name) || string.IsNullOrEmpty(name)) return false;
            return name == _name || name == "Base Layer." + _name || _name.EndsWith("." + name) || name.EndsWith("." + _name);
        }
    }
}
