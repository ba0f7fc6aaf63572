// Stand-in for Unity's engine: AndroidJavaClass (written from its callers in src/). No Android device: see AndroidJavaObject.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
