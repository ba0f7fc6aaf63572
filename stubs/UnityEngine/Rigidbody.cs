// Stand-in for Unity's engine: Rigidbody (written from its callers in src/). Its settings are kept; nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }
}
