// Stand-in for the L# (CLRSharp) hot-fix interpreter: Delegate_Binder, the delegate types hot-fix code may create (written from its callers in src/).
using System;
using System.Collections.Generic;

namespace CLRSharp
{
    public static class Delegate_Binder
    {
        static readonly Dictionary<Type, IDelegate_BindTool> binds = new Dictionary<Type, IDelegate_BindTool>();

        public static void RegBind(Type type, IDelegate_BindTool bind)
        {
            binds[type] = bind;
        }
    }
}
