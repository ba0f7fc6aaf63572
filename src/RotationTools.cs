/*
 * Turns an axis (angleX, angleY, angleZ) and an angle into a rotation quaternion. When IsAnimation
 * is true, it also tweens the GameObject to that rotation with NGUI TweenRotation over duration.
 */
using UnityEngine;
public class RotationTools
{
    public static Quaternion ChangeRotation(GameObject parnetQuate,
                    float angleX, float angleY, float angleZ, float angle, bool IsAnimation, float duration)
    {
        Quaternion q = Quaternion.identity;
        // A null object returns identity and starts no tween.
        if (parnetQuate == null)
        {
            return q;
        }
        //计算额外的旋转角度
        angle = angle * 0.0174444446f;
        q.w = q.x = q.y = q.z = 0;
        //计算法向量
        float n = angleX * angleX + angleY * angleY + angleZ * angleZ;
        // A zero-length axis has no direction to normalize, so the zeroed q is returned.
        if (n <= 0)
        {
            if (IsAnimation)
            {
                TweenRotation.Begin(parnetQuate, duration, q);
            }
            return q;
        }
        // Normalizes the axis; for example (0,3,4) gives n = 25, the scale 1/5, and the axis
        // (0,0.6,0.8).
        n = 1/Mathf.Sqrt(n);
        angleX *= n;
        angleY*= n;
        angleZ *= n;
        // Uses the half-angle form: w is cos(angle/2) and x, y, z are sin(angle/2) times the unit
        // axis.
        float fCos = Mathf.Cos(0.5f*angle);
        float fSin = Mathf.Sin(0.5f*angle);
        q.w = fCos;
        q.x = fSin*angleX;
        q.y = fSin * angleY;
        q.z = fSin * angleZ;
        if (IsAnimation)
        {
            TweenRotation.Begin(parnetQuate,duration, q);
        }
        return q;
    }
}
