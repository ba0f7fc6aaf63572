// Stand-in for Pigeon Coop Toolkit's All The Tags: Tags, string tags on game objects and the search for them below an object (written from its callers in src/).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace PigeonCoopToolkit.AllTheTags
{
    public static class Tags
    {
        static readonly ConditionalWeakTable<GameObject, HashSet<string>> tags = new ConditionalWeakTable<GameObject, HashSet<string>>();

        public static void AddTag(this GameObject gameObject, string tag)
        {
            tags.GetOrCreateValue(gameObject).Add(tag);
        }

        public static bool HasTag(this GameObject gameObject, string tag)
        {
            HashSet<string> set;
            return tags.TryGetValue(gameObject, out set) && set.Contains(tag);
        }

        /// <summary>The first object below gameObject (depth first) with the tag, or null.</summary>
        public static GameObject FindFirtChildWithTag(this GameObject gameObject, string tag)
        {
            List<GameObject> found = new List<GameObject>();
            Collect(gameObject.transform, tag, found, true);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>Every object below gameObject with the tag.</summary>
        public static List<GameObject> FindChildrenWithTag(this GameObject gameObject, string tag)
        {
            List<GameObject> found = new List<GameObject>();
            Collect(gameObject.transform, tag, found, false);
            return found;
        }

        static void Collect(Transform parent, string tag, List<GameObject> found, bool firstOnly)
        {
            for (int i = 0; i < parent.childCount && !(firstOnly && found.Count > 0); i++)
            {
                Transform child = parent.GetChild(i);
                if (child.gameObject.HasTag(tag))
                {
                    found.Add(child.gameObject);
                }
                Collect(child, tag, found, firstOnly);
            }
        }
    }
}
