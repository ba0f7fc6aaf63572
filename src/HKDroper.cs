/*
 * Spawns item drops around a point and drives each one through flying, landing and pickup. AddDrop
 * chooses a start point, gets a ring of landing spots from HKFindTools, and schedules one
 * PackDropeItem plus Fly call per item at dropSpan intervals. PackDropeItem builds a root object,
 * a pooled shell that carries this component, and an optional pooled item model. Update then
 * dispatches on currentActionType. Flying moves the root along an arc, Down plays landing feedback
 * and waits for the hero or a timeout, and Back plays pickup feedback, calls the pickup callback,
 * shrinks the root and ends in safeDestroy. CountOfTheFloor is raised in Fly and lowered in Back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static HKShaderDefine;

/// <summary>
/// 一件装备是一个执行类，不想动，也不想重构，直接就这样了。
/// </summary>
public class HKDroper : MonoBehaviour
{
    // 掉落物品的路径
    private const string Path = "HKAsset/HKDropItems/";

    // 冲击动画曲线
    public AnimationCurve upAnimationCurve;

    // 掉落的时间
    public float dropTime = 0.4f;

    // 往上冲击的力量
    public float upPower = 10f;

    // 默认的地面技能
    public string CustomDropFx = "-1";

    public Vector3 drFxOffsetVector3 = Vector3.zero;

    // 拾取的延迟时间
    private float pickTime = 0.5f;

    // 当前的动画状态机
    public Animator animaotr;

    // 向下偏移的距离
    public Vector3 offsetDownPosition;

    /// <summary>
    /// Turns on extra logs in AddDrop and PackDropeItem, and makes AddDrop leave a numbered marker
    /// object at each drop origin.
    /// </summary>
    public static bool isDebug = false;

    // 半自动拾取
    public static bool isAutoPick = false;
    
    // 推人改变的值
    public static Vector2 xy = new Vector2(0.8f, 0.8f);

    // 执行掉落的时间间隔
    public static float dropSpan = 0.05f;

    // 掉落出来的预制体
    public GameObject modelPre;

    // 最顶层的装备实体
    public GameObject modelSub;

    // 掉落物的粒子特效
    private static Dictionary<int, string> DropFxDict = new Dictionary<int, string>()
    {
        { 1, "FX/CH/COM/FX_Com_Equdrop_Bai" },
        { 2, "FX/CH/COM/FX_Com_Equdrop_Green" },
        { 3, "FX/CH/COM/FX_Com_Equdrop_Blue" },
        { 4, "FX/CH/COM/FX_Com_Equdrop_Zi" },
        { 5, "FX/CH/COM/FX_Com_Equdrop" },
        { 6, "FX/CH/COM/FX_Com_Equdrop_Hong" }
    };

    // 拾取装备的特效
    private static string FlyFxPath = "FX/CH/COM/FX_Com_Pickup_D";

    // 拾取物的粒子特效
    private static Dictionary<int, string> PickFxDict = new Dictionary<int, string>()
    {
        { -1, "FX/CH/COM/FX_Com_Pickup_B" },
        { 1001, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1002, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1003, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1004, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1005, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1006, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1007, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1008, "FX/CH/COM/FX_Com_Pickup_C" },
        { 1009, "FX/CH/COM/FX_Com_Pickup_C" }
    };


    /// <summary>
    /// Root created by PackDropeItem at the spawn point; the shell holding this component is
    /// parented under it, Flying moves it, and safeDestroy destroys it.
    /// </summary>
    [HideInInspector]
    public GameObject parent;

    // 当前的状态
    public ActionType currentActionType;

    // 目标位置
    private Vector3 targetPos;

    // 对应的数据类
    public HKItemDataBase currentDataL;

    // 点击触发的委托
    private Action<HKItemDataBase> action;

    /// <summary>
    /// Update runs Flying, Down or Back for the matching state; None leaves the drop idle, and Back
    /// sets None so Update stops calling it during the shrink.
    /// </summary>
    public enum ActionType
    {
        None,
        Flying,
        Down,
        Back
    }

    // 水平飞行的速度
    private float v;

    /// <summary>
    /// Maps equipment_position to prefab names under Path; PackDropeItem only looks up positions 1
    /// to 6.
    /// </summary>
    private static readonly Dictionary<short, string> ItemNamesDictionary = new Dictionary<short, string>()
    {
        {8,"Ring"},
        {1,"Weapon"},
        {2,"BreastPlate"},
        {3,"Cuish"},
        {4,"Waistguard"},
        {5,"Bracelet"},
        {6,"HeadWear"},
        {7,"Necklace"}
    };


    /// <summary>
    /// 根据物品数据刷物品出来，飞出去
    /// </summary>
    /// <param name="_datas">物品数据</param>
    /// <param name="_fromPos">出现的位置</param>
    /// <param name="_pickUpAction">拾取的时候触发的委托（带一个对应对象类）</param>
    public static List<HKDroper> AddDrop(HKItemDataBase[] _datas, Vector3 _fromPos, Action<HKItemDataBase> _pickUpAction = null)
    {
        if (isDebug)
        {
            HKDebug.LogOrange("添加了掉落物品", "iphone6");
        }

        // 测试的时候用的，生成了掉落装备的位置。
        if (isDebug)
        {
            // dropCount only numbers these debug marker objects.
            dropCount++;
            GameObject gmt = new GameObject("死亡地点 " + dropCount);
            gmt.transform.position = _fromPos;
        }

        // 掉落锁定座位置，根据怪的地点，和对应的数字，然后生成一个圆圈用的那种。  这里取消了掉落堆叠
        List<HKDroper> dropers = new List<HKDroper>();
        // flyPos starts at the monster position and moves to the hero when the wall check fires,
        // so both the spawn point and the landing ring follow it.
        Vector3 flyPos = _fromPos;

        // 先判断 下 是否怪物会被墙壁给遮挡住，然后原地掉落
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // The wall check runs only while the hero's renderer exists and is enabled; otherwise the
        // drop starts at the monster position.
        if (hero.renderer != null && hero.renderer.enabled)
        {
            Vector3 noramlVector3 = _fromPos - hero.HKTransform.position;
            float useDistancce = Vector3.Distance(hero.HKTransform.position, _fromPos);

            // 要把高度往上挪，否则会被地面挡住
            Vector3 tmpTotPos = _fromPos;
            tmpTotPos.y += 1;

            // The ray starts 0.5 above the hero's position and points toward the monster, with a
            // length equal to their distance, so only walls between the two count.
            Vector3 tmpTotPos2 = hero.HKTransform.position;
            tmpTotPos2.y += 0.5f;

            // 如果发射的那条线被挡住了，那么就以英雄所在的地点作为起始地。
            if (Physics.Raycast(tmpTotPos2, noramlVector3.normalized, useDistancce, 1 << LayerMask.NameToLayer("HKWall") | 1 << LayerMask.NameToLayer("HKAirWall") | 1 << LayerMask.NameToLayer("HKFxWall")))
            {
                // A hit on the wall, air-wall or fx-wall layers moves both the spawn point and the
                // landing ring to the hero's position.
                _fromPos = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position;
                flyPos = _fromPos;
            }
        }

        // GetPosInRange fills dic with landing points around flyPos for posCount items; the lists
        // are flattened in dictionary order, and positions is read in step with the non-null
        // items.
        Dictionary<int, List<Vector3>> dic = new Dictionary<int, List<Vector3>>();
        int posCount = _datas.Length;
        HKFindTools.GetPosInRange(flyPos, 1, ref posCount, 0, ref dic);
        List<Vector3> positions = new List<Vector3>();
        foreach (List<Vector3> vecList in dic.Values)
        {
            positions.AddRange(vecList);
        }

        // Each drop starts dropSpan later than the previous one; with the default 0.05 and three
        // items, they spawn at 0, 0.05 and 0.1 seconds.
        float time = 0;
        int index = 0;
        foreach (HKItemDataBase itemDataL in _datas)
        {
            // A null entry is logged and skipped without using up a landing point or a time slot.
            if (itemDataL == null)
            {
                HKDebug.Log("本地没有id对应的物品，他喵的不掉了。", "r", "HKDEBUG");
                continue;
            }

            Vector3 pos = positions[index];
            // Lifts the landing point slightly above the point that was returned.
            pos.y += 0.05f;
            // The item and pos are held in per-iteration locals, so each delayed callback keeps
            // its own values.
            HKItemDataBase tmpItemDataL = itemDataL;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(time, (() =>
            {
                HKDroper drop;
                // Every drop spawns at flyPos and flies to its own ring position.
                PackDropeItem(flyPos, tmpItemDataL, out drop);
                // PackDropeItem returns null when no shell prefab could be loaded, and that item
                // is skipped.
                if (drop == null)
                {
                    return;
                }
                drop.currentDataL = tmpItemDataL;
                drop.action = _pickUpAction;
                drop.Fly(new Vector3(pos.x, pos.y, pos.z));
                // dropers gains entries only inside these delayed callbacks, not before this
                // method returns.
                dropers.Add(drop);
            }));

            index++;
            time += dropSpan;
        }

        return dropers;
    }

    /// <summary>
    /// 根据配置预加载.
    /// </summary>
    public static void PreLoadDropeItem(HKItemDataBase[] _datas)
    {
        // Builds each item once at the origin and tears it down right away through safeDestroy, so
        // the loading and pool work happens before real drops.
        HKDroper d = null;
        for (int i = 0; i < _datas.Length; i++)
        {
            PackDropeItem(Vector3.zero, _datas[i], out d);
            if (d != null)
            {
                d.safeDestroy();
            }

            d = null;
        }
    }

    /// <summary>
    /// Builds a new root at flyPos, a pooled shell under it and, if there is one, a pooled item
    /// model under the shell; drop is the shell's HKDroper component.
    /// </summary>
    private static void PackDropeItem(Vector3 flyPos, HKItemDataBase hkItemDataL, out HKDroper drop)
    {
        GameObject subObjectItem = null; // 对应的装备的实体，将会由脚本设置装备的性质
        GameObject modelObjPre = null; // 作为外壳，一开始是默认实体，如果是装备会换成椅子之类的，这个外壳会被销毁，但是实体不会销毁，
        string contentPath = string.Empty;
        // Equipment in slots 1 to 6 uses a per-slot shell prefab, with a fresh object dressed by
        // HKClothManager.ShowItem as the visible model.
        if (hkItemDataL.IsEquip() && hkItemDataL.equipment_position >= 1 && hkItemDataL.equipment_position <= 6)
        {
            // 设置装备数据的预制体 
            contentPath = ItemNamesDictionary[(short)hkItemDataL.equipment_position];
            modelObjPre = HKResLoad.GetInstance().Load(contentPath, false, AssetBundleType.Prefab, Path) as GameObject;

            // 实例化一个预制体出来，压根没有动画类，充当对应的装备的模型
            subObjectItem = new GameObject("Droper");
            HKClothManager.ShowItem(subObjectItem, hkItemDataL);
        }
        else
        {
            if (isDebug)
            {
                HKDebug.Log("掉落装备：" + hkItemDataL.name_i18n + "的kind为：" + hkItemDataL.kind, "iphone6", "HKDEBUG");
            }
            // 设置一些特殊的装备
            modelObjPre = HKResLoad.GetInstance().Load(hkItemDataL.avatar, false, AssetBundleType.Prefab, "HKAsset/HKDropItems/DropModels/") as GameObject;
            // 如果没有，那么久弹道未知道具。
            if (modelObjPre == null || modelObjPre.GetComponent<HKDroper>() == null)
            {
                // An avatar model that has no HKDroper is kept as the inner model and wrapped in
                // the generic OtherItems shell; with no model at all, only that shell is shown.
                if (modelObjPre != null)
                {
                    subObjectItem = modelObjPre;
                }
                modelObjPre = HKResLoad.GetInstance().Load("OtherItems", false, AssetBundleType.Prefab, Path) as GameObject;
            }
        }

        // The root holds the spawn position; the shell and model are reset to its local origin.
        GameObject partent = new GameObject();
        partent.transform.position = flyPos;

        // 添加Model外壳
        if (modelObjPre == null)
        {
            HKDebug.Error("掉了一个东西，但并没有预制体，物品：" + hkItemDataL.id + "预制体:" + hkItemDataL.avatar, "HKDEBUG");
            drop = null;
            return;
        }
        // The shell and the model both come from the pool, so their local transforms are reset
        // after they are parented.
        modelObjPre = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(modelObjPre, null, 3, 5);
        modelObjPre.transform.parent = partent.transform;
        modelObjPre.transform.localPosition = new Vector3();
        modelObjPre.transform.localRotation = new Quaternion();
        modelObjPre.transform.localScale = new Vector3(1, 1, 1);

        // 设置子装备Model特定装备
        if (subObjectItem != null)
        {
            subObjectItem = HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Take(subObjectItem, null, 3, 5);
            subObjectItem.transform.parent = modelObjPre.transform;
            subObjectItem.transform.localPosition = new Vector3();
            subObjectItem.transform.localRotation = new Quaternion();
            subObjectItem.transform.localScale = new Vector3(1, 1, 1);

            // 设置动画
            if (modelObjPre.GetComponent<Animator>() != null)
            {
                // The model gets its own Animator that uses the shell's controller, so it plays
                // the same clips.
                Animator animator = subObjectItem.AddComponent<Animator>();
                animator.runtimeAnimatorController = modelObjPre.GetComponent<Animator>().runtimeAnimatorController;
            }
            HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(subObjectItem, HKShaderType.Hightlight);
        }

        // 装备设置一次朝向
        partent.transform.Rotate(0, UnityEngine.Random.Range(0, 360), 0);

        // 赋值
        drop = modelObjPre.GetComponent<HKDroper>();
        // Reset here because a pooled shell may already have played its landing effects.
        drop.isSetFx = false;
        drop.modelPre = modelObjPre;
        drop.modelSub = subObjectItem;
        drop.parent = partent;
        // offsetDownPosition is added on top of the zeroed local position and shifts the shell
        // inside the root.
        drop.transform.localPosition += drop.offsetDownPosition;

        // 设置Layer层
        List<Transform> allChildren = HKFindTools.GetAllChildren(modelObjPre.transform);
        // Every transform returned by GetAllChildren for the shell, which includes the inner
        // model, is moved to the HKSpriteLayer layer.
        foreach (Transform child in allChildren)
        {
            child.gameObject.layer = LayerMask.NameToLayer("HKSpriteLayer");
        }
    }

    //========================= 下面是每一个Fly的代码==========

    private float lastTime;

    // 开始的位置
    private float StartTime;

    // 下去的开始位置
    private float Downtime;

    //冲击方向的 向量
    private Vector3 directionVector3;

    /// <summary>
    /// Lets the first-frame work in Down run only once per landing.
    /// </summary>
    private bool isSetFx = false;

    // 掉落物效果物体
    private GameObject currentFx;

    //- 飞行的方法
    private void Fly(Vector3 _targerPos)
    {
        HKAudio.Play("Sound_SceneFx_WoodDrop");

        targetPos = _targerPos;
        currentActionType = ActionType.Flying;
        // v is set so the distance is covered in dropTime; for example, 2 units with a dropTime of
        // 0.4 gives 5 units per second.
        v = Vector3.Distance(parent.transform.position, _targerPos) / dropTime;
        directionVector3 = (_targerPos - parent.transform.position).normalized;
        // Only the horizontal part of the direction is kept; height comes from the curve in
        // Flying.
        directionVector3.y = 0;
        StartTime = Time.time;
        lastTime = Time.time;

        // CountOfTheFloor rises here and is lowered again in Back.
        CountOfTheFloor++;
        // When an HKGuanQiaPlay instance exists, the item is reported to it with a count of 1 as
        // soon as the drop starts flying.
        if (HKGuanQiaPlay.Instance != null)
        {
            HKGuanQiaPlay.Instance.PickupItem(currentDataL.id, 1);
            HKDebug.Log(string.Concat("捡到了装备：", currentDataL.id, "数量为：", currentDataL.num, ". 品质为：", currentDataL.grade), "g");
        }
    }

    // 正在飞的状态
    private void Flying()
    {
        // A targetPos of Vector3.zero is treated as having no target, and the frame is skipped.
        if (targetPos == Vector3.zero)
        {
            return;
        }

        // 匀速运动
        float speed = (Time.time - lastTime) * v;
        lastTime = Time.time;

        //抛物动画
        float addHeight = upAnimationCurve.Evaluate((Time.time - StartTime) / dropTime); //动画的时间就是他的时间

        // Once dropTime has passed, the curve lift stops and only the fixed 0.2 sink per frame
        // remains, until the drop reaches the target height.
        if ((Time.time - StartTime) / dropTime >= 1)
        {
            addHeight = 0;
        }

        float flyleft = Vector2.Distance(new Vector2(parent.transform.position.x, parent.transform.position.z), new Vector2(targetPos.x, targetPos.z));
        // Horizontal movement stops within 0.1 units of the target, measured in the XZ plane.
        if (flyleft > 0.1f)
        {
            parent.transform.position = parent.transform.position + directionVector3 * speed;
        }

        // The lift is the curve value times upPower minus a constant 0.2, applied per frame; a
        // curve value of 0.05 with upPower 10 gives +0.3 this frame.
        Vector3 addHeightVector = Vector3.up * addHeight * upPower - Vector3.up * .2f; // 高度的向量
        parent.transform.position = parent.transform.position + addHeightVector; //应用上高度 
        // Falling below the target height snaps the root to the target and switches to Down.
        if (parent.transform.position.y < targetPos.y)
        {
            parent.transform.position = targetPos;
            currentActionType = ActionType.Down;
            Downtime = Time.time;
        }

        // Getting within 0.1 units of the target also ends the flight.
        if (Vector3.Distance(parent.transform.position, targetPos) < 0.1f)
        {
            Downtime = Time.time;
            currentActionType = ActionType.Down;
        }
    }






    /// <summary>
    /// On its first frame, plays the landing effect and sound. After pickTime, it hands over to
    /// Back when the hero is within 2 units, or after 5 seconds on the ground it sends a trail
    /// toward the hero and switches to Back.
    /// </summary>
    private void Down()
    {
        if (!isSetFx)
        {

            //- 掉落到地面的粒子特效 
            if (!String.IsNullOrEmpty(CustomDropFx) && CustomDropFx != "-1")
            {
                HKEffectDataBase _dataL = new HKEffectDataBase()
                {
                    path = CustomDropFx,
                    bindGameObject = parent,
                    effectBindPosType = EffectBindPosType.None,
                    relativelyCoordinateOffset = offsetDownPosition
                };
                GameObject go = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_dataL, parent);

            }
            else if (DropFxDict.ContainsKey(currentDataL.grade))
            {
                HKEffectDataBase _dataL = new HKEffectDataBase()
                {
                    path = DropFxDict[currentDataL.grade],
                    bindGameObject = parent,
                    effectBindPosType = EffectBindPosType.None,
                    relativelyCoordinateOffset = offsetDownPosition
                };
                GameObject go = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_dataL, parent);
            }

            // 掉落时间
            if (isAutoPick)
            {
                // With isAutoPick, the drop switches to Back 2 seconds after landing, wherever the
                // hero is.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, (() =>
                {
                    currentActionType = ActionType.Back;
                }));
            }

            HKAudio.Play("Sound_SceneFx_DropToFloor");
            isSetFx = true;
        }


        // pickTime is counted down by frame time before any pickup check; with 0.5, nothing is
        // collected in the first half second after landing.
        if (pickTime > 0)
        {
            pickTime -= Time.deltaTime;
            return;
        }

        // 如果地上有装备，不找了，直接拾取最近的那个摘除。
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;

        // 目标都不存在了，然他自己爆了就好了。
        if (hero == null)
        {
            return;
        }

        // 距离
        float len = Vector3.Distance(parent.transform.position, hero.transform.position);
        // A hero within 2 units of the root collects the drop through Back on the next frame.
        if (len <= 2)
        {
            currentActionType = ActionType.Back;
            return;
        }

        // 开启的时候就不会自动去找摘除地上的英雄，什么样子，一个一个拾取！！！ 有一层点击移动过去，要永久的移动才会自动捡起所有的道具。
        if (Time.time - Downtime > 5f && currentActionType == ActionType.Down)
        {
            // isAutoPick drops are left to the 2-second timer set above.
            if (isAutoPick)
            {
                return;
            }

            // The drop itself goes to Back right away; the separate object below only carries the
            // trail effect toward the hero.
            currentActionType = ActionType.Back;
            // 向英雄的位置飞行，然后自毁。
            GameObject obj = new GameObject("ItemFly create by : HKDroper");
            // Starts at this shell's position, which includes offsetDownPosition.
            obj.transform.position = transform.position;

            // 创建一个拖尾特效
            HKEffectDataBase dataL = new HKEffectDataBase()
            {
                path = FlyFxPath,
                bindGameObject = parent,
                effectBindPosType = EffectBindPosType.None,
                relativelyCoordinateOffset = offsetDownPosition
            };
            GameObject go = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(dataL, obj);

            // 添加飞行组件。
            HKItemFly fly = obj.AddComponent<HKItemFly>();
            // The trail flies at uniform speed for 1 second to a point 1.5 above the hero.
            fly.FlyTime = 1f;
            fly.TargetOffset = new Vector3(0f, 1.5f, 0f);
            // On arrival, the trail returns the shell and model to the pool and clears the fields,
            // so a later safeDestroy skips them.
            fly.ColliderActions.Add(() =>
            {
                if (modelPre != null)
                {
                    HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(modelPre);
                }
                if (modelSub != null)
                {
                    HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(modelSub);
                }

                modelPre = null;
                modelSub = null;
                Destroy(fly.gameObject);
            });
            fly.FlyTo(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject, HKItemFly.FlyType.Uniform);
        }
    }

    /// <summary>
    /// 拾取触发的方法
    /// </summary>
    private void Back()
    {
        // Pairs with the increment in Fly.
        CountOfTheFloor--;

        // 特效
        if (PickFxDict.ContainsKey(currentDataL.id))
        {
            HKEffectDataBase dataL = new HKEffectDataBase()
            {
                path = PickFxDict[currentDataL.id],
                IsRelativelyCoordinate = true,
                effectBindPosType = EffectBindPosType.None,
                relativelyCoordinateOffset = offsetDownPosition
            };
            GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(dataL, parent);
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.0f, () =>
            {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            });
        }
        else
        {
            HKEffectDataBase dataL = new HKEffectDataBase()
            {
                path = PickFxDict[-1],
                IsRelativelyCoordinate = true,
                effectBindPosType = EffectBindPosType.None,
                relativelyCoordinateOffset = offsetDownPosition
            };
            GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(dataL, parent);

            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.0f, () =>
            {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            });
        }

        // 拾取提示信息
        if (currentDataL.kind == HKItemDefine.ItemKind.Stone)
        {
            // Stones take their text color from a separate grade color function; the name is
            // wrapped in NGUI color tags.
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(String.Format("拾取到:[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Stone_Str((byte)currentDataL.grade), currentDataL.name_i18n), false);
        }
        else
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(String.Format("拾取到:[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)currentDataL.grade), currentDataL.name_i18n), false);
        }

        // Medicine plays a bag sound, and everything else plays a generic pickup sound.
        switch (currentDataL.kind)
        {
            case HKItemDefine.ItemKind.Medic: // 药水
                HKAudio.Play("Sound_Fx_Pickup_Bag");
                break;
            default:
                HKAudio.Play("Sound_Fx_Pickup_SomeThing");
                break;
        }

        // The pickup callback passed to AddDrop receives the item data.
        if (action != null)
        {
            action(currentDataL);
        }

        // None stops Update from calling Back again while the scale tween runs.
        currentActionType = ActionType.None;
        // The root shrinks linearly from its current scale to zero over 0.3 seconds, then
        // safeDestroy removes it.
        TweenScale scale = parent.AddComponent<TweenScale>();
        scale.to = Vector3.zero;
        scale.from = parent.transform.localScale;
        scale.duration = 0.3f;
        scale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        EventDelegate.Add(scale.onFinished, (() =>
        {
            safeDestroy();
        }));
        scale.PlayForward();
    }

    // 安全毁灭的接口 销毁该对象
    public void safeDestroy()
    {
        // Returns the shell and model to the pool before destroying the root they are parented
        // under; null fields, such as those cleared by the trail in Down, are skipped.
        GameObject remove = parent;

        if (modelPre != null)
        {
            HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(modelPre);
        }

        if (modelSub != null)
        {
            HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance().Recover(modelSub);
        }

        modelPre = null;
        modelSub = null;
        if (currentFx != null)
        {
            Destroy(currentFx);
        }
        Destroy(remove);
    }

    /// <summary>
    /// Per-frame dispatch; Fly must have run first so that v, targetPos and the start times are
    /// set.
    /// </summary>
    void Update()
    {
        switch (currentActionType)
        {
            case ActionType.Flying:
                Flying();
                break;
            case ActionType.Down:
                Down();
                break;
            case ActionType.Back:
                Back();
                break;
        }
    }

    // 计算在该层 地面上有道具的数量
    public static int CountOfTheFloor = 0;

    /// <summary>
    /// Counts the debug markers made in AddDrop.
    /// </summary>
    private static int dropCount = 0;
}
