// The scene objects of each level, which the editor would have stored in the level: created by name when it loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
    public const string First = "HKScene_ResCheck";

    // The first level's objects stay for the whole run (HKDontDestroy, as the scripts keep them); a later level has its
    // camera, its HKSceneEvent (the loading level its HKLoading instead) and what its scripts look up by name.
    static readonly (string name, string tag, Type[] components) MainCamera = ("Main Camera", "MainCamera", new[] { typeof(Camera) });
    static readonly (string name, string tag, Type[] components) SceneEvent = ("HKSceneEvent", "Untagged", new[] { typeof(HKSceneEvent) });

    static readonly Dictionary<string, (string name, string tag, Type[] components)[]> Table = new Dictionary<string, (string, string, Type[])[]>
    {
        [First] = new[]
        {
            ("HKDefaultSceneResCheck", "Untagged", new[] { typeof(HKDontDestroy), typeof(HKDefaultSceneResCheck) }),
            ("HKUI Root(2D)", "Untagged", new[] { typeof(HKDontDestroy), typeof(UIRoot), typeof(Camera), typeof(HKCamera) }),
            ("HKUIPool", "Untagged", new[] { typeof(HKDontDestroy) }),
            ("HKDialogUI Root(2D)", "Untagged", new[] { typeof(HKDontDestroy) }),
            ("HKUI Root_Front(2D)", "Untagged", new[] { typeof(HKDontDestroy) }),
            ("HKApplicationEvent", "Untagged", new[] { typeof(HKDontDestroy), typeof(HKApplicationEvent) }),
        },
        ["HKScene_Loading"] = new[] { MainCamera, ("HKLoading", "Untagged", new[] { typeof(HKLoading) }) },
        ["HKScene_Login"] = new[] { MainCamera, SceneEvent, ("Login_Scene", "Untagged", Type.EmptyTypes), ("Login_FX", "Untagged", Type.EmptyTypes) },
        ["HKScene_Experience"] = new[] { MainCamera, SceneEvent },
        ["HKScene_MainCity"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("FX_Evn_Shenguang", "Untagged", Type.EmptyTypes) },
        ["HKInstance_C1S1"] = new[] { MainCamera, SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
    };

    // The values the levels' objects were saved with, where they differ from the script's own: this game's first level
    // downloads every listed file at the start (not the scene files at level nine).
    static readonly Dictionary<Type, Action<Component>> SavedValues = new Dictionary<Type, Action<Component>>
    {
        [typeof(HKDefaultSceneResCheck)] = c => ((HKDefaultSceneResCheck)c).isOpenNineDownload = false,
        // The UI root's camera, on layer UI, which HKCamera registers for the windows that place themselves by it.
        [typeof(HKCamera)] = c => c.gameObject.layer = LayerMask.NameToLayer("UI"),
        // An instance's ground, which its monsters are set down on: 200 x 200, its top at height 0.
        [typeof(BoxCollider)] = c =>
        {
            c.gameObject.layer = LayerMask.NameToLayer("HKMeshGround");
            ((BoxCollider)c).size = new Vector3(200, 1, 200);
            ((BoxCollider)c).center = new Vector3(0, -0.5f, 0);
        },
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
        if (!Table.TryGetValue(level, out var objects))
        {
            objects = new[] { MainCamera, SceneEvent };
        }
        foreach (var (name, tag, components) in objects)
        {
            var go = new GameObject(name) { tag = tag };
            foreach (Type type in components)
            {
                Component c = go.AddComponent(type);
                if (SavedValues.TryGetValue(type, out var set))
                {
                    set(c);
                }
            }
        }
    }
}
