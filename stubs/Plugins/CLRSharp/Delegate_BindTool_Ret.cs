// Stand-in for the L# (CLRSharp) hot-fix interpreter: Delegate_BindTool_Ret, the delegate makers for functions (written from its callers in src/).
namespace CLRSharp
{
    public class Delegate_BindTool_Ret<TRet> : IDelegate_BindTool
    {
    }

    public class Delegate_BindTool_Ret<T1, T2, TRet> : IDelegate_BindTool
    {
    }
}
