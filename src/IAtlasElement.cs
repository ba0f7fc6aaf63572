using UnityEngine;

/// <summary>
/// 可被 TextureAtlasManager 打进图集的元素（挂在 MonoBehaviour 上）：
/// 提供自己的贴图，打包后收到图集材质和自己在图集中的 UV，被移出图集时收到通知
/// </summary>
public interface IAtlasElement
{
    Texture2D GetAtlasTexture();

    void OnTextureAtlasRect(Material _material, Rect _uv);

    void OnTextureAtlasRemove();
}
