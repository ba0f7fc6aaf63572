// Stand-in for the LinqLite plugin (Ixion.LinqLite): the helpers src/ calls, over plain enumerables.
using System.Collections.Generic;

namespace Ixion.LinqLite
{
    public static class LinqLite
    {
        public static List<T> ToList<T>(IEnumerable<T> source)
        {
            return new List<T>(source);
        }

        public static T[] ToArray<T>(this IEnumerable<T> source)
        {
            return new List<T>(source).ToArray();
        }

        public static bool Contains<T>(this IEnumerable<T> source, T value)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            foreach (T item in source)
            {
                if (comparer.Equals(item, value))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
