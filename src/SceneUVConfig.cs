/*
 * Unity asset holding a serialized list of SceneUVInfo entries named ShopList.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SceneUVConfig : ScriptableObject
{
    public List<SceneUVInfo> ShopList;
}
