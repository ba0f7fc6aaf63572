// Stand-in for Unity's engine: Behaviour, a component that can be enabled (written from its callers in src/).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        // A script gets OnEnable/OnDisable when this changes on an active GameObject.
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && m_gameObject != null && m_gameObject.activeInHierarchy)
                {
                    if (value) EngineLoop.Awaken(mb);
                    else EngineLoop.Disable(mb);
                }
            }
        }
    }
}
