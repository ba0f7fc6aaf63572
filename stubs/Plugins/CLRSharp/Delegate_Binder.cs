// Stand-in for the L# (CLRSharp) hot-fix interpreter: Delegate_Binder, the delegate types hot-fix code may create (written from its callers in src/).
using System;

namespace CLRSharp
{
    public static class Delegate_Binder
    {
        public static void RegBind(Type type, IDelegate_BindTool bind)
        {
        }
    }
}
