// Stand-in for Unity's engine: GUILayoutOption (written from its callers in src/).
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        private readonly string _kind;
        private readonly float _value;

        internal GUILayoutOption(string kind, float value)
        {
            _kind = kind;
            _value = value;
        }
    }
}
