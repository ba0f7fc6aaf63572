// Stand-in for the L# (CLRSharp) hot-fix interpreter: VBox, a value the interpreter returns boxed (written from its callers in src/).
using System;

namespace CLRSharp
{
    public class VBox
    {
        public object value;

        public bool ToBool()
        {
            return Convert.ToBoolean(value);
        }
    }
}
