// Stand-in for the T4M plugin: HandleAttribute, marks a field that the editor draws a handle for (written from its callers in src/).
using System;

namespace UnityT4M.Attribute
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HandleAttribute : System.Attribute
    {
        public EditorDrawShape shape;
    }
}
