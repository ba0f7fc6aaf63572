/*
 * Loads animator controllers from Resources under AnimatorControllers/ by a name built from a
 * scene prefix and an occupation. Each result is cached by name, so later requests reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色动画控制器: 按职业取登录(选角), 战斗, 主城三套, 加载后缓存
/// </summary>
public class HKAniControllerManager : HKSingletonMonoBehaviour<HKAniControllerManager>
{
    private const string CONTROLLER_PATH = "AnimatorControllers/";

    private Dictionary<string, Object> controllers = new Dictionary<string, Object>();

    private Object GetController(string _name)
    {
        Object controller;
        // A cached null from a failed load, or a destroyed object, compares equal to null in
        // Unity, so the load is tried again instead of the stale entry being returned.
        if (!controllers.TryGetValue(_name, out controller) || controller == null)
        {
            controller = Resources.Load<RuntimeAnimatorController>(CONTROLLER_PATH + _name);
            controllers[_name] = controller;
        }
        return controller;
    }

    /// <summary>
    /// 登录选角界面的动画控制器
    /// </summary>
    public Object GetLoginControllerByOcc(int _occ)
    {
        return GetController("Login_" + _occ);
    }

    /// <summary>
    /// 主城(_isMainCity为真)或战斗场景的动画控制器; 不给职业时用主角的职业
    /// </summary>
    public Object GetActOrMainCityControllerByOcc(bool _isMainCity, int _occ = -1)
    {
        // -1 means no occupation was given. Example: GetActOrMainCityControllerByOcc(true) for a
        // hero of occupation 2 loads MainCity_2.
        if (_occ == -1)
        {
            _occ = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        }
        return GetController((_isMainCity ? "MainCity_" : "Act_") + _occ);
    }
}
