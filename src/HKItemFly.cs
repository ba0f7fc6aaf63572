/*
 * Moves its object each frame toward a target GameObject plus TargetOffset so that it arrives when
 * FlyTime runs out, then runs every ColliderActions entry. FlyTo starts the flight and schedules
 * speed changes from VariablePoints. Update applies Delay, the chosen speed and BiasForce. A
 * target destroyed mid-flight also triggers the actions.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class HKItemFly : MonoBehaviour
{
    #region 路径点相关

    // 飞行类型 
    private FlyType CurrentFlyType;

    //飞行类型
    public enum FlyType
    {
        //匀速类型
        Uniform = 0,

        //变速飞行
        Variable = 1


    }

    // 目标
    public GameObject Target;

    //飞行延迟
    public float Delay = 0;

    //正在飞行
    private bool isPlaying =false;

    // 已经飞行的时间
    private float hasFlyTime =0;

    // - I中途转点的变更飞行速度的时间
    public List<KeyValuePair<float, float>> VariablePoints = new List<KeyValuePair<float, float>>();

    /// <summary>
    /// 力点集合   -【暂时和匀速飞行使用】
    /// </summary>
    public List<KeyValuePair<float, float>> ForcePoints = new List<KeyValuePair<float, float>>();

    // 所有附加的力
    public Vector3 BiasForce = new Vector3();

    // 飞到目标点的偏移量
    public Vector3 TargetOffset = new Vector3();

    // -- 飞行总时间
    public float FlyTime = 1;

    // 碰撞事件，当飞行结束以后执行的所有事件
    public List<Action> ColliderActions = new List<Action>();

    // 默认的移动速度
    private float NormalSpeed = 1;

    #endregion



    #region 飞行

    // 指定目标（任意），进行飞行
    public void FlyTo(GameObject _target, FlyType _flytype = FlyType.Uniform)
    {
        // A null target is refused, and no flight starts.
        if (_target == null)
        {
            HKDebug.Error("需要指定一个有效的飞行目标", "HKDEBUG");
            return;
        }
        CurrentFlyType = _flytype;
        Target = _target;

        isPlaying = true;
        // hasFlyTime restarts, so calling FlyTo again begins a full FlyTime flight from the
        // current position.
        hasFlyTime = 0;
        NormalSpeed = 1f; // 正常速度就是1m/s;
        BianSuInit();
    }

    //变速运动初始化
    private void BianSuInit()
    {
        // Each VariablePoints key is a delay in seconds after FlyTo, and its value is the speed
        // factor set at that moment; (0.5, 2) doubles a Variable flight's speed after half a
        // second.
        foreach (KeyValuePair<float, float> point in VariablePoints)
        {
            KeyValuePair<float, float> currentPoint = point;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(currentPoint.Key, () => { NormalSpeed = currentPoint.Value; });
        }
    }

    private void Update()
    {
        // 如果没有开启移动，那么久不移动
        if (isPlaying == false || transform == null) { return; }

        // 目标消失，那么久爆炸，等于强制完成了飞行。
        if (Target == null)
        {
            // A vanished target ends the flight at once and still runs the actions.
            isPlaying = false;
            foreach (Action _action in ColliderActions)
            {
                _action();
            }
            return;
        }

        // 还有延迟的时候先不移动
        if (isPlaying && Delay > 0)
        {
            // Delay is spent before hasFlyTime starts counting, so the flight lasts Delay plus
            // FlyTime.
            Delay -= Time.deltaTime;
            return;
        }

        float normalLength = Vector3.Distance(this.transform.position, Target.transform.position + TargetOffset); //现在所有的线路距离       
        // Speed is remaining distance over remaining time, recomputed each frame so a moving
        // target is still reached on time; 3 units with 0.5 seconds left gives 6 units per second.
        float normalTime = normalLength/(FlyTime - hasFlyTime);

        //匀速运动需要的移动速度 
        float speed = normalTime;
        switch (CurrentFlyType)
        {
            case FlyType.Variable:
                speed = normalTime*NormalSpeed;
                break;
            default:
                break;
        }

        // 修改力速度
        Vector3 totalBiasForce = BiasForce*((FlyTime - hasFlyTime)/FlyTime);

        //计算方向向量
        Vector3 normalVector =
            (Target.transform.position + TargetOffset - this.transform.position).normalized;

        // BiasForce is scaled by normalTime/speed, which is 1 for Uniform flights and
        // 1/NormalSpeed for Variable ones.
        this.transform.position = this.transform.position +
                                  (normalVector*speed + BiasForce*(normalTime/speed))*Time.deltaTime;

        //更新纪录
        hasFlyTime += Time.deltaTime;

        // Arrival is decided by time, not distance: the actions run on the first frame where
        // hasFlyTime exceeds FlyTime.
        if (hasFlyTime > FlyTime)
        {
            isPlaying = false;
            foreach (Action _action in ColliderActions)
            {
                _action();
            }
        }
    }

    #endregion
}
