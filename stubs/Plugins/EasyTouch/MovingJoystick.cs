// Stand-in for the EasyTouch plugin: MovingJoystick, what a joystick event reports (written from its callers in src/).
using System;
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;

    /// <summary>The stick's angle from straight up, clockwise.</summary>
    public float Axis2Angle(bool inDegree)
    {
        float angle = (float)Math.Atan2(joystickAxis.x, joystickAxis.y);
        return inDegree ? angle * (float)(180 / Math.PI) : angle;
    }
}
