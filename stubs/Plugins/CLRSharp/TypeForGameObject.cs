// Stand-in for the L# (CLRSharp) hot-fix interpreter: TypeForGameObject, UnityEngine.GameObject as the interpreter sees it (written from its callers in src/).
namespace CLRSharp
{
    public class TypeForGameObject : CLRSharp_Environment.SystemType
    {
        public TypeForGameObject(CLRSharp_Environment env) : base(typeof(UnityEngine.GameObject))
        {
        }
    }
}
