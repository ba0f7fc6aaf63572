// Stand-in for Unity's engine: ScriptableObject, a data object outside the scene (written from its callers in src/).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(System.Type type)
        {
            return (ScriptableObject)New(type);
        }
    }
}
