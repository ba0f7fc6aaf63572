// The scene objects of each level, which the editor would have stored in the level: created by name when it loads.
using System;
using System.Collections.Generic;
using System.Linq;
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
        // The loading level's camera follows too: a scene's exit (the ladder's) sets its damping back while it is up.
        ["HKScene_Loading"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), ("HKLoading", "Untagged", new[] { typeof(HKLoading) }) },
        ["HKScene_Login"] = new[] { MainCamera, SceneEvent, ("Login_Scene", "Untagged", Type.EmptyTypes), ("Login_FX", "Untagged", Type.EmptyTypes) },
        ["HKScene_Experience"] = new[] { MainCamera, SceneEvent },
        ["HKScene_MainCity"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("FX_Evn_Shenguang", "Untagged", new[] { typeof(ParticleSystem) }) },
        ["HKInstance_C1S1"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
        ["HKScene_WorldBoss01"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
        ["HKScene_WorldBoss02"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
        ["HKScene_1V1Test"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
        ["HKScene_LeiTaiSai"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
        ["HKScene_PveTianTi"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }), ("PVE_Tianti_Gear", "Untagged", Type.EmptyTypes) },
        // The dice dungeon: its rooms and lift with its animator (gear ids 1-7), each room's cells 0-20 (room 1: 100-120 ... room 6: 600-620) and the
        // dice's places ("touzi").
        ["HKScene_QueRomit"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) }
            .Concat(Enumerable.Range(1, 7).Concat(Enumerable.Range(1, 6).SelectMany(room => Enumerable.Range(room * 100, 21))).Select(id => (id.ToString(), "Untagged", id == 7 ? new[] { typeof(HKGearConfig), typeof(Animator) } : new[] { typeof(HKGearConfig) })))
            .Concat(Enumerable.Range(0, 6).Select(room => ("touzi_" + room, "Untagged", new[] { typeof(HKTrapItem) }))).ToArray(),
        // The hunt-kill's room: where the hero looks and where room A's guard comes in.
        ["HKScene_LieShaMiShi"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }),
            ("HeroLookPoint", "Untagged", new[] { typeof(HKTrapItem) }), ("BossBornPoint", "Untagged", new[] { typeof(HKTrapItem) }) },
        ["HKScene_ShiKongLieXi"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
        // The trial: its rune, boss, posts and their traps come with its GuanQia config (the trap "场景").
        ["HKScene_ShiLianZhiDi"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }) },
        // The mercenary dungeon: its five rooms' grids of cells.
        ["HKScene_Dungeon"] = new[] { ("Main Camera", "MainCamera", new[] { typeof(Camera), typeof(HKSmoothFollow) }), SceneEvent, ("Ground", "Untagged", new[] { typeof(BoxCollider) }),
            ("DragCells", "Untagged", new[] { typeof(HKDragCellitemManager) }) },
    };

    // The login level holds the sprites' ui root, as a fighting level loads it: the hero made there (a role chosen) gets its ui in
    // its SpriteUIList, and that ui keeps the root for the run (HKDontDestroy), so each level's head displays come under it too.
    static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string> { ["HKScene_Login"] = "HKUI/Prefab/UI Root (3D)" };

    // The values the levels' objects were saved with, where they differ from the script's own.
    static readonly Dictionary<Type, Action<Component>> SavedValues = new Dictionary<Type, Action<Component>>
    {
        // The UI root's camera, on layer UI, which HKCamera registers for the windows that place themselves by it.
        [typeof(HKCamera)] = c => c.gameObject.layer = LayerMask.NameToLayer("UI"),
        // The bath of holy light's effect in the city, 16 m ahead of where a new role starts.
        [typeof(ParticleSystem)] = c => c.transform.position = new Vector3(283.5f, 103.1218f, 215f),
        // The dice dungeon's gears, named by their id; the cells lie in a row 2 m apart. Its dice's places, named "touzi_<room - 1>"; other traps
        // are grouped by their name.
        [typeof(HKGearConfig)] = c =>
        {
            ((HKGearConfig)c).gearId = int.Parse(c.name);
            c.transform.position = new Vector3(2 * (int.Parse(c.name) % 100), 0, 10);
        },
        // The dungeon's rooms "Room1".."Room5", 30 m apart, each 9 x 9 cells 2.6 m apart (a cell knows its row and column; a
        // touch finds it by its box, 2.3 m wide, on the sprites' layer, as HKDragCellitemManager.ShowCubeCell makes them).
        [typeof(HKDragCellitemManager)] = c => ((HKDragCellitemManager)c).m_cubeParents = Enumerable.Range(1, 5).Select(room =>
        {
            var parent = new GameObject("Room" + room).transform;
            parent.parent = c.transform;
            parent.position = new Vector3(30 * room, 0, 0);
            for (int i = 0; i < 81; i++)
            {
                var cell = new GameObject("DragCell_" + i) { layer = LayerMask.NameToLayer("HKSpriteLayer") };
                cell.AddComponent<MeshRenderer>();
                cell.AddComponent<BoxCollider>().size = new Vector3(2.3f, 0.2f, 2.3f);
                cell.transform.parent = parent;
                cell.transform.localPosition = new Vector3(2.6f * (i / 9 - 4), 0, 2.6f * (i % 9 - 4));
                var item = cell.AddComponent<HKDragObjectItem>();
                item.m_cellItemIndex_H = i / 9;
                item.m_cellItemIndex_V = i % 9;
            }
            return parent;
        }).ToList(),
        // The mercenary dungeon's camera looks down on its rooms, where a touch finds their cells.
        [typeof(HKSmoothFollow)] = c =>
        {
            if (Application.loadedLevelName != "HKScene_Dungeon") return;
            c.transform.position = new Vector3(90, 60, 0);
            c.transform.rotation = Quaternion.Euler(90, 0, 0);
        },
        [typeof(HKTrapItem)] = c => { if (!c.name.StartsWith("touzi_")) { ((HKTrapItem)c).GroupName = c.name; return; } ((HKTrapItem)c).GroupName = "touzi"; ((HKTrapItem)c).id = c.name[6] - '0'; },
        // An instance's ground, which its monsters are set down on: 200 x 200, its top at height 0.
        [typeof(BoxCollider)] = c =>
        {
            c.gameObject.layer = LayerMask.NameToLayer("HKMeshGround");
            ((BoxCollider)c).size = new Vector3(200, 1, 200);
            ((BoxCollider)c).center = new Vector3(0, -0.5f, 0);
            // The ladder's ground lies under its arena: both cores and born points (x 26 to 120, z 17) at height 51.
            if (Application.loadedLevelName == "HKScene_PveTianTi") c.transform.position = new Vector3(73, 51, 17);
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
        if (Prefabs.TryGetValue(level, out string prefab))
        {
            UnityEngine.Object.Instantiate(Resources.Load(prefab));
        }
    }
}
