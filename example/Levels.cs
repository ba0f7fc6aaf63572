// The scene objects of each level, which the editor would have stored in the level: created by name when it loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
    public const string First = "HKScene_ResCheck";

    // The first level's objects stay for the whole run (HKDontDestroy, as the scripts keep them); a later level has
    // its HKSceneEvent, its camera and what its scripts look up by name.
    static readonly Dictionary<string, (string name, string tag, Type[] components)[]> Table = new Dictionary<string, (string, string, Type[])[]>
    {
        [First] = new[]
        {
            ("HKDefaultSceneResCheck", "Untagged", new[] { typeof(HKDontDestroy), typeof(HKDefaultSceneResCheck) }),
            ("HKUI Root(2D)", "Untagged", new[] { typeof(HKDontDestroy), typeof(UIRoot) }),
            ("HKUIPool", "Untagged", new[] { typeof(HKDontDestroy) }),
            ("HKDialogUI Root(2D)", "Untagged", new[] { typeof(HKDontDestroy) }),
            ("HKUI Root_Front(2D)", "Untagged", new[] { typeof(HKDontDestroy) }),
            ("HKApplicationEvent", "Untagged", new[] { typeof(HKDontDestroy), typeof(HKApplicationEvent) }),
        },
        ["HKScene_Login"] = new[] { ("Login_Scene", "Untagged", Type.EmptyTypes), ("Login_FX", "Untagged", Type.EmptyTypes) },
        ["HKScene_MainCity"] = new[] { ("FX_Evn_Shenguang", "Untagged", Type.EmptyTypes) },
    };

    static readonly (string name, string tag, Type[] components)[] Later =
    {
        ("HKSceneEvent", "Untagged", new[] { typeof(HKSceneEvent) }),
        ("Main Camera", "MainCamera", new[] { typeof(Camera) }),
    };

    // The roots that show prints when no path is given.
    public static readonly string[] UIRoots = { "HKUI Root(2D)", "HKDialogUI Root(2D)", "HKUI Root_Front(2D)" };

    // Fills each level as it loads, and asks for the first.
    public static void Start()
    {
        EngineLoop.levelLoaded = Fill;
        Application.LoadLevel(First);
    }

    static void Fill(string level)
    {
        var objects = new List<(string name, string tag, Type[] components)>();
        if (level != First)
        {
            objects.AddRange(Later);
        }
        if (Table.TryGetValue(level, out var own))
        {
            objects.AddRange(own);
        }
        foreach (var (name, tag, components) in objects)
        {
            var go = new GameObject(name) { tag = tag };
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
        }
    }
}
