// Stand-in for the L# (CLRSharp) hot-fix interpreter: Delegate_BindTool, the delegate makers for actions of 0 to 3 arguments (written from its callers in src/).
namespace CLRSharp
{
    public class Delegate_BindTool : IDelegate_BindTool
    {
    }

    public class Delegate_BindTool<T1> : IDelegate_BindTool
    {
    }

    public class Delegate_BindTool<T1, T2> : IDelegate_BindTool
    {
    }

    public class Delegate_BindTool<T1, T2, T3> : IDelegate_BindTool
    {
    }
}
