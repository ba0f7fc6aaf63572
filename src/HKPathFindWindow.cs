/*
 * Guide arrow that points the player toward findPoint in instance scenes. Each frame, Update
 * rotates rotateObj about z by the angle between the hero's camera-facing forward and the
 * direction to the point. It turns spriteGo back by the same angle so the sprite stays upright. A
 * zero findPoint means no target and hides the arrow. A later SetFindPoint tweens the arrow over
 * 0.5 seconds with DOTween, and isChangePoint pauses Update until the tween completes. The helper
 * object sourceCube is created on first use to work out that forward.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 寻路引导箭头
/// </summary>
public class HKPathFindWindow : HKUIWindowBase
{
    public GameObject rotateObj;    //旋转的物体
    public UISprite spriteGo;
    public Vector3 findPoint = Vector3.zero;        //寻找的点
    public bool isChangePoint = false;
    public GameObject sourceCube;

    public override void OnOpen()
    {
        isChangePoint = false;
        base.OnOpen();
    }

    public override void OnClose()
    {
        isChangePoint = false;
        base.OnClose();
    }

    void Update()
    {
        // A target lying exactly at the world origin is treated as no target.
        if (findPoint == Vector3.zero)
        {
            SetRotateObjActive(false);
            return;
        }
        // Outside scenes whose name contains "HKInstance", the arrow keeps its last rotation and
        // visibility.
        if (!HKToolsUtil.GetCurrentSceneNameByRuntime().Contains("HKInstance"))
        {
            return;
        }
        if (isChangePoint)
        {
            return;
        }
        rotateObj.transform.localEulerAngles = new Vector3(0, 0, GetEulerAngles(findPoint));
        spriteGo.transform.localEulerAngles = new Vector3(0, 0, GetEulerAngles(findPoint) * -1);
        SetRotateObjActive(true);
    }

    /// <summary>
    /// 获取下一个目标点的相对角度
    /// </summary>
    /// <param name="_findPoint"></param>
    /// <returns></returns>
    float GetEulerAngles(Vector3 _findPoint)
    {
        CreateSourceCube();
        sourceCube.transform.position = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position;
        // The cube is placed at the hero and turned to the camera's myRotation yaw, so its forward
        // is the camera's horizontal facing.
        sourceCube.transform.localEulerAngles = new Vector3(0, HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, 0);
        Vector3 f = _findPoint - sourceCube.transform.position;
        Vector3 sourceFowadr = sourceCube.transform.forward;
        return angle_360(f, sourceFowadr);
    }

    float angle_360(Vector3 from_, Vector3 to_)
    {
        // Vector3.Angle only returns 0 to 180, so the sign of the cross product's y picks the
        // side. An angle of 90 with a negative y becomes 270.
        if (Vector3.Cross(from_, to_).y > 0)
        {
            return Vector3.Angle(from_, to_);
        }
        else
        {
            return 360 - Vector3.Angle(from_, to_);
        }
    }

    void CreateSourceCube()
    {
        if (sourceCube != null)
        {
            return;
        }
        sourceCube = new GameObject();
        sourceCube.transform.parent = null;
    }

    public void SetFindPoint(Vector3 _newPoint)
    {
        // The first point is not tweened; Update snaps the arrow to it on the next frame.
        bool isFrist = (findPoint == Vector3.zero);
        findPoint = _newPoint;
        if (isFrist)
        {
            return;
        }
        isChangePoint = true;
        float f = GetEulerAngles(_newPoint);
        rotateObj.transform.DORotate(new Vector3(0, 0, f), 0.5f).OnComplete(() =>
        {
            isChangePoint = false;
        });
    }

    public void ClearPoint()
    {
        SetRotateObjActive(false);
        findPoint = Vector3.zero;
    }

    void SetRotateObjActive(bool isActive)
    {
        if (rotateObj.activeInHierarchy != isActive)
        {
            rotateObj.SetActive(isActive);
        }
    }

}
