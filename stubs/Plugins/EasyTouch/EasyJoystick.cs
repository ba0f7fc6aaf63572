// Stand-in for the EasyTouch plugin: EasyJoystick, the on-screen joystick and its events (written from its callers in src/; no touch input comes, so they are not raised).
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);
    public delegate void JoystickTouchStartHandler(MovingJoystick move);
    public delegate void JoystickTouchUpHandler(MovingJoystick move);

    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;
    public static event JoystickTouchStartHandler On_JoystickTouchStart;
    public static event JoystickTouchUpHandler On_JoystickTouchUp;

    public Vector2 JoystickPositionOffset;
}
