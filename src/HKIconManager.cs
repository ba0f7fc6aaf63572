/*
 * Puts an icon on a UISprite. It picks the first atlas name in the list whose dictionary data
 * contains the icon, loads that atlas through HKAtlasManager and checks that the sprite is really
 * in it. Only then does it assign the atlas and sprite name. On any failure the sprite is disabled
 * and false is returned.
 */
using UnityEngine;


/// <summary>
/// 游戏可能会调整图集，此类做为游戏图标动态(按照图标划分图集)分配
/// 图标资源由原来的随地图加载改为按需加载
/// </summary>
public class HKIconManager
{
    /// <summary>
    /// 设置图集图片
    /// </summary>
    /// <param name="sprite">图集图片</param>
    /// <param name="altasType">图集索引</param>
    /// <param name="iconName">图片名称</param>
    /// <param name="isMakePixelPerfect">是否设置原生大小</param>
    public static bool SetImage(UISprite sprite, string[] altasType, string iconName, bool isMakePixelPerfect = false)
    {
        // For bad input, the sprite, if there is one, is hidden and nothing is assigned.
        if (sprite == null || altasType == null || string.IsNullOrEmpty(iconName))
        {
            HKDebug.Log(altasType + "图集为null", "g", "HKDEBUG");
            if (sprite != null)
            {
                sprite.enabled = false;
            }
            return false;
        }
        //查找图集图片
        string realatletype = string.Empty;
        // The order of altasType sets priority: the first atlas that lists the icon wins.
        foreach (var atletype in altasType)
        {
            var altasData = HKSingletonMonoBehaviour<HKAtlasDictionarieDataManager>.GetInstance().GetAtlasByName(atletype);
            if (altasData != null && altasData.isIn(iconName))
            {
                realatletype = atletype;
                break;
            }
        }
        bool isSucceed = false;
        // If no atlas listed the icon, realatletype stays empty, GetAtlas returns null, and the
        // call ends disabled with false.
        var atlas = HKAtlasManager.GetAtlas(realatletype);

        if (atlas != null)
        {
            // This checks the loaded atlas itself, even when the dictionary listed the icon.
            if (atlas.GetSprite(iconName) != null)
            {
                isSucceed = true;
            }
            else
            {

                HKDebug.Log(realatletype + "图集为null-++++" + iconName, "g", "HKDEBUG");

            }
        }
        else
        {
            HKDebug.Log(realatletype + "图集为null, 想要找的图标为：" + iconName, "g", "HKDEBUG");
        }
        //end
        if (isSucceed)
        {
            // Enabling on success shows a sprite that an earlier failed call had hidden.
            sprite.enabled = true;
            sprite.atlas = atlas;
            sprite.spriteName = iconName;
            if (isMakePixelPerfect)
            {
                sprite.MakePixelPerfect();
            }
            return true;
        }
        else
        {
            sprite.enabled = false;
            return false;
        }

    }
}
