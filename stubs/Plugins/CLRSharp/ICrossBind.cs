// Stand-in for the L# (CLRSharp) hot-fix interpreter: ICrossBind, binds a hot-fix subclass to its native base type (written from its callers in src/).
namespace CLRSharp
{
    public interface ICrossBind
    {
    }
}
