/*
 * Extension methods on Dictionary for adding, replacing, reading with a fallback and merging
 * entries. The mutating ones return the same dictionary so calls can be chained.
 */
using System.Collections.Generic;

public static class DictionaryExpand
{
    public static Dictionary<TKey, TValue> TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
    {
        if (!dict.ContainsKey(key))
            dict.Add(key, value);
        return dict;
    }

    public static Dictionary<TKey, TValue> AddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
    {
            dict[key] = value;
        return dict;
    }
    
    /// <summary>
    /// For a missing key this returns defaultValue, which is default(TValue) unless given; a null
    /// key throws from ContainsKey.
    /// </summary>
    public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue))
    {
        return dict.ContainsKey(key) ? dict[key] : defaultValue;
    }

    /// <summary>
    /// With replaceExisted false an existing key keeps its value, so pairs (a,1),(a,2) leave 1;
    /// with true the last pair wins and 2 is kept.
    /// </summary>
    public static Dictionary<TKey, TValue> AddRange<TKey, TValue>(this Dictionary<TKey, TValue> dict, IEnumerable<KeyValuePair<TKey, TValue>> values, bool replaceExisted = false)
    {
        foreach (var value in values)
            if (!dict.ContainsKey(value.Key) || replaceExisted)
                dict[value.Key] = value.Value;
        return dict;
    }
}
