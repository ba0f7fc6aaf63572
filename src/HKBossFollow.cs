/*
 * Places this object, in practice a camera, on the far side of Center from Target, at
 * ToCenterDistance past Center on the XZ plane, plus the offsets. Each Update it computes NextPos
 * and holds still while Target is within 1.5 units of Center. Otherwise it moves a fraction of the
 * gap, using MaxSpeed when far and MoveSpeed when near. It turns either toward Center or along the
 * Target-from-Center direction, then copies the yaw into HKSmoothFollow so that camera carries on
 * from the same heading.
 */
using UnityEngine;

public class HKBossFollow : MonoBehaviour
{
    public GameObject Target;
    public HKSpriteL Center;
    public Vector3 CenterOffset = default(Vector3);
    public Vector3 CameraOffset = default(Vector3);
    /// <summary>
    /// How far past Center, away from Target, the camera is placed.
    /// </summary>
    public float ToCenterDistance = 5;
    public float MoveSpeed = 1;
    /// <summary>
    /// Used both as the distance that counts as far and as the catch-up factor when far.
    /// </summary>
    public float MaxSpeed = 8;
    public float MoveLimit = 0.5f;

    /// <summary>
    /// 3D vector from Target to Center, used for the facing when FangAnA is false.
    /// </summary>
    Vector3 direciton;
    Vector3 NextPos;

    /// <summary>
    /// MaxSpeed and MoveLimit keep their serialized values, because they are not set here.
    /// </summary>
    public void SetParam(GameObject _target, HKSpriteL _center,
        Vector3 _centerOffset, Vector3 _cameraOffset,float _moveSpeed, float _toCenterDistance)
    {
        Target = _target;

        Center = _center;

        CenterOffset = _centerOffset;

        CameraOffset = _cameraOffset;

        MoveSpeed = _moveSpeed;

        ToCenterDistance = _toCenterDistance;
    }



    /// <summary>
    /// True means the camera faces Center plus CenterOffset; false means it faces along the
    /// direction from Center toward Target.
    /// </summary>
    public bool FangAnA = true;

    /// <summary>
    /// A variant of the placement in Update that flattens Y and moves at MaxSpeed every frame, with
    /// no height or distance thresholds.
    /// </summary>
    private void FunctionA()
    {
        Vector3 target =new Vector3(Target.transform.position.x,0.0f,Target.transform.position.z);
        Vector3 center = new Vector3(Center.transform.position.x, 0.0f, Center.transform.position.z);

        //调整摄像机的距离
        Vector3 direciton0 = center - target;

        bool isHeroOverlapBoss = Vector2.Distance(center, target) < 3.0f;

        float distance = ToCenterDistance;

        if (isHeroOverlapBoss)
        {
            distance = ToCenterDistance + 2;
        }

        NextPos = Center.HKTransform.position + CenterOffset + direciton0.normalized * distance;

        NextPos += CameraOffset;

        Vector3 dir = NextPos - transform.position;
        transform.position += dir * MaxSpeed  * Time.deltaTime;
        transform.rotation = Quaternion.LookRotation(-direciton0.normalized * Time.deltaTime * MaxSpeed);

        //保证漫游摄像机可继续运动
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation = transform.rotation.eulerAngles.y;
    }


    void Update()
    {
        // Nothing happens until both ends have been set through SetParam or the inspector.
        if (Target == null || Center == null)
            return;

        

        // The names are swapped: target holds Center's XZ and center holds Target's XZ, so dir
        // below points from Target toward Center.
        Vector2 target = new Vector2(Center.HKTransform.position.x, Center.HKTransform.position.z);
        Vector2 center = new Vector2(Target.transform.position.x, Target.transform.position.z);

        // This check uses full 3D distance, unlike the XZ vectors used for placement.
        bool isHeroOverlapBoss = Vector3.Distance(Center.HKTransform.position, Target.transform.position) < 1.5f;


        CharacterController characterController = Target.GetComponent<CharacterController>();
        if (characterController != null)
        {
            if (characterController.enabled == false)
            {
                
            }
        }

        Vector2 centerXZ = new Vector2(Center.HKTransform.position.x, Center.HKTransform.position.z);

        Vector2 dir = (target - center);
        direciton = Center.HKTransform.position - Target.transform.position;

        float distance = ToCenterDistance;

        if (isHeroOverlapBoss)
        {
            distance = ToCenterDistance + 2;
        }

        // Example: Center at XZ (0,0), Target at (0,-4), ToCenterDistance 5 and zero offsets give
        // dir (0,1) and offset (0,5), which is 5 units past Center, opposite Target.
        Vector2 offset = centerXZ + new Vector2(CenterOffset.x, CenterOffset.z) + dir.normalized * distance;

        NextPos = new Vector3(offset.x, Center.HKTransform.position.y + CenterOffset.y, offset.y);

        NextPos += CameraOffset;

        //如果摄像机height变换太小不执行变化
        if (Mathf.Abs(NextPos.y - transform.position.y) < 0.5f)
        {
            NextPos.y = transform.position.y;
        }

        // When Target stands on Center, the direction between them is unstable, so the camera
        // stays where it is this frame.
        if (isHeroOverlapBoss)
        {
            return;
        }

        // Example: MaxSpeed 8 and deltaTime 0.02 close 16% of the gap this frame. Between 0.1 and
        // MaxSpeed, MoveSpeed sets the fraction instead, and within 0.1 the camera does not move.
        if (Vector3.Distance(transform.position, NextPos) > MaxSpeed)
        {
            Vector3 _dir = NextPos - transform.position;
            transform.position += _dir * MaxSpeed*Time.deltaTime;

            if (FangAnA)
            {
                Vector3 direciton2 = Center.HKTransform.position + CenterOffset - transform.position;
                // Scaling by the positive deltaTime and speed factor leaves the direction
                // unchanged, so only the orientation toward Center matters.
                transform.rotation = Quaternion.LookRotation(direciton2.normalized * Time.deltaTime * MaxSpeed);
            }
            else
            {
                if (!isHeroOverlapBoss)
                {
                    // -direciton is Target minus Center, so the camera looks past Center toward
                    // Target.
                    transform.rotation = Quaternion.LookRotation(-direciton.normalized * Time.deltaTime * MaxSpeed);
                }
            }
        }
        else if (Vector3.Distance(transform.position, NextPos) > 0.1f)
        {
            Vector3 _dir = NextPos - transform.position;
            transform.position += _dir * Time.deltaTime * MoveSpeed;

            if (FangAnA)
            {
                Vector3 direciton2 = Center.HKTransform.position + CenterOffset - transform.position;
                transform.rotation = Quaternion.LookRotation(direciton2 * Time.deltaTime * MoveSpeed);
            }
            else
            {
                if (!isHeroOverlapBoss)
                {
                    transform.rotation = Quaternion.LookRotation(-direciton * Time.deltaTime * MoveSpeed);
                }

            }
        }

        //保证漫游摄像机可继续运动
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation = transform.rotation.eulerAngles.y;
    }
}
