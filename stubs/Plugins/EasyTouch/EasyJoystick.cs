// Stand-in for the EasyTouch plugin: EasyJoystick, the on-screen joystick and its events (written from its callers in src/). No touch
// screen: a host drags the stick (Drag), and its Update raises the events a held stick raises, a frame at a time.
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

    private Vector2 dragAxis;
    private int dragFrames;

    /// <summary>The stick held at axis (x right, y up, each -1..1) for the given frames, then let go.</summary>
    public void Drag(Vector2 axis, int frames)
    {
        dragAxis = axis;
        dragFrames = frames;
        On_JoystickTouchStart?.Invoke(Moving());
    }

    void Update()
    {
        if (dragFrames <= 0)
        {
            return;
        }
        On_JoystickMove?.Invoke(Moving());
        if (--dragFrames == 0)
        {
            On_JoystickTouchUp?.Invoke(Moving());
            On_JoystickMoveEnd?.Invoke(Moving());
        }
    }

    private MovingJoystick Moving()
    {
        return new MovingJoystick { joystickName = name, joystickAxis = dragAxis };
    }
}
