// Stand-in for the L# (CLRSharp) hot-fix interpreter: IDelegate_BindTool, makes delegates of one type for hot-fix code (written from its callers in src/).
namespace CLRSharp
{
    public interface IDelegate_BindTool
    {
    }
}
