// Stand-in for the L# (CLRSharp) hot-fix interpreter: ICLRSharp_Logger, where the interpreter sends its log (written from its callers in src/).
namespace CLRSharp
{
    public interface ICLRSharp_Logger
    {
        void Log(string str);
        void Log_Warning(string str);
    }
}
