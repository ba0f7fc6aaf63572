/*
 * Turns joystick input into hero rotation, running and idling. Update polls a physical gamepad
 * through the Input axes, while the EasyJoystick events of the on-screen stick drive the same hero
 * calls. Both paths write the static joystickAngle. Handlers are subscribed in OnEnable and
 * removed in OnDisable and OnDestroy, so they fire only while the component is enabled. Two static
 * flags gate the behaviour: joystickEnable, which HKJoystickManager sets, and isStopAnimation,
 * which is false between touch start and touch up.
 */
using UnityEngine;

public class HKJoystickListener : MonoBehaviour
{
    /// <summary>
    /// While a touch is held this is false, so neither the gamepad path nor move end puts the hero
    /// into idle.
    /// </summary>
    public static bool isStopAnimation = true;
    public static bool joystickEnable = true;
    private const string JOYSTICK_LEFT_NAME = "HKEasyJoystick";
    public static float joystickAngle;
    public static Vector2 axis;

    public static bool IsDebug = false;

    /// <summary>
    /// Tracks whether Idle has already been issued since gamepad input stopped, so Idle is called
    /// once per release rather than every frame.
    /// </summary>
    private bool joyhasIdle = true;


    private void RegionJoystickEvent()
    {
        EasyJoystick.On_JoystickMove += EasyJoystick_On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd += EasyJoystick_On_JoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart += EasyJoystick_On_JoystickTouchStart;
        EasyJoystick.On_JoystickTouchUp += EasyJoystick_On_JoystickTouchUp;
    }

    private void RemoveJoystickEvent()
    {
        EasyJoystick.On_JoystickMoveEnd -= EasyJoystick_On_JoystickMoveEnd;
        EasyJoystick.On_JoystickMove -= EasyJoystick_On_JoystickMove;
        EasyJoystick.On_JoystickTouchUp -= EasyJoystick_On_JoystickTouchUp;
        EasyJoystick.On_JoystickTouchStart -= EasyJoystick_On_JoystickTouchStart;
    }


    void OnDestroy()
    {
        RemoveJoystickEvent();
    }

    void OnDisable()
    {
        RemoveJoystickEvent();
    }

    void OnEnable()
    {
        RegionJoystickEvent();
    }

    void Update()
    {

        // Without a connected gamepad, or with an empty first name, Update does nothing and only
        // the on-screen stick moves the hero.
        if (Input.GetJoystickNames().Length == 0 || string.IsNullOrEmpty(Input.GetJoystickNames()[0]))
        {
            return;
        }

        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance() == null)
        {
            return;
        }
        HKHeroL _hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

        if (_hero == null || !joystickEnable)
        {
            return;
        }

        float _x = Input.GetAxis("Horizontal");
        float _z = Input.GetAxis("Vertical");
        // Atan2(x, z) measures degrees from +z toward +x. For example, x=1, z=0 gives 90, and x=0,
        // z=-1 gives 180.
        float _targetAngle = Mathf.Atan2(_x, _z) * Mathf.Rad2Deg;

        joystickAngle = _targetAngle;

        if (System.Math.Abs(_x) > 0f || System.Math.Abs(_z) > 0f)
        {
            // The camera's yaw is added so the direction is relative to the camera. For example,
            // stick 90 with camera 45 turns the hero to 135.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Rotate(_targetAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, false);

            // Run is started only from idle, so other states such as an attack are not overridden.
            if (_hero.IsIdle())
            {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Run();
            }

            joyhasIdle = false;
        }
        else
        {
            // Idle happens only when no touch is held, the hero is running, and the previous
            // gamepad frame had input.
            if (isStopAnimation && _hero.IsRun())
            {
                if (!joyhasIdle)
                {
                    _hero.Idle();
                    joyhasIdle = true;
                }
            }
        }
    }




    private void EasyJoystick_On_JoystickMove(MovingJoystick _move)
    {
        // Only the stick with this name moves the hero, and only while the joystick is enabled.
        if (_move.joystickName == JOYSTICK_LEFT_NAME && joystickEnable)
        {
            joystickAngle = _move.Axis2Angle(true);
            axis = _move.joystickAxis;

            if (IsDebug)
            {
                HKDebug.Log("angle = " + JoystickByCurrentCameraRotation());
            }

            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Rotate(joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, false);


            // Every move event rotates the hero and calls Run, and then broadcasts event 1092;
            // event 1086 follows only if the hero is navigating to a target.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Run();

            //打断寻路的时候发送一个事件
            HKEventSystem.getInstance().broadcastEvent(1092, null);

            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.m_navToTarget)
            {
                HKEventSystem.getInstance().broadcastEvent(1086, null);
            }


        }
    }

    private void EasyJoystick_On_JoystickMoveEnd(MovingJoystick _move)
    {
        if (_move.joystickName == JOYSTICK_LEFT_NAME)
        {
            // The angle returns to 0 when the stick is released, so JoystickByRotation reads 0
            // afterwards.
            joystickAngle = 0;

            if (isStopAnimation)
            {
                //恢复待机动作,如果不处于导航
                if (!HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.m_navToTarget)
                {
                    // The hero is not idled while navigating, so releasing the stick does not stop
                    // the route.
                    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Idle();
                }
            }
        }
    }

    private void EasyJoystick_On_JoystickTouchUp(MovingJoystick _move)
    {
        isStopAnimation = true;
    }

    private void EasyJoystick_On_JoystickTouchStart(MovingJoystick _move)
    {
        isStopAnimation = false;
    }


    /// <summary>
    /// Gives the stick angle in world terms by adding the camera yaw. For example, 30 plus 90 gives
    /// 120.
    /// </summary>
    public static float JoystickByCurrentCameraRotation()
    {
        if (IsDebug)
        {
            HKDebug.Log("摇杆角度 = " + HKJoystickListener.joystickAngle);
        }
        return joystickAngle + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation;
    }

    /// <summary>
    /// The raw stick angle, without the camera yaw.
    /// </summary>
    public static float JoystickByRotation()
    {
        return joystickAngle;
    }
}
