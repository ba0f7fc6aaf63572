// Stand-in for the Radical framework library: DefaultDictionary, a Dictionary (written from its callers in src/, which use it only through Dictionary).
using System.Collections.Generic;

namespace RadicalFramework
{
    public class DefaultDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
