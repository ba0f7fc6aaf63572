// Stand-in for the L# (CLRSharp) hot-fix interpreter: IMethod, a method the interpreter can call (written from its callers in src/).
namespace CLRSharp
{
    public interface IMethod
    {
        object Invoke(ThreadContext context, object _this, object[] _params);
    }
}
