/*
 * Keeps the object's world rotation at the value it had in Start by setting it again every frame.
 */
using UnityEngine;

/// <summary>
/// 将挂载对象世界坐标Rotation置0,[用于无晃动的近身判定区附近预警使用]
/// </summary>
public class HKWorldRotationZero : MonoBehaviour
{

    private Vector3 oldRotation;
    void Start()
    {
        oldRotation = gameObject.transform.eulerAngles;
    }

    void Update()
    {
        gameObject.transform.eulerAngles = oldRotation;
    }
}
