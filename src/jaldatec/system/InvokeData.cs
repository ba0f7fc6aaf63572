using System;

namespace jaldatec.system
{
    /// <summary>
    /// The data a MethodInvoker component carries. Nothing in the project reads it, so it has
    /// no fields.
    /// </summary>
    [Serializable]
    public class InvokeData
    {
    }
}
