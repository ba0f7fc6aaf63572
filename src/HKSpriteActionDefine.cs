/*
 * Holds static sprite animation helpers; AlphaAction turns an object on and tweens its alpha up to
 * 1 over 0.2 seconds.
 */
using UnityEngine;

public class HKSpriteActionDefine
{

    public HKSpriteActionDefine()
    {

    }

    /// <summary>
    /// 透明度变化 
    /// </summary>
    /// <param name="_object"></param>
    public static void AlphaAction(GameObject _object)
    {
        _object.SetActive(true);
        TweenAlpha.Begin(_object, 0.2f, 1f);
    }

    /// <summary>
    /// 称号获得动画
    /// </summary>
    /// <param name="_object"></param>
    public static void TitleAction(GameObject _object)
    {
        Vector3 pos = _object.transform.localPosition;
    }
}
