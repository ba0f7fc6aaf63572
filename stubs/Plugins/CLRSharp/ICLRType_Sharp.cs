// Stand-in for the L# (CLRSharp) hot-fix interpreter: ICLRType_Sharp, a type loaded from a hot-fix module (written from its callers in src/).
namespace CLRSharp
{
    public interface ICLRType_Sharp : ICLRType
    {
    }
}
