// Stand-in for Unity's engine: LayerMask (written from its callers in src/).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        // The project's layer setting: Unity's built-in layers (0-7), then the project's own from 8 on.
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "UIFront", "UIDiaLog", "UI3DModel", "HKHeroLayer", "HKPlayerLayer", "HKMercenLayer", "HKSpriteLayer", "HKSpriteDead",
            "HKAttackLayer", "HKMeshGround", "HKWall", "HKAirWall", "HKFxWall", "HKIgnoreShader",
        };

        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        // -1 for a name that no layer has.
        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
    }
}
