// Stand-in for the L# (CLRSharp) hot-fix interpreter: ICLRType, a type the interpreter knows (written from its callers in src/).
namespace CLRSharp
{
    public interface ICLRType
    {
        string Name { get; }
        IMethod GetMethod(string funcname, MethodParamList types);
    }
}
