/*
 * Plain serializable record pairing one object name with its list of UV points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景中一个网格物体的第二套UV(光照贴图UV)，加载场景时按物体名写回 sharedMesh.uv2
/// </summary>
[Serializable]
public class SceneUVInfo
{
    public string objName;
    public List<Vector2> uvList;
}
