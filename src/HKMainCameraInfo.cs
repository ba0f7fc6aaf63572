/*
 * Camera settings asset: where the trigger region sits and its shape, plus the follow values the
 * camera blends to over delay seconds once inside it.
 */
using UnityEngine;

/// <summary>
/// 主相机参数配置：触发区域(位置、角度、大小、形状)与进入区域后相机要过渡到的跟随参数
/// </summary>
public class HKMainCameraInfo : ScriptableObject
{
    /// <summary>
    /// 触发区域形状
    /// </summary>
    public enum RectType
    {
        rect,       //矩形(BoxCollider)
        circular,   //圆形(CapsuleCollider)
    }

    public RectType ShapeType;
    /// <summary>
    /// 为true时离开区域相机不还原
    /// </summary>
    public bool isRect;
    /// <summary>
    /// pos, rotation and size place and scale the trigger region.
    /// </summary>
    public Vector3 pos;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 size = Vector3.one;

    /// <summary>
    /// 过渡时间(秒)
    /// </summary>
    public float delay;

    /// <summary>
    /// The fields from here down are the follow values the camera moves to.
    /// </summary>
    public float fov = 60f;
    public float Distance;
    public float Height;
    public float HeightDamping;
    public float RotationDamping;
    public float MyRotation;
    public float CenterOffsetX;
    public float CenterOffsetY;
    public float CameraAnchorLocalY;
}
