// Stand-in for the L# (CLRSharp) hot-fix interpreter: MethodParamList, the parameter types of a method looked up (written from its callers in src/).
using System.Collections.Generic;

namespace CLRSharp
{
    public class MethodParamList : List<ICLRType>
    {
        public static MethodParamList constEmpty()
        {
            return new MethodParamList();
        }

        public static MethodParamList Make(params ICLRType[] types)
        {
            MethodParamList list = new MethodParamList();
            list.AddRange(types);
            return list;
        }
    }
}
