/*
 * Drives the main camera's field of view and follow-camera settings while the hero is inside this
 * trigger zone, blending linearly from the values in effect at entry to the targets in info over
 * info.delay seconds. Update keeps calling Init until the follow camera exists; Init places the
 * zone from info and sets up a box or capsule trigger. OnTriggerEnter calls EnterInit, which
 * snapshots the starting values and works out per-second rates. Update then moves proc toward end
 * while entering, or back toward start after OnTriggerExit, and Process writes base plus rate
 * times proc. The static curentChangeMainCamera lets only one zone drive the camera at a time, and
 * a zone entered while another is active takes over that zone's StartNode.
 */
using UnityEngine;
/// <summary>
/// 挂在触发镜头脚本的位置上~
/// </summary>
public class HKChangeMainCamera : MonoBehaviour
{
    //相机参数配置文件
    public HKMainCameraInfo info ;
    /// <summary>
    /// Fetched from HKCameraManager in Init; while it is null, Init returns early and Update tries
    /// again next frame.
    /// </summary>
    [HideInInspector]
    //相机跟随贴本
    public HKSmoothFollow smoothFollow = null;

    //main 相机视野参数
    private Camera camera ;
    //某个属性一共执行的时间
    private float start;
    private float end; 
    /// <summary>
    /// proc is elapsed blend time in seconds. It rises from start (0) toward end (info.delay) while
    /// entering and falls back toward start while blending out, and Process multiplies the InfoNode
    /// rates by it.
    /// </summary>
    private float proc;
    //某个属性每帧改变的量
    private HKMainCameraInfo InfoNode;
    //开始改变状态前的数值 可用于相机退出时间的恢复
    private HKMainCameraInfo StartNode;
    //用于存储当前相机的属性
    private HKMainCameraInfo TempNode;
    //相机看向的脚本
    private GameObject CameraAnchorGameObject;
    //节点是否是第一次进来(首先赋值translate)的Main相机参数
    public static HKChangeMainCamera curentChangeMainCamera = null;
    /// <summary>
    /// Set only when Init runs to its end. EnterInit and Process read the nodes and camera that
    /// Init creates.
    /// </summary>
    private bool isInit = false;
    //判断当前节点是进入主相机还是退出主相机~ true 为进入 false为退出
    private bool isEnter = false;

    public void Init()
    {
        smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow() ;
        if(smoothFollow == null)
        {
            return;
        }
        start = 0;
        end = info.delay;
        proc = 0;
        // InfoNode holds per-second rates and StartNode the pre-entry values. Each zone gets fresh
        // instances, though EnterInit may replace StartNode with another zone's.
        InfoNode = ScriptableObject.CreateInstance<HKMainCameraInfo>();
        StartNode = ScriptableObject.CreateInstance<HKMainCameraInfo>();

        this.transform.position = info.pos ;
        this.transform.rotation = info.rotation;
        this.transform.localScale = info.size;

        //存储相机参数之后 不需要等待相机赋值
        camera = smoothFollow.gameObject.GetComponent<Camera>();

        // Only one trigger shape is kept. A rect zone gets a trigger BoxCollider and loses any
        // CapsuleCollider, and a circular zone gets the reverse. Any other ShapeType leaves the
        // colliders as they are.
        if (info.ShapeType == HKMainCameraInfo.RectType.rect)
        {
            CapsuleCollider capsule = this.gameObject.GetComponent<CapsuleCollider>() ;
            if (capsule != null)
            {
                Destroy(capsule);
            }
            //然后设置碰撞框是否触发
            if (this.gameObject.GetComponent<BoxCollider>() == null)
            {
                this.gameObject.AddComponent<BoxCollider>();
            }
            this.gameObject.GetComponent<BoxCollider>().isTrigger = true;
        }
        else if (info.ShapeType == HKMainCameraInfo.RectType.circular)
        {
            BoxCollider box = this.gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                Destroy(box);
            }
            if (this.gameObject.GetComponent<CapsuleCollider>() == null)
            {
                this.gameObject.AddComponent<CapsuleCollider>();
            }
            this.gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
        }
        isInit = true;
    }

    /// <summary>
    /// Re-entering the zone that is already current only turns isEnter back on. A blend out that
    /// was under way then reverses from its present proc, with no new rates.
    /// </summary>
    public void EnterInit()
    {
        if (null == CameraAnchorGameObject)
        {
            CameraAnchorGameObject = GameObject.Find("CameraAnchor");
        }
        if (curentChangeMainCamera == this)
        {
            isEnter = true ;
            return ;
        }
        TempNode = null ;
        proc = 0;
        // With no active zone, the live camera values become StartNode, so the blend base equals
        // the values the rates below are measured from.
        if (curentChangeMainCamera == null)
        {
            StartNode.fov = camera.fieldOfView;
            StartNode.Distance = smoothFollow.distance;
            StartNode.Height = smoothFollow.height;
            StartNode.HeightDamping = smoothFollow.heightDamping;
            StartNode.RotationDamping = smoothFollow.rotationDamping;
            StartNode.MyRotation = smoothFollow.myRotation;
            StartNode.CenterOffsetX = smoothFollow.centerOffsetX;
            StartNode.CenterOffsetY = smoothFollow.centerOffsetY;

            if (null != CameraAnchorGameObject)
            {
                StartNode.CameraAnchorLocalY = CameraAnchorGameObject.transform.localPosition.y;
            }
        }
        else //此时上一个节点还没有退出
        {
            // Another zone is still active. This zone shares that zone's StartNode object, so
            // leaving goes back to the view from before the first zone, and neither branch below
            // writes into it.
            StartNode = curentChangeMainCamera.StartNode;
            if (curentChangeMainCamera.isEnter) //从里往外改~
            {
                TempNode = new HKMainCameraInfo();
                TempNode.fov = camera.fieldOfView;
                TempNode.Distance = smoothFollow.distance;
                TempNode.Height = smoothFollow.height;
                TempNode.HeightDamping = smoothFollow.heightDamping ;
                TempNode.RotationDamping = smoothFollow.rotationDamping;
                TempNode.MyRotation = smoothFollow.myRotation;
                TempNode.CenterOffsetX = smoothFollow.centerOffsetX;
                TempNode.CenterOffsetY = smoothFollow.centerOffsetY;
                proc = 0; //进行从里往外的相机 那么进度条开始应该为0
                //退出的数据就保持不变咯~
            }
            else
            {
                // The previous zone was blending back: its mid-blend values are where this blend
                // starts, kept in TempNode as above.
                TempNode = new HKMainCameraInfo();
                TempNode.fov = camera.fieldOfView;
                TempNode.Distance = smoothFollow.distance;
                TempNode.Height = smoothFollow.height;
                TempNode.HeightDamping = smoothFollow.heightDamping;
                TempNode.RotationDamping = smoothFollow.rotationDamping;
                TempNode.MyRotation = smoothFollow.myRotation;
                TempNode.CenterOffsetX = smoothFollow.centerOffsetX;
                TempNode.CenterOffsetY = smoothFollow.centerOffsetY;

                if (null != CameraAnchorGameObject)
                {
                    TempNode.CameraAnchorLocalY = CameraAnchorGameObject.transform.localPosition.y;
                }
            }
        }
        //计算当前每帧的变化量。
        InfoNode.fov = (info.fov - camera.fieldOfView) / (info.delay);
        // proc advances by Time.deltaTime, so these are rates per second rather than per frame.
        // For example, fov 60 now, target 40 and delay 2 give -10, so proc 1 yields 50 and proc 2
        // yields 40.
        InfoNode.Distance = (info.Distance - smoothFollow.distance) / (info.delay);
        InfoNode.Height = (info.Height - smoothFollow.height) / (info.delay);
        InfoNode.HeightDamping = (info.HeightDamping - smoothFollow.heightDamping) / (info.delay);
        InfoNode.RotationDamping = (info.RotationDamping - smoothFollow.rotationDamping) / (info.delay);
        InfoNode.MyRotation = (info.MyRotation - smoothFollow.myRotation) / (info.delay);
        InfoNode.CenterOffsetX = (info.CenterOffsetX - smoothFollow.centerOffsetX) / (info.delay);
        InfoNode.CenterOffsetY = (info.CenterOffsetY - smoothFollow.centerOffsetY) / (info.delay);
        if (null != CameraAnchorGameObject)
        {
            InfoNode.CameraAnchorLocalY = (info.CameraAnchorLocalY - CameraAnchorGameObject.transform.localPosition.y) / (info.delay);
        }
        // Claiming the static last makes any previously active zone's Update return early from the
        // next frame on, so only this zone writes the camera.
        curentChangeMainCamera = this;
    }

    void Update()
    {
        if (!isInit)
        {
            Init();
        }
        if (null == CameraAnchorGameObject)
        {
            CameraAnchorGameObject = GameObject.Find("CameraAnchor");
        }
        //开始代码
        if (null == curentChangeMainCamera || curentChangeMainCamera != this )
        {
            return;
        }
        //根据当前触发区域是进入还是离开 在下面进行判断
        if (isEnter) //往里进入的相机
        {
            // Once proc reaches end the targets hold. A non-rect zone then gives up control at
            // once and leaves the camera on its targets. A rect zone stays current and returns
            // here every frame until the hero leaves.
            if (proc >= end) //如果已经到了 end  则结束相机
            {
                if (curentChangeMainCamera.info.isRect == false) //矩形区域 相机不还原
                {
                    isEnter = false;
                    curentChangeMainCamera = null ;
                }
                // Clearing TempNode makes a later blend out of a rect zone use StartNode as its
                // base.
                TempNode = null;
                return;
            }
            proc += Time.deltaTime;
            Process();
        }
        else
        {
            // Non-rect zones never blend out, and OnTriggerExit ignores them as well.
            if (!info.isRect)
            {
                return;
            }
            // proc may have stepped slightly below 0 on the last frame. This exact write puts the
            // camera on the pre-entry values before the zone gives up control.
            if (proc <= start)
            {
                camera.fieldOfView = StartNode.fov;
                smoothFollow.distance = StartNode.Distance;
                smoothFollow.height = StartNode.Height;
                smoothFollow.heightDamping = StartNode.HeightDamping;
                smoothFollow.rotationDamping = StartNode.RotationDamping;
                smoothFollow.myRotation = StartNode.MyRotation;
                smoothFollow.centerOffsetX = StartNode.CenterOffsetX;
                smoothFollow.centerOffsetY = StartNode.CenterOffsetY;
                curentChangeMainCamera = null;
                return;
            }
            // Running proc backwards retraces the same line, so a blend left at proc 2 takes about
            // 2 seconds to return.
            proc -= Time.deltaTime;
            Process();
        }
    }
    /// <summary>
    /// 执行某个相机属性
    /// </summary>
    private void Process()
    {
        // Value = base + rate * proc. The base is TempNode when this zone took over another zone's
        // blend, and StartNode otherwise.
        if (TempNode == null)
        {
            camera.fieldOfView = StartNode.fov + InfoNode.fov * proc;
            smoothFollow.distance = StartNode.Distance + InfoNode.Distance * proc;
            smoothFollow.height = StartNode.Height + InfoNode.Height * proc;
            smoothFollow.heightDamping = StartNode.HeightDamping + InfoNode.HeightDamping * proc;
            smoothFollow.rotationDamping = StartNode.RotationDamping + InfoNode.RotationDamping * proc;
            smoothFollow.myRotation = StartNode.MyRotation + InfoNode.MyRotation * proc;
            smoothFollow.centerOffsetX = StartNode.CenterOffsetX + InfoNode.CenterOffsetX * proc;
            smoothFollow.centerOffsetY = StartNode.CenterOffsetY + InfoNode.CenterOffsetY * proc;
        }
        else
        {
            camera.fieldOfView = TempNode.fov + InfoNode.fov * proc;
            smoothFollow.distance = TempNode.Distance + InfoNode.Distance * proc;
            smoothFollow.height = TempNode.Height + InfoNode.Height * proc;
            smoothFollow.heightDamping = TempNode.HeightDamping + InfoNode.HeightDamping * proc;
            smoothFollow.rotationDamping = TempNode.RotationDamping + InfoNode.RotationDamping * proc;
            smoothFollow.myRotation = TempNode.MyRotation + InfoNode.MyRotation * proc;
            smoothFollow.centerOffsetX = TempNode.CenterOffsetX + InfoNode.CenterOffsetX * proc;
            smoothFollow.centerOffsetY = TempNode.CenterOffsetY + InfoNode.CenterOffsetY * proc;
        }
    }

    /// <summary>
    /// 进入触发区域 开始放大视野
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter(Collider collision)
    {
        // Only colliders whose object carries HKHeroL start a blend; anything else passing through
        // is ignored.
        if (collision.collider.gameObject.GetComponent<HKHeroL>() != null)
        {
            HKDebug.Log("英雄进来了", "g", HKDebug.HKDEBUG);
            isEnter = true;
            EnterInit();
        }
    }
    /// <summary>
    /// 离开触发区域 开始缩小视野
    /// </summary>
    /// <param name="collision">当前碰撞的物体(是人物对象)</param>
    void OnTriggerExit(Collider collision)
    {
        //需要根据触发区域属性  进行判断是否需要缩小
        if (!info.isRect)
        {
            return;
        }
        // Exits from a zone that is no longer current are ignored, because a newer zone owns the
        // camera and StartNode.
        if (curentChangeMainCamera != this)
        {
            return;
        }
        if(collision.collider.gameObject.GetComponent<HKHeroL>() != null)
        {
            HKDebug.Log("英雄出去了!", "g", HKDebug.HKDEBUG);
            // Update now runs proc down from wherever it stands, so leaving mid-blend reverses
            // from that point.
            isEnter = false;
        }
    }
}
