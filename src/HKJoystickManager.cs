/*
 * Controls the on-screen touch joystick. Check loads the prefab on the first Show or Hide and
 * caches its EasyJoystick and show animation components. Show activates the object, enables
 * HKJoystickListener and removes the hero's joystick disable action. Hide does the reverse and
 * idles the hero unless it is navigating. The guide interface methods are empty.
 */
using UnityEngine;

public class HKJoystickManager : HKSingletonMonoBehaviour<HKJoystickManager>
    , HKGuideCommpant
{
    private GameObject touchJoystickGameObject;

    public EasyJoystick joystick;

    private HKEasyJoystickShowAnimation showAnimation;

    public EasyTouch lastTouch;

    public void Show(bool _isShowAnimation = true)
    {
        HKDebug.Log("遥感打开");
        Check();

        // The state only changes when the object is inactive, but the show animation plays either
        // way when requested.
        if (!touchJoystickGameObject.activeSelf)
        {
            HKJoystickListener.joystickEnable = true;
            touchJoystickGameObject.SetActive(true);
            HKHeroL _hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

            if (null != _hero && _hero.SpriteBuff != null)
            {
                _hero.RemoveDisableAction(HKSpriteStateDisableActionDefine.joy);
            }
        }

        if (_isShowAnimation)
        {
            showAnimation.show();
        }
    }

    public bool isOpen()
    {
        if (touchJoystickGameObject == null)
        {
            return false;
        }
        // Returns false before the prefab has been loaded.
        return touchJoystickGameObject.activeSelf;
    }

    public void Hide(bool _addDisable = true)
    {
        HKDebug.LogBlue("遥感内部关闭，如果上面没有窗口里的遥感关闭日志且不是退出游戏，属于非法调用。一定要查明原因");
        Check();

        if (touchJoystickGameObject.activeSelf)
        {
            HKJoystickListener.joystickEnable = false;
            touchJoystickGameObject.SetActive(false);
            HKHeroL _hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

            if (_hero != null)
            {
                // A navigating hero keeps moving when the joystick hides.
                if (!_hero.IsNaving())
                {
                    _hero.Idle();
                }

                // The disable action is added only when requested and not while in a rift with
                // automatic instance play on.
                if (null != _hero && _hero.SpriteBuff != null && _addDisable && !(CommonTools.IsInRift() && HKCommondSetting.IsHeroAutoInstance))
                {
                    _hero.AddDisableAction(HKSpriteStateDisableActionDefine.joy);
                }
            }
        }
    }

    private void Check()
    {
        // The virtual screen is recomputed on every Show and Hide, before any loading.
        VirtualScreen.ComputeVirtualScreen();

        if (null == touchJoystickGameObject)
        {

            touchJoystickGameObject = HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/HKJoystick/TouchJoyStick");
            // If loading fails the field stays null, so isOpen reports false and the next call
            // tries to load again.
            if (null == touchJoystickGameObject)
            {
                HKDebug.Log("摇杆加载失败！！！ 路径错误或者摇杆名字已经更换！！！");
                return;
            }



            // The EasyTouch instance is captured only when the prefab is first loaded.
            lastTouch = EasyTouch.instance;
            if (null == joystick)
            {
                joystick = touchJoystickGameObject.GetComponentInChildren<EasyJoystick>();
            }

            if (showAnimation == null)
            {
                showAnimation = touchJoystickGameObject.GetComponentInChildren<HKEasyJoystickShowAnimation>();
            }
        }
    }

    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }
}
