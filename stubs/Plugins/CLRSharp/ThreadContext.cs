// Stand-in for the L# (CLRSharp) hot-fix interpreter: ThreadContext, the interpreter's stack for one thread (written from its callers in src/).
namespace CLRSharp
{
    public class ThreadContext
    {
        public ThreadContext(CLRSharp_Environment env)
        {
        }
    }
}
