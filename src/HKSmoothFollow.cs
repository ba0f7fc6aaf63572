/*
 * Each LateUpdate eases the camera's yaw toward myRotation and its height toward the target's
 * height plus height and heightOffset. It then places the camera distance plus distanceOffset
 * behind a center point shifted sideways and upward from the target, and looks at a point targetY
 * above that center. LateUpdate runs after Update, so the target has already moved this frame.
 */
using UnityEngine;

/// <summary>
/// 主相机跟随：相机保持在目标后方 distance、上方 height 处，朝向 myRotation(世界Y角)，
/// 高度与角度按阻尼平滑过渡，centerOffset 使画面中心偏移，distanceOffset/heightOffset 为设置里的远近调节
/// </summary>
public class HKSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;
    /// <summary>
    /// 相机的Y轴角度
    /// </summary>
    public float myRotation;
    public float centerOffsetX;
    public float centerOffsetY;
    /// <summary>
    /// 看向目标的高度
    /// </summary>
    public float targetY = 1f;
    public float distanceOffset;
    public float heightOffset;
    /// <summary>
    /// 是否跟随
    /// </summary>
    public bool isEnable = true;
    /// <summary>
    /// 锁定相机角度(不再看向目标)
    /// </summary>
    public bool isLockCamera;
    /// <summary>
    /// 锁定相机位置
    /// </summary>
    public bool isLockCameraPostion;

    void LateUpdate()
    {
        if (!isEnable || target == null)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        float currentAngle = transform.eulerAngles.y;
        // Repeat wraps the difference into [-180, 180) so the camera turns the short way: current
        // 350, wanted 10 gives Repeat(200, 360) - 180 = 20, not -340.
        float deltaAngle = Mathf.Repeat(myRotation - currentAngle + 180f, 360f) - 180f;
        // Clamp01 caps the blend at 1 so a long frame snaps to the goal instead of overshooting;
        // with damping 3 at 0.02 s the camera closes 6% of the gap.
        float angle = currentAngle + deltaAngle * Mathf.Clamp01(rotationDamping * deltaTime);
        float wantedHeight = target.position.y + height + heightOffset;
        float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, Mathf.Clamp01(heightDamping * deltaTime));

        Quaternion rotation = Quaternion.Euler(0, angle, 0);
        Vector3 right = rotation * Vector3.right;
        Vector3 center = target.position + right * centerOffsetX + Vector3.up * centerOffsetY;
        if (!isLockCameraPostion)
        {
            Vector3 position = center - rotation * Vector3.forward * (distance + distanceOffset);
            // The y from the rotated offset is replaced by the damped height, lifted by the same
            // centerOffsetY the center uses.
            position.y = currentHeight + centerOffsetY;
            transform.position = position;
        }
        // Position and look locks are independent: with only isLockCamera set, the camera still
        // moves but keeps its last rotation.
        if (!isLockCamera)
        {
            transform.LookAt(center + Vector3.up * targetY);
        }
    }
}
