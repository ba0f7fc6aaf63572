// Stand-in for NGUI's UIAtlas: the list of sprites a texture atlas holds (written from its callers in src/).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return string.IsNullOrEmpty(name) ? null : spriteList.Find(s => s.name == name);
    }
}
