/*
 * Spawns one monster group at play time and runs its triggers. Init schedules each configured
 * monster on a timer with a random 0–1 s delay, or no delay for NPCs. Each spawn casts a ray down
 * to the ground, creates the sprite and records its plot ID. It applies dynamic stats in branch
 * instances, installs skills and AI, and sets up that monster's own triggers. Group triggers are
 * added later and checked every frame in Update until each reaches its run count. Update also
 * removes monsters that are gone from the list.
 */
using UnityEngine;


using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// 怪物群游戏时表现
/// </summary>
public class HKMonsterQunPlay : MonoBehaviour {

    /// <summary>
    /// Must be set before Init, which reads its Name, MonsterConfigs and QunTriggers.
    /// </summary>
    public MonsterQunConfig Config;


    public List<HKSpriteL> Monsters = new List<HKSpriteL>();
    public List<TriggerItem> Triggers = new List<TriggerItem>();

    public void Init()
    {
        name = Config.Name;
        float tan = 0;
        // One array shared by every spawn callback for the event broadcast, so each spawn
        // overwrites its contents.
        object[] param = new object[2];
        for (int i = 0; i < Config.MonsterConfigs.Count; i++)
        {
            tan = UnityEngine.Random.Range(0f, 1f);
            //如果是NPC，立马创建
            if (Config.MonsterConfigs[i].IsNpc)
            {
                tan = 0;
            }
            // Copied so each timer callback keeps its own index rather than the loop variable.
            int index = i;
            vp_Timer.In(tan, () =>
            {
                MonsterConfig config = Config.MonsterConfigs[index];

                Vector3 vec = HKTranslateTools.StringToVector3(config.BornPotin[0]);
                HKSpriteL sprite = null;
                // The ray starts 1 unit above the first born point. Physics.Raycast without a
                // maxDistance argument has no range limit, so the length of the direction vector
                // does not matter.
                vec.y += 1;

                RaycastHit hit;
                if (Physics.Raycast(vec, Vector3.down * 2, out hit))
                {
                    // Only a hit on the HKMeshGround layer spawns the monster; any other hit, or
                    // no hit, skips it with an error.
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("HKMeshGround"))
                    {
                        //印记图层
                        Vector3 ground = hit.point;
                        ground.y += 0.3f;
                        sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(
                            config.MonsterID, ground,
                            HKTranslateTools.StringToQuaternion(config.BornRotation).eulerAngles, -1);

                        sprite.IsNPC = config.IsNpc;
                    }
                    else
                    {
                        HKDebug.Error("地板木有，怪物生成失败。联系小明", HKDebug.LogLevel.HKDEBUG);
                        return;
                    }
                }
                else
                {
                    HKDebug.Error("地板木有，怪物生成失败。联系小明", HKDebug.LogLevel.HKDEBUG);
                    return;
                }



                if (sprite == null)
                {
                    HKDebug.Error("严重错误:" + config.MonsterID + "生成后为空.在群id:" + this.Config.ID,HKDebug.LogLevel.HKDEBUG);
                    return;
                }
                //如果配置了剧情，储存剧情用对象。
                if (config.PlotID != -1)
                {
                    if (!HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().plotSpriteLDictionary.ContainsKey(config.PlotID))
                    {
                        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().plotSpriteLDictionary.Add(config.PlotID, sprite);

                    }
                    else
                    {
                        HKDebug.Error("怪物群:" + this.Config.ID + "中存在冲突的剧情ID" + config.PlotID, HKDebug.LogLevel.HKDEBUG);
                    }
                }

                HKSpriteMonsterL monster = sprite as HKSpriteMonsterL;
                if (monster != null)
                {
                    //判断当前地图是否使用动态等级表格生效
                    //根据配置生成动态的monsterData 
                    //[获取地图属性数据]ByID
                    short dituId = HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.dituId;
                    // Dynamic stats apply only when a map id is set and that map is a
                    // BranchInstance. The monster data is then rescaled by ref from the hero's
                    // level.
                    if (dituId != 0)
                    {
                        var mapData = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(dituId);
                        if (mapData != null)
                        {
                            // Only branch instances rescale monster stats from the hero's
                            // level.
                            if (mapData.instance_type == (int)HKInstanceModelManager.InstanceType.BranchInstance)
                            {
                                //判断副本是否使用动态等级判定属性
                                var mon_data = sprite.Data as HKMonsterData;
                                if (mon_data != null)
                                {
                                    HKGuanQiaPlay.Log("怪物动态属性计算,当前血量：" + mon_data.hp_max);
                                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().SpriteDataDynamicCount((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level, ref mon_data);
                                    HKGuanQiaPlay.Log("怪物动态属性计算,计算后血量：" + mon_data.hp_max);
                                }

                            }
                        }
                    }

                    Monsters.Add(monster);
                    // This is only logged; the monster keeps its configured hp.
                    if (monster.Data.hp > monster.Data.hp_max)
                    {
                        HKDebug.Error("怪物:" + monster.Data.id + "的当前血量大于最大血量，请及时修正",HKDebug.LogLevel.HKDEBUG);
                    }

                    monster.power = (HKSpriteDefine.HKSpritePower)config.Power;
                    monster.ui.Init(monster);

                    // 怪物表的技能 "id#id", 在AI进入(读取已装备技能)之前装上
                    foreach (string skill in (monster.Data.skill ?? string.Empty).Split('#'))
                    {
                        int skillId;
                        if (int.TryParse(skill, out skillId))
                        {
                            monster.LearnAndInstallByid(skillId);
                        }
                    }

                    monster.Behavior = new HKAi_Behavior(monster);

                    monster.Behavior.Enter();

                    // With DefaultAi off, the behavior is still entered and then has all its
                    // sub-nodes removed.
                    if (!config.DefaultAi)
                    {
                        monster.Behavior.RemoveAllSubNodes();
                    }


                    // Sends the monster and the Monster radar arrow type to event listeners.
                    param[0] = monster;
                    param[1] = HKUIZoneGuideWindow.RadarArrowType.Monster;
                    HKEventSystem.getInstance().broadcastEvent(1126, param);
                }

                //如果是剧情NPC，设置为知己身份
                //知己也是怪？ 哇恩。。。 先把知己的实例类型设为PlotNpcL
                HKPlotNpcL plotNpc = sprite as HKPlotNpcL;
                if (plotNpc != null)
                {
                    Monsters.Add(plotNpc);
                    plotNpc.power = (HKSpriteDefine.HKSpritePower)config.Power;
                    plotNpc.ui.Init(plotNpc);
                    //塞个名字
                    ((HKPlotNpcData)sprite.Data).Note = config.PlotName;
                    plotNpc.Data.hp = 9999999;
                    plotNpc.Behavior = new HKAi_Behavior(plotNpc);
                    plotNpc.Behavior.Enter();


                }






                if (sprite.power == HKSpriteDefine.HKSpritePower.Enemy)
                {

                    HKDebug.Log("添加了敌人:" + sprite.Data.m_name_i18n + ":" + sprite.Data.id, HKDebug.LogLevel.purple);

                }
                else if (sprite.power == HKSpriteDefine.HKSpritePower.Friendly)
                {

                    HKDebug.Log("添加了友军:" + sprite.Data.m_name_i18n, HKDebug.LogLevel.blue);
                }
                else
                {
                    HKDebug.Log("添加了中立对象:" + sprite.Data.m_name_i18n, HKDebug.LogLevel.yellow);
                }



                // Each monster trigger pairs a condition with an event. Every time the condition
                // reports true, a new event instance is created and run, and its result is
                // ignored.
                for (int j = 0; j < config.Triggers.Count; j++)
                {
                    NewTriggerBase con = NewTriggerManage.GetConditionInstance(config.Triggers[j].Condition);
                    con.Params = config.Triggers[j].ConditionParams;
                    // A copy for each loop pass, so every callback reads its own trigger config.
                    int index2 = j;
                    con.Executed(sprite.gameObject, (result) =>
                    {
                        if (result)
                        {
                            NewTriggerBase eve = NewTriggerManage.GetEventInstance(config.Triggers[index2].EventType, config.Triggers[index2].EventIndex);
                            eve.Params = config.Triggers[index2].EventParams;
                            eve.Executed(sprite.gameObject, (isOk) =>
                           {

                           });
                        }
                    });
                }


            },null);
        }


        // Group triggers are added only when the delayed callback runs, so until then Update has
        // none to check.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, delegate()
        {
            foreach (TriggerConfigBase item in Config.QunTriggers)
            {
                Triggers.Add(new TriggerItem(item));
            }
        });
    }

    void Update()
    {
        foreach (TriggerItem item in Triggers)
        {
            // A trigger stops being checked once hasTimes reaches ExcuteTimes, so a count of 0 or
            // less never runs it.
            if (item.hasTimes >= item.Trigger.ExcuteTimes)
            {
                continue;
            }
            else
            {
                TriggerItem trigger = item;
                // The condition is checked every frame. hasTimes rises only when the event reports
                // success, so a failed event is tried again on later frames.
                trigger._Con.Executed(gameObject, (bool result) =>
                {
                    if (result)
                    {
                        if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_Trigger != null)
                        {
                            // An optional hook that receives the event that fired and the group's
                            // name.
                            HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().Log_Trigger(trigger._Eve, name);
                        }
                        trigger._Eve.Executed(gameObject, (isOK) =>
                        {
                            if (isOK)
                            {
                                trigger.hasTimes++;
                            }
                        });
                    }
                });
            }
        }


        //为什么会有怪物没了
        List<HKSpriteL> toRemove = new List<HKSpriteL>();
        foreach (HKSpriteL item in Monsters)
        {
            if (item == null || item.HKTransform == null)
            {
                toRemove.Add(item);
            }
        }
        if (toRemove.Count > 0)
        {
            foreach (var v in toRemove)
            {
                Monsters.Remove(v);
            }
        }




    }


}
