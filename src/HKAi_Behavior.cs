/*
 * Serves as the root AI node for a sprite. On Enter it turns the sprite's ai_type codes into
 * behaviour flags, then installs a child node. The child is chosen by the owner's runtime type,
 * boss status and avatarid, and a later check on numeric id can replace that choice. Each Process
 * call checks the per-sprite Enable flag and the static MonsterAi switch, pulls single-instance
 * monsters that fell far below the hero back up, and refreshes auto-refresh perception nodes
 * before the group base runs the children. GetPerceptionNode creates perception nodes on demand
 * and caches them by type. CastSpell chains linked spells through its callbacks, reusing
 * getReadySpell and the cached 雷达 node, and static helpers walk the sprite manager's collections
 * to clear targets or toggle AI.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
public class HKAi_Behavior : HKAiGroupNode
{
    /// <summary>
    /// The constructor initialises this with the owner, and the callback that Enter adds to
    /// DeadActions clears its target through ChangeTarget(null).
    /// </summary>
    public HKHatred Hatred = new HKHatred();
    /// <summary>
    /// Backing field for Enable; while it is false, Process idles a running non-hero owner and
    /// returns Failed before anything else runs.
    /// </summary>
    private bool enable = true;
    /// <summary>
    /// Init sets these from ai_type codes: code 1 clears isRomoto, 2 sets it, 3 sets isStay, 4 sets
    /// isBack and 5 sets isLinger.
    /// </summary>
    public bool isRomoto;
    public bool isBack;
    public bool isLinger;
    public bool isStay;
    /// <summary>
    /// Current target. ClearAlltarget and ClearHatred reset it to null, and CastSpell clears it for
    /// passive mercenaries once a chain ends.
    /// </summary>
    public HKSpriteL targetSpriteL;
    /// <summary>
    /// ClearHatred points this back at the hero for every one of the hero's mercenaries.
    /// </summary>
    public HKSpriteL FollowSpriteL;
    public List<HKSpellDataL> ResistanceSkills = new List<HKSpellDataL>();
    public List<HKSpellDataL> AddHpSkillList = new List<HKSpellDataL>();
    public List<HKSpriteL> AddHpTargetList = new List<HKSpriteL>();
    public float minAttackDistance;
    public float attack_radios;
    /// <summary>
    /// Distance to the current target, compared against spell_attack_distance by getReadySpell and
    /// by the chain logic in CastSpell; this class only reads it.
    /// </summary>
    public float toTargetDostamce;
    /// <summary>
    /// Shared by every instance; it switches on the extra spell logging in CastSpell and the log
    /// line in HKAi_BraveBattle.
    /// </summary>
    public static bool isDebug;
    private float nodeTime;
    /// <summary>
    /// Time of the latest CastSpell call; used only for the debug interval log.
    /// </summary>
    private float lastSpell;
    /// <summary>
    /// Set by the perform stage of each cast spell; CanAttack measures public_cd from this time.
    /// </summary>
    private float lastAttackTime;
    /// <summary>
    /// Counts how many times Process has lifted a fallen monster back to hero height; once it
    /// exceeds 2 the monster is relocated near the hero and the count restarts.
    /// </summary>
    private int DropCount;
    /// <summary>
    /// Enter appends a callback that clears the hatred target, so every Enter call adds one more
    /// entry.
    /// </summary>
    public List<Action> DeadActions = new List<Action>();
    /// <summary>
    /// Cache filled on first request by GetPerceptionNode, holding one node per type; Process
    /// refreshes only the entries flagged IsAutoRefresh.
    /// </summary>
    private readonly Dictionary<HKAiPerceptionNode.PerceptionType, HKAiPerceptionNode> perceptionNodes = new Dictionary<HKAiPerceptionNode.PerceptionType, HKAiPerceptionNode>();
    public HKAi_Behavior(HKSpriteL _spriteMonsterL) : base(_spriteMonsterL)
    {
        HKDebug.LogGreen(_spriteMonsterL.Data.m_name_i18n + "装备了新的AI", "HKDEBUG");
        Hatred.Init(_spriteMonsterL);
    }
    /// <summary>
    /// One global switch shared by all instances, on by default; turning it off stops non-hero,
    /// non-door sprites.
    /// </summary>
    private static bool monsterAi = true;
    public override string GetName()
    {
        return "节点：默认未装配节点";
    }
    /// <summary>
    /// Each assignment is logged. While false, Process fails monsters and other non-hero sprites
    /// and lets PVP robot players stay Active without running children.
    /// </summary>
    public static bool MonsterAi
    {
        get
        {
            return monsterAi;
        }
        set
        {
            monsterAi = value;
            HKDebug.LogBlue("全局Ai被设置为：" + value, "HKDEBUG");
        }
    }
    /// <summary>
    /// The setter logs with the owner's name, so ownerL must be set before assigning; OpenCloseAi
    /// assigns this on every monster.
    /// </summary>
    public bool Enable
    {
        get
        {
            return enable;
        }
        set
        {
            enable = value;
            HKDebug.Log(ownerL.Data.m_name_i18n + "的AI被设置为：" + enable, "g", "HKDEBUG");
        }
    }
    /// <summary>
    /// Init runs before any child is added. base.Enter is called only after the child set is final,
    /// including removal by the id and door checks.
    /// </summary>
    public override void Enter()
    {
        Init();
        DeadActions.Add(delegate ()
                {
                    Hatred.ChangeTarget(null);
                }
        );
       
        if(ownerL is HKSpriteMonsterL)
        {
            var ownerMonsterL= ownerL as HKSpriteMonsterL;
            // Bosses are matched on the exact avatarid string, so "CH_M036" gets HKAi_Monster_1053
            // while "CH_M036@JY" gets HKAi_Monster_M036_JY. An unlisted boss avatar falls back to
            // HKAi_BattleBehavior and is logged.
            if (ownerMonsterL != null && ownerMonsterL.isBoss())
            {

                switch (ownerL.Data.avatarid)
                {
                    case "CH_M015":
                        AddSubNode(new HKAi_Monster_4013(ownerMonsterL));
                        break;
                    case "CH_M025":
                        AddSubNode(new HKAi_Monster_4020(ownerMonsterL));
                        break;
                    case "CH_M036":
                        AddSubNode(new HKAi_Monster_1053(ownerMonsterL));
                        break;
                    case "CH_M027":
                        AddSubNode(new HKAi_Monster_M027(ownerMonsterL));
                        break;
                    case "CH_M036@JY":
                        AddSubNode(new HKAi_Monster_M036_JY(ownerMonsterL));
                        break;
                    case "CH_M026":
                        AddSubNode(new HKAi_Monster_M026(ownerMonsterL));
                        break;
                    case "CH_M023@JY":
                        AddSubNode(new HKAi_Monster_M023_JY(ownerMonsterL));
                        break;
                    case "CH_M017":
                        AddSubNode(new HKAi_Monster_M017(ownerMonsterL));
                        break;
                    case "CH_M037":
                        AddSubNode(new HKAi_Monster_M037(ownerMonsterL));
                        break;
                    case "CH_M038":
                        AddSubNode(new HKAi_Monster_M038(ownerMonsterL));
                        break;
                    case "CH_M039":
                        AddSubNode(new HKAi_Monster_M039(ownerMonsterL));
                        break;
                    case "CH_M042":
                        AddSubNode(new HKAi_Monster_M042(ownerMonsterL));
                        break;
                    default:
                        AddSubNode(new HKAi_BattleBehavior(ownerMonsterL));
                        HKDebug.LogBlue("Can not find boss AI script:" + ownerL.Data.m_name_i18n + "use monster AI.", "HKDEBUG");
                        break;
                }
        
            }
            else
            {
                // Only CH_M030, CH_M021 and CH_M021_L get a dedicated node here; every other
                // non-boss monster gets HKAi_BattleBehavior.
                bool IsSpecialMonster = false;
                switch (ownerMonsterL.Data.avatarid)
                {
                    case "CH_M030":
                        AddSubNode(new HKAi_Monster_M030(ownerMonsterL));
                        IsSpecialMonster = true;
                        break;
                    case "CH_M021":
                    case "CH_M021_L":
                        AddSubNode(new HKAi_Monster_1001(ownerMonsterL));
                        IsSpecialMonster = true;
                        break;
                    default :
                    break;
                }
                if(!IsSpecialMonster)
                {
                    AddSubNode(new HKAi_BattleBehavior(ownerL));
                }
              
                    
            }
            
            // This runs for bosses and non-bosses alike, after the avatar-based choice. Ids listed
            // here discard that choice and install their own node, so id 1429 ends up with
            // HKAi_Monster_1286 whatever its avatarid; other ids keep the earlier child.
            switch (ownerMonsterL.Data.id)
            {
                case 1165:
                    RemoveAllSubNodes();
                    AddSubNode(new HKAi_Monster_1165(ownerMonsterL));
                    break;
                case 1286:
                case 1429:
                    RemoveAllSubNodes();
                    AddSubNode(new HKAi_Monster_1286(ownerMonsterL));
                    break;
				case 1450:
					RemoveAllSubNodes();
					AddSubNode(new HKAi_Monster_1450(ownerMonsterL));
					break;
                case 1292:
                case 1435:
                    RemoveAllSubNodes();
                    AddSubNode(new HKAi_Monster_4006(ownerMonsterL));
                    break;
            }
        }
        else if(ownerL.GetType() == typeof(HKMercenL))
        {
            if (ownerL.power == HKSpriteDefine.HKSpritePower.Friendly)
                AddSubNode(new HKAi_MercenBehavior(ownerL));
            else if (ownerL.power == HKSpriteDefine.HKSpritePower.Enemy)
                AddSubNode(new HKAi_BattleBehavior(ownerL));
        }
        // This is a separate check after the branches above, so any child added there is removed
        // and a door is left with no child nodes.
        if(ownerL is HKMonster_Door)
        {
            RemoveAllSubNodes();
        }
        base.Enter();
    }
    public override HKAiNode.NodeState Process()
    {
        // The disabled state wins over every other check; heroes are never forced to Idle here.
        if (Enable == false)
        {

            if (!(ownerL is HKHeroL))
            {
                if (ownerL.IsRun())
                {
                    ownerL.Idle();
                }
            }
            return HKAiNode.NodeState.Failed;
        }
        
        if (ownerL == null)
        {

            return HKAiNode.NodeState.Failed;
        }

        // Heroes and doors bypass both the global switch and the fall recovery below.
        if (!(ownerL is HKHeroL) && !(ownerL is HKMonster_Door))
        {
            if(MonsterAi==false)
            {
                 if (ownerL.IsRun())
                {
                    ownerL.Idle();
                }
                return HKAiNode.NodeState.Failed;
            }

            // Fall recovery applies only to monsters in a single instance that is neither
            // multi-PVE nor PvP. Example: hero at y=20 and monster at y=8 differ by 12, which is
            // more than 10, so the monster is set to y=21 and DropCount becomes 1.
            if(ownerL is HKSpriteMonsterL&&HKApplicationEvent.IsInSignleInstance())
            {
                if(!HKApplicationEvent.IsInMultiPVEScene() && !HKApplicationEvent.IsInPvpScene())
                {
                    if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.y-ownerL.HKTransform.position.y>10)
                    {
                        var newPos = ownerL.HKTransform.position;
                        newPos.y = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position.y + 1;
                        ownerL.HKTransform.position = newPos;
                        DropCount++;
                    }
                    // On the third lift DropCount reaches 3 and a position search around the hero
                    // starts. Its callback may run later, so it re-checks the owner and transform,
                    // and it places the owner 0.5 above the first returned point. DropCount resets
                    // at once rather than when the callback fires.
                    if(DropCount >2)
                    {
                          HKFindTools.GetPosInRangeBySpriteMove(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.position,10,4,1,delegate(List<Vector3> poses) {
                             var pos = poses[0];
                             pos.y += 0.5f;
                             if(ownerL!=null&&ownerL.HKTransform!=null)
                             {
                                 ownerL.HKTransform.position = pos; 
                             }
                             
                        });
                        DropCount = 0;                       
                    }  
                }
            }
        }
        // With the global AI off, a PVP robot player returns Active without refreshing perception
        // or running children.
        if (!MonsterAi && ownerL is HKPlayerL)
        {
            var player = ownerL as HKPlayerL;
            if (player.PVPRobot)
            {
                return HKAiNode.NodeState.Active;
            }
        }
        

        // Nodes without IsAutoRefresh are refreshed only by explicit calls, such as the 雷达 refresh
        // in CastSpell and HKAi_FightToPos.
        foreach (var item in perceptionNodes.Values)
        {
            if(item.IsAutoRefresh)
                item.Process();
        }
        return base.Process();
    }

    /// <summary>
    /// Creates the node for a type on first request and returns the same cached instance
    /// afterwards, so all callers share its state. An unsupported type returns null and caches
    /// nothing.
    /// </summary>
    public HKAiPerceptionNode GetPerceptionNode(HKAiPerceptionNode.PerceptionType _type)
    {
       
        if (!perceptionNodes.ContainsKey(_type))
        {
            switch (_type)
            {
                case HKAiPerceptionNode.PerceptionType.生命值:
                    perceptionNodes.Add(_type, new HKAi_Perception_Health(ownerL));
                    break;
                case HKAiPerceptionNode.PerceptionType.被攻击次数:
                    perceptionNodes.Add(_type, new HKAi_Perception_injuredTimes(ownerL));
                    break;
                case HKAiPerceptionNode.PerceptionType.距离:
                    perceptionNodes.Add(_type, new HKAi_Perception_TargetDistance(ownerL));
                    break;
                case HKAiPerceptionNode.PerceptionType.雷达:
                    perceptionNodes.Add(_type, new HKAi_Perception_Radar(ownerL));
                    break;
                default:
                    return null;
            }
        }
        return perceptionNodes[_type];
    }
    /// <summary>
    /// Logs an error and returns null when the node is missing or is not of type T.
    /// </summary>
    public T GetPerceptionNode<T>(HKAiPerceptionNode.PerceptionType _type)
        where T : HKAiPerceptionNode
    {
        var node = GetPerceptionNode(_type);
        var t = node as T;
        if (t == null)
        {
            HKDebug.Error(_type + "类型的感知器无法转换成类型：" + typeof(T).Name, "HKDEBUG");
        }
        return t;
    } 
    /// <summary>
    /// The ai_type list and attack_radius come from monster data when Data is exactly
    /// HKMonsterData, from Data when the owner is exactly HKPlayerL, and from HKMercenModel when it
    /// is exactly HKMercenL. The mercenary codes are copied into the local list, while the other
    /// two use the data's own list.
    /// </summary>
    private void Init()
    {
        List<int> type = new List<int>();
        if (ownerL.Data.GetType() == typeof(HKMonsterData))
        {
            type = (ownerL.Data as HKMonsterData).ai_type;
            attack_radios = (ownerL.Data as HKMonsterData).attack_radius;
        }
        if (ownerL.GetType() == typeof(HKPlayerL))
        {
            type = ownerL.Data.ai_type;
            attack_radios = ownerL.Data.attack_radius;
        }
        if (ownerL.GetType() == typeof(HKMercenL))
        {
            var model = ownerL.Data as HKMercenModel;
            var types = model.ai_type;
            foreach (var t in types)
            {
                type.Add(t);
            }
            attack_radios = (ownerL.Data as HKMercenModel).attack_radius;
        }
        // Codes are applied in list order; for example, [2,4] sets isRomoto and isBack. If a list
        // holds both 1 and 2, an error is logged at the first of them and processing stops, so
        // [3,1,2] sets only isStay. Unknown codes are logged and skipped.
        if (type != null && type.Count > 0)
        {
            foreach (var item in type)
            {

                switch (item)
                {
                    case 1:
                        if (type.Exists(_x => _x == 2))
                        {
                            HKDebug.Error("不能近战远程同时配置", "HKDEBUG");
                            return;
                        }
                        isRomoto = false;
                        break;
                    case 2:
                        if (type.Exists(_x => _x == 1))
                        {
                            HKDebug.Error("不能近战远程同时配置", "HKDEBUG");
                            return;
                        }
                        isRomoto = true;
                        break;
                    case 3:
                        isStay = true;
                        break;
                    case 4:
                        isBack = true;
                        break;
                    case 5:
                        isLinger = true;
                        break;
                    default:
                        HKDebug.Error("解析错误，怪物AI类型里没有:" + item + "节点", "HKDEBUG");
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Example: with lastAttackTime 10 and public_cd 1.5, this returns false at 11.4 and true at
    /// 11.6.
    /// </summary>
    public bool CanAttack()
    {
        return Time.time - lastAttackTime > ownerL.Data.public_cd;
    }
    /// <summary>
    /// Considers installed spells of the spell or melee type that are off cooldown; players also
    /// skip normal attacks. Among spells whose attack distance reaches toTargetDostamce, it returns
    /// the one with the largest RunTimeCD, and on a tie the first found is kept. Example: at
    /// distance 4, spell A (range 5, RunTimeCD 2) loses to B (range 6, RunTimeCD 8), and C (range
    /// 3) is excluded. Returns null when no spell qualifies.
    /// </summary>
    public HKSpellDataL getReadySpell()
    {
        HKSpellDataL returnData = null;
        HKSpellDataL returnDataWithoutAttackDistance = null;
        foreach (HKSpellDataL item in ownerL.InstalledWithActionNameHashSpells.Values)
        {
            var data = item.Data;
            if (!data.SpellTypeList.Contains((int)CharacterSpellType.CST_SPELL)
                && !data.SpellTypeList.Contains((int)CharacterSpellType.CST_MELEE))
                continue;
            if (ownerL is HKPlayerL && item.Data.IsNormalAttack)
            {
                continue;
            }
            if (item.cdRts > 0)
            {
                continue;
            }
            if (item.IsCdZero)
                continue;

            if (returnDataWithoutAttackDistance != null)
            {
                if (returnDataWithoutAttackDistance.Data.spell_attack_distance < data.spell_attack_distance)//取最长攻击距离的技能
                    returnDataWithoutAttackDistance = item;
            }
            else
            {
                returnDataWithoutAttackDistance = item;
            }
            if (ownerL.Behavior.toTargetDostamce <= data.spell_attack_distance)
            {
                if (returnData == null)
                {
                    returnData = item;
                }
                else if (returnData.RunTimeCD < item.RunTimeCD)
                {
                    returnData = item;
                }


            }

        }
        return returnData;
    }
    /// <summary>
    /// Nothing is cast without a transform, or for a hero in a rift while hero auto-instance is
    /// off.
    /// </summary>
    public void CastSpell(HKSpellDataL _spell, Action _action = null)
    {
        if (ownerL == null || ownerL.HKTransform == null)
        {
            return;
        }
        if (CommonTools.IsInRift()&&ownerL is HKHeroL && !HKCommondSetting.IsHeroAutoInstance)
        {
            return;
        }
        if (isDebug)
        {
            HKDebug.Log("距离上一次释放技能：" + (Time.time - lastSpell), "y", "AI");
        }
        lastSpell = Time.time;
        if(isDebug)
        {
                string nextId = "没有";
                float delay = 0;
                if (_spell.Data.NextSpellDic.Count > 0)
                {
                    nextId = _spell.Data.NextSpellDic.Keys.First().ToString();
                    delay = _spell.Data.NextSpellDic.Values.First();
                }
                if (targetSpriteL != null)
                {
                    var distance = Vector3.Distance(ownerL.HKTransform.position, targetSpriteL.HKTransform.position);
                    HKDebug.LogBlue("释放技能: " + _spell.Data.id + ". 下一个技能：" + nextId + ". 延迟：" + delay + ".距离：" + distance, "AI");
                }
        }

        // Runs as the perform stage. It stamps lastAttackTime and then rolls for a chain: with
        // spell_link_odds 0.3, a roll of 0.45 ends the chain and runs _action, while 0.2
        // continues. Only the first key of NextSpellDic is followed, and its delay value appears
        // only in the debug log.
        Action<int> endAction = delegate (int i)
        {
                Log("连招技能:" + _spell.Data.id + "A3");
                lastAttackTime = Time.time;
                if (_spell.Data.NextSpellDic.Count > 0)
                {
                    var chainRoll = UnityEngine.Random.Range(0f, 1f);
                    Log("连招技能连击计算,几率：" + ownerL.Data.spell_link_odds.ToString("F") + "/" + chainRoll.ToString("F"));
                    if (chainRoll > ownerL.Data.spell_link_odds)
                    {
                        Log("结束技能没有连招");
                        if (_action != null)
                            _action();
                        return;
                    }
                    // Refreshes the radar so the target and distance checks below use current
                    // data.
                    GetPerceptionNode(HKAiPerceptionNode.PerceptionType.雷达).Process();

                     foreach (HKSpellDataL item in ownerL.InstalledWithActionNameHashSpells.Values)
                    {
                        if (item.Data.id == _spell.Data.NextSpellDic.Keys.First())
                        {
                        		// During a normal-attack chain, any ready spell takes priority and
                        		// is cast at once with the same _action. If none is ready and the
                        		// target is gone or out of the next hit's range, the chain stops.
                        		if (_spell.Data.IsNormalAttack)
                                {
                                    HKSpellDataL readySpell = getReadySpell();
                                    if (readySpell != null)
                                    {
                                         if (null !=targetSpriteL)
                                         {
                                             ownerL.Behavior.Rotate(targetSpriteL.HKTransform);
                                         }
                                        Log("中断连招,释放技能：" + item.Data.id);
                                        CastSpell(readySpell, _action);
                                        return;
                                    }
                                     else if (ownerL.Behavior.targetSpriteL==null||toTargetDostamce> item.Data.spell_attack_distance)									
                                     {
										Log("附近没有怪物了，结束普通攻击");
										return;

									 }
                                }
                                else if(ownerL!=null)
                                {
                                    // A non-normal chain step that is out of range or has no
                                    // target runs _action and stops.
                                    if (ownerL.Behavior.targetSpriteL==null||toTargetDostamce>item.Data.spell_attack_distance)                                 
                                    {
                                        if (_action != null)
                                            _action();
                                        Log("连招距离不足，不能释放：" + item.Data.id+"技能距离:"+item.Data.spell_attack_distance+"实际距离:"+toTargetDostamce);
                                        return;
                                    }
                                
                                
                                }
                                
                                
                                if (null !=targetSpriteL)
                                {
                                     ownerL.Behavior.Rotate(targetSpriteL.HKTransform);
                                     Log("释放连招：" + item.Data.id + "目标:" + targetSpriteL.Data.m_name_i18n);
                                }
                                else
                                {
                                    Log("释放连招：" + item.Data.id + "没有目标");
                                }
 								
                                // The next link is cast 0.1 seconds later and receives the same
                                // _action, so the caller's callback runs when the whole chain
                                // finishes.
                                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f,()=>
            					{
                           			CastSpell(item, _action);
    			                });

                            return;
                        }
                    }
                }

        };
        Action<int> startAction = null;
        Action<int> performAction = null;
        if (_spell.Data.combo_index < 0)
        {
            performAction = endAction;
        }
        else
        {
            performAction = endAction;
        }


        ownerL.SpellByIdWithFunction( _spell.Data.id, new HKSpellActionStage(null, delegate (int i)
        {
                Log("技能:" + _spell.Data.id + "结束");
                // Only a spell with no linked follow-up runs _action here; chained spells pass it
                // on through endAction.
                if (_spell.Data.NextSpellDic.Count == 0)
                {
 					if (_action != null)
                        _action();
                    // A mercenary in 被动攻击 mode drops its target after a finished spell, unless
                    // that target is the one its owner last attacked.
                    if (ownerL is HKMercenL)
                    {
                        var meron = ownerL as HKMercenL;
                        if (meron.mBehaviorType == HKMercenL.BehaviorType.被动攻击)
                        {
                            if (meron.OwnerLastAttckMonsterL != ownerL.Behavior.targetSpriteL)
                            {
                                ownerL.Behavior.targetSpriteL = null;
                            }
                        }
                    }
                    
                }

            },
           performAction, startAction));

    }
    /// <summary>
    /// Uses the owner's own height for the target point so the turn stays horizontal; _time
    /// defaults to 0.1.
    /// </summary>
    public void Rotate(Transform _transform, float _time = 0.1F)
    {
        Vector3 pos = _transform.position;
        pos.y = ownerL.HKTransform.position.y;
        ownerL.RotateToTargetByPoint(pos,_time);
    }
	/// <summary>
	/// Does nothing when there is no target.
	/// </summary>
	public void RotateToTarget()
    {
		if (null !=ownerL.Behavior.targetSpriteL)
    	{
        	ownerL.Behavior.Rotate (ownerL.Behavior.targetSpriteL.HKTransform);
    	}
    }
    public void Rotate(Vector3 _pos, float _time = 0.1F)
    {
        Vector3 pos = _pos;
        pos.y = ownerL.HKTransform.position.y;
        ownerL.RotateToTargetByPoint(pos,_time);
    }
    /// <summary>
    /// Only monsters are affected; mercenaries and other players keep their targets.
    /// </summary>
    public static void ClearAlltarget()
    {
        foreach (var item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters)
        {
            if (item.Value.Behavior != null)
            {
                item.Value.Behavior.targetSpriteL = null;
            }
        }
    }
    /// <summary>
    /// Sets Enable on every monster, which logs once per monster.
    /// </summary>
    public static void OpenCloseAi(bool isClose)
    {
        foreach (var item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters.Values)
        {
            item.Behavior.Enable = !isClose;
        }
    }
    /// <summary>
    /// Monsters and other players aiming at _target lose their target. Every hero mercenary is
    /// pointed back at the hero whether or not it was involved.
    /// </summary>
    public static void ClearHatred(HKSpriteL _target)
    {
        foreach (var item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().monsters.Values)
        {
            if (item.Behavior != null && item.Behavior.targetSpriteL == _target)
            {
                item.Behavior.targetSpriteL = null;
            }
        }
        foreach (HKMercenL item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Values)
        {
            if (item!=null && item.Behavior != null)
                item.Behavior.FollowSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }
        foreach (var item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.Values)
        {
            if (item!=null && item.Behavior != null && item.Behavior.targetSpriteL == _target)
            {
                item.Behavior.targetSpriteL = null;
            }
        }
    }
}
