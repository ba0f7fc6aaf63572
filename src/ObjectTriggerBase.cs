/*
 * Turns an event's Params into target objects: Params[0] names an OperationObject member and
 * Params[1] gives an id. SpriteLs resolves single, group, hero and sceneItem to HKSpriteL objects,
 * GameObjects resolves trap and sceneGear to GameObjects, and All joins the two. Fewer than two
 * params gives an empty list. Each getter parses Params again and overwrites m_operation.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 人物事件基类
/// </summary>
public class ObjectTriggerBase : NewTriggerBase
{
    /// <summary>
    /// 对象类型
    /// </summary>
    private enum OperationObject
    {
        /// <summary>
        /// 单体怪物
        /// </summary>
        single,

        /// <summary>
        /// 怪物组
        /// </summary>
        group,

        /// <summary>
        /// 主角
        /// </summary>
        hero,

        /// <summary>
        /// 场景机关
        /// </summary>
        sceneItem,

        /// <summary>
        /// 机关
        /// </summary>
        trap,

        /// <summary>
        /// 载具
        /// </summary>
        sceneGear
    }

    /// <summary>
    /// 对象类型
    /// </summary>
    private OperationObject m_operation;

    /// <summary>
    /// 获取100以内使用的人
    /// </summary>
    /// <param name="_param"></param>
    /// <returns></returns>
    public HKSpriteL GetHkSpriteL(string _param)
    {
        // The string "99" selects the manager's Hero. Any other value is parsed as an int, so
        // non-numeric text throws FormatException.
        if (string.Equals(_param, "99"))
        {
            return HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }

        return HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().FindPlotNpcSpriteL(int.Parse(_param));
    }

    /// <summary>
    /// 所有spriteL的集合
    /// </summary>
    public List<HKSpriteL> SpriteLs
    {
        get
        {
            var i = new List<HKSpriteL>();
            if (Params.Count < 2)
            {
                return i;
            }

            // Enum.Parse is case-sensitive here, so "single" matches but "Single" throws. A
            // numeric string such as "2" is also accepted and maps to hero.
            m_operation = (OperationObject)Enum.Parse(typeof(OperationObject), Params[0]);
            //Operation type switch
            switch (m_operation)
            {
                case OperationObject.single:
                    if (string.Equals(Params[1], "99"))
                    {
                        i.Add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);
                    }
                    else
                    {
                        i.Add(HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().FindPlotNpcSpriteL(int.Parse(Params[1]))
                            );
                    }
                    break;
                case OperationObject.group:
                    // Searches every HKMonsterQunPlay under the level player and takes the
                    // monsters of the first group whose Config.ID matches. The break below then
                    // stops the outer search.
                    HKMonsterQunPlay[] monsterQunPlays = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().transform.GetComponentsInChildren<HKMonsterQunPlay>();
                    foreach (HKMonsterQunPlay item in monsterQunPlays)
                    {
                        if (item.Config.ID == int.Parse(Params[1]))
                        {
                            foreach (HKSpriteL l in item.Monsters)
                            {
                                i.Add(l);
                            }
                            break;
                        }
                    }
                    break;
                case OperationObject.hero:
                    i.Add(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);
                    break;
                case OperationObject.sceneItem:
                    // GameObject.Find only sees active objects, so a missing or inactive parent
                    // gives an empty list.
                    UnityEngine.GameObject sceneItem = UnityEngine.GameObject.Find("SceneItemParent");
                    if (sceneItem != null)
                    {
                        HKSpriteMonsterL[] spriteMonsterLs = sceneItem.GetComponentsInChildren<HKSpriteMonsterL>();

                        foreach (var item in spriteMonsterLs)
                        {
                            // Params[1] is parsed before it is joined to the name, so "007"
                            // matches the object named SceneTrap_7.
                            if (item.gameObject.name == "SceneTrap_" + int.Parse(Params[1]))
                            {
                                i.Add(item);
                            }
                        }
                    }
                    break;
                // The trap and sceneGear values are resolved by GameObjects, so they give an empty
                // list here.
                default:
                    break;
            }
            return i;
        }
    }

    /// <summary>
    /// 所有对象集合包含场景中与人物的集合
    /// </summary>
    public List<UnityEngine.GameObject> All
    {
        get
        {
            // GameObjects returns a new list on each call, so adding to it changes no shared
            // state. Params[0] picks one operation, so only one of the two sources can contribute.
            List<UnityEngine.GameObject> i = GameObjects;
            foreach (HKSpriteL item in SpriteLs)
            {
                i.Add(item.gameObject);
            }
            return i;
        }
    }

    /// <summary>
    /// 场景中的所有的对象集合
    /// </summary>
    public List<UnityEngine.GameObject> GameObjects
    {
        get
        {
            var i = new List<UnityEngine.GameObject>();
            if (Params.Count < 2)
            {
                return i;
            }

            m_operation = (OperationObject)Enum.Parse(typeof(OperationObject), Params[0]);
            //Operation type switch
            switch (m_operation)
            {
                case OperationObject.trap:
                    List<HKTrapBase> hKTrapBases = HKGuanQiaPlay.GetTrap(int.Parse(Params[1]));
                    // An unknown trap group is logged as an error and gives an empty list.
                    if (hKTrapBases == null)
                    {
                        HKDebug.Error("没有找到机关群：" + Params[1], "HKDEBUG");
                        return i;
                    }
                    foreach (HKTrapBase item in hKTrapBases)
                    {
                        i.Add(item.gameObject);
                    }
                    break;
                case OperationObject.sceneGear:
                    // FindObjectsOfType scans the active objects in loaded scenes, and every gear
                    // with a matching gearId is added.
                    HKGearConfig[] gearConfigs = UnityEngine.Object.FindObjectsOfType<HKGearConfig>();
                    foreach (HKGearConfig item in gearConfigs)
                    {
                        if (item.gearId == int.Parse(Params[1]))
                        {
                            i.Add(item.gameObject);
                        }
                    }
                    break;
            }
            return i;
        }
    }
}
