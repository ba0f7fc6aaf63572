// Stand-in for the L# (CLRSharp) hot-fix interpreter: CLRSharp_Instance, an object of a hot-fix type (written from its callers in src/).
namespace CLRSharp
{
    public class CLRSharp_Instance
    {
        public object system_base;

        public CLRSharp_Instance(ICLRType_Sharp type)
        {
        }
    }
}
