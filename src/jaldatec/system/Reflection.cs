/*
 * Creates instances, reads and writes properties or fields, and calls methods of a type by name
 * through reflection. Lookups use the target's runtime type, or T when the target is null, so
 * static members are reached. Get and Set try a property before a field of the same name. Invoke
 * first seeks an exact match on the arguments' runtime types, then falls back to the first method
 * with the same name and argument count. A name with no member yields null or does nothing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace jaldatec.system
{
    /// <summary>
    /// Reads, writes and calls members by name. With a target the target's own type is searched;
    /// without one the static members of T are used.
    /// </summary>
    public class Reflection<T>
    {
        /// <summary>
        /// FlattenHierarchy lets static members declared on base classes be found as well as those
        /// on the type itself.
        /// </summary>
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        public static T New()
        {
            // T needs a public parameterless constructor for this call to succeed.
            return (T)Activator.CreateInstance(typeof(T));
        }

        public static T New(Type p_type, object[] p_args)
        {
            // The created object is cast to T, so p_type must be T or derive from it.
            return (T)Activator.CreateInstance(p_type, p_args);
        }

        public static object Get(object p_target, string p_name)
        {
            Type type = p_target == null ? typeof(T) : p_target.GetType();
            PropertyInfo property = type.GetProperty(p_name, Flags);
            if (property != null)
            {
                return property.GetValue(p_target, null);
            }
            // Reached only when no property has this name; a missing name returns null, the same
            // as a member holding null.
            FieldInfo field = type.GetField(p_name, Flags);
            return field != null ? field.GetValue(p_target) : null;
        }

        public static U Get<U>(object p_target, string p_name)
        {
            // A missing member gives null, which cannot be cast to a value-type U.
            return (U)Get(p_target, p_name);
        }

        public static U Get<U>(string p_name)
        {
            return (U)Get(null, p_name);
        }

        public static void Set(object p_target, string p_name, object p_value)
        {
            Type type = p_target == null ? typeof(T) : p_target.GetType();
            PropertyInfo property = type.GetProperty(p_name, Flags);
            if (property != null)
            {
                property.SetValue(p_target, p_value, null);
                return;
            }
            // A name matching neither a property nor a field is ignored.
            FieldInfo field = type.GetField(p_name, Flags);
            if (field != null)
            {
                field.SetValue(p_target, p_value);
            }
        }

        public static void Set(string p_name, object p_value)
        {
            Set(null, p_name, p_value);
        }

        /// <summary>
        /// Calls a method of the target; the overload is chosen by the arguments' types.
        /// </summary>
        public static object Invoke(object p_target, string p_method, params object[] p_args)
        {
            Type type = p_target == null ? typeof(T) : p_target.GetType();
            Type[] types = new Type[p_args.Length];
            for (int i = 0; i < p_args.Length; i++)
            {
                // For example, the arguments ("a", 3) give the types {string, int}; a null
                // argument counts as object.
                types[i] = p_args[i] == null ? typeof(object) : p_args[i].GetType();
            }
            MethodInfo method = type.GetMethod(p_method, Flags, null, types, null);
            if (method == null)
            {
                // Picks the first overload in GetMethods order with the right count, whatever its
                // parameter types; Invoke then fails if the arguments cannot be converted.
                foreach (MethodInfo candidate in type.GetMethods(Flags))
                {
                    if (candidate.Name == p_method && candidate.GetParameters().Length == p_args.Length)
                    {
                        method = candidate;
                        break;
                    }
                }
            }
            // Null here also comes back from a void method, so it does not show whether a method
            // was found.
            return method != null ? method.Invoke(p_target, p_args) : null;
        }

        /// <summary>
        /// Calls a static method of T.
        /// </summary>
        public static object Invoke(string p_method, object[] p_args)
        {
            return Invoke(null, p_method, p_args);
        }

        public static object Invoke(string p_method, string p_arg)
        {
            // The single string becomes a one-element params array.
            return Invoke(null, p_method, p_arg);
        }

        /// <summary>
        /// Copies a list of key/value pairs into a dictionary.
        /// </summary>
        public static Dictionary<K, V> ToDictionary<K, V>(IEnumerable<DictionaryPair<K, V>> p_pairs)
        {
            Dictionary<K, V> result = new Dictionary<K, V>();
            foreach (DictionaryPair<K, V> pair in p_pairs)
            {
                // Indexer assignment, so a duplicate key keeps the last pair's value instead of
                // throwing.
                result[pair.Key] = pair.Value;
            }
            return result;
        }
    }
}
