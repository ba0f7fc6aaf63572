/*
 * Drives a hostile monster sprite, mostly by sending its lifecycle and combat overrides through an
 * optional hotfix script item. Each override looks up a same-named entry in
 * childFixItem.methodList; if one exists the script method runs, with the base method called
 * before it, after it, or not at all. If there is no entry, the base logic runs, plus any
 * monster-specific steps. monsterInit must be used instead of plain Init for the script item to
 * exist. Server input arrives two ways: protocol 100902 spell packets go through
 * NetMessage_PlaySpell, which plays or defers a spell, and MonsterMoveCommond data drives timed
 * turn-and-run moves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物精灵类
/// </summary>
public class HKSpriteMonsterL : HKSpriteL, HKISpellByNet
{
    public delegate void MonsterHideHandle();

    /// <summary>
    /// Backing store for SelfAngleY; this class only reads and writes it through that property.
    /// </summary>
    protected float selfDefaultAngle;

    /// <summary>
    /// Filled when NetMessage_PlaySpell defers a server spell that has a target, so the deferred
    /// spell can be aimed later; it is left unchanged when the deferred spell has no target.
    /// </summary>
    protected string targetIdByServer;

    /// <summary>
    /// When this monster dies without a scripted Dead, the parent's script item gets "RemoveChild"
    /// with this monster, provided the parent has a script item.
    /// </summary>
    public HKSpriteMonsterL monsterParent;

    /// <summary>
    /// Created once in monsterInit. While it is null, every hotfix-aware override below falls
    /// straight through to its non-script path.
    /// </summary>
    public HKHotFixItem childFixItem;

    public bool isWorldMonster;

    /// <summary>
    /// Level given to the spell started in PlaySpellByServerTarget. It starts at 1 and is
    /// overwritten by each accepted 100902 packet before the spell is played.
    /// </summary>
    private int nextSpellLevelByServer = 1;

    /// <summary>
    /// Starts at -1 and receives the id of a server spell that NetMessage_PlaySpell chose not to
    /// play at once because the current spell had equal or higher priority.
    /// </summary>
    protected int spellNextIdByServer = -1;

    /// <summary>
    /// True from the start of MonsterMoveToPointEvent until its timer fires and the monster returns
    /// to Idle.
    /// </summary>
    public bool serverRunLoop;

    /// <summary>
    /// 怪物与服务器通信需要的移动指令
    /// </summary>
    public List<MonsterMoveCommond> monsterMoveCommonds = new List<MonsterMoveCommond>();

    /// <summary>
    /// When set, Update turns the monster toward this transform while running and calls Idle once
    /// it is close enough.
    /// </summary>
    public Transform moveTargetTransform;

    /// <summary>
    /// Turn time in MonsterMoveToPointEvent is rotationSpeed / 1000 seconds per degree. With the
    /// default 3.5, a 90° turn takes 0.0035 * 90 = 0.315 s.
    /// </summary>
    public float rotationSpeed = 3.5f;

    /// <summary>
    /// 服务器数据对应怪物即将释放技能id
    /// </summary>
    public int SpellNextIdByServer
    {
        get
        {
            return this.spellNextIdByServer;
        }
        set
        {
            this.spellNextIdByServer = value;
        }
    }

    /// <summary>
    /// 服务器指定的目标id
    /// </summary>
    public string TargetIdByServer
    {
        get
        {
            return this.targetIdByServer;
        }
        set
        {
            this.targetIdByServer = value;
        }
    }

    /// <summary>
    /// 精灵一开始，自身角度
    /// </summary>
    public float SelfAngleY
    {
        get
        {
            return this.selfDefaultAngle;
        }
        set
        {
            this.selfDefaultAngle = value;
        }
    }

    /// <summary>
    /// Carries the skill level from the latest server packet to PlaySpellByServerTarget. It must be
    /// set before NetMessage_PlaySpell runs, because the level is applied only after PlaySpell
    /// returns.
    /// </summary>
    public int NextSpellLevelByServer
    {
        get
        {
            return this.nextSpellLevelByServer;
        }
        set
        {
            this.nextSpellLevelByServer = value;
        }
    }

    /// <summary>
    /// Sets the power to Enemy after base.Init so the base cannot overwrite it. The UI is
    /// initialised last so it sees the final sprite state. monsterInit calls this before it builds
    /// the script item.
    /// </summary>
    public override void Init(HKSpriteData _spriteData, string _localId)
    {
        base.Init(_spriteData, _localId);
        this.power = HKSpriteDefine.HKSpritePower.Enemy;
        base.ui.Init(this);
    }

    /// <summary>
    /// Every monster instance subscribes to the same global "100902" event, so each packet reaches
    /// all monsters and the handler must filter by sourceId.
    /// </summary>
    public override void AddEventListener()
    {
        base.AddEventListener();
        HKSingletonMonoBehaviour<HKEventController>.GetInstance().AddGlobleEventListener<ProtocolDefine_100902>(this, "100902", new Action<ProtocolDefine_100902>(this.PlayerSpellByServerNotifiton));
    }

    /// <summary>
    /// Handles a server spell notification for this monster. It faces the target if there is one,
    /// installs the skill on demand, records the packet's level, and hands the spell to
    /// NetMessage_PlaySpell.
    /// </summary>
    public override void PlayerSpellByServerNotifiton(ProtocolDefine_100902 _info)
    {
        if (_info == null)
        {
            return;
        }
        // Drops packets addressed to any other sprite, since every monster receives them.
        if (_info.sourceId.ToString() != this.LocalId)
        {
            return;
        }
        // The source is looked up again through the sprite manager and must be a monster. If it
        // resolves to another sprite type, or is not registered, nothing happens.
        HKSpriteL sourceSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(_info.sourceId.ToString());
        if (null != sourceSprite as HKSpriteMonsterL)
        {
            // Inside a rift, a packet that arrives while a spell is already running is dropped
            // outright rather than deferred.
            if (CommonTools.IsInRift() && this.CurrentSpellDataL != null)
            {
                return;
            }
            HKSpriteL targetSprite = null;
            // A targetType of -1 means the spell has no target, so targetSprite stays null and no
            // facing is applied.
            if (_info.targetType != -1)
            {
                targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(_info.targetId.ToString());
                if (null != targetSprite)
                {
                    HKToolsUtil.HKLookAtIgnoreY(sourceSprite.HKTransform, targetSprite.HKTransform);
                }
            }
            if (null != targetSprite)
            {
                HKDebug.Log(string.Concat(new object[]
                {
                    "source pos = ",
                    sourceSprite.HKTransform.position,
                    " distance = ",
                    Vector3.Distance(sourceSprite.HKTransform.position, targetSprite.HKTransform.position)
                }), "g", "HKDEBUG");
            }
            HKDebug.Log("info skill id = " + _info.skillId, "g", "HKDEBUG");
            // A skill the monster has not yet installed is learned at level 1 first. The real
            // level from the packet is stored separately on the next line and applied when the
            // spell starts.
            if (!this.InstalledWithIdSpells.ContainsKey(_info.skillId))
            {
                this.LearnAndInstallByid(_info.skillId, 1);
            }
            this.NextSpellLevelByServer = _info.skillLevel;
            // The target may be null here, either for untargeted spells or when the target id is
            // not registered.
            this.NetMessage_PlaySpell(_info.skillId, targetSprite, _info.yAngle);
        }
    }

    /// <summary>
    /// 根据服务器移动指令执行怪物移动事件
    /// </summary>
    public void MonsterMoveToPointEvent(MonsterMoveCommond _monsterMoveCommond)
    {
        // Moves the monster toward a server-given XZ point over moveDuration seconds. It rotates
        // first, switches to Run, and relies on a timer to return to Idle.
        this.serverRunLoop = true;
        // The target point is built at y = 0. The turn angle therefore uses the full 3D offset,
        // including this monster's own height, while the distance below keeps the monster's y and
        // is purely horizontal.
        Vector3 vector = new Vector3(_monsterMoveCommond.targetX, 0f, _monsterMoveCommond.targetZ);
        float turnAngle = Vector3.Angle(this.HKTransform.forward, vector - this.HKTransform.position);
        // For example, with rotationSpeed 3.5 and a 60° turn, 0.0035 * 60 = 0.21 s is given to
        // RotateToTargetByPoint.
        float turnTime = this.rotationSpeed / 1000f * turnAngle;
        base.RotateToTargetByPoint(vector, turnTime, null);
        HKDebug.Log(string.Concat(new object[]
        {
            "!!!转身速度= ",
            this.rotationSpeed,
            "   转身角度 = ",
            turnAngle,
            "   转身时间=",
            turnTime
        }), "g", "HKDEBUG");
        float moveDistance = Vector3.Distance(this.HKTransform.position, new Vector3(_monsterMoveCommond.targetX, this.HKTransform.position.y, _monsterMoveCommond.targetZ));
        float moveSpeed = moveDistance / _monsterMoveCommond.moveDuration;
        // Run goes through the hotfix-aware override, so a script can replace the running
        // behaviour for this move.
        this.Run();
        HKDebug.Log(string.Concat(new object[]
        {
            "!!!start pos... = ",
            this.HKTransform.position,
            "distance = ",
            moveDistance,
            "   moveSpeed = ",
            moveSpeed,
            "   duration = ",
            _monsterMoveCommond.moveDuration
        }), "g", "HKDEBUG");
        // Each call schedules its own timer and none is cancelled. If moves overlap, the first
        // timer to expire calls Idle and clears serverRunLoop even if a later command is still
        // running.
        vp_Timer.In(_monsterMoveCommond.moveDuration, delegate
        {
            this.Idle();
            this.serverRunLoop = false;
            HKDebug.Log("!!!停止移动   duration = " + _monsterMoveCommond.moveDuration, "g", "HKDEBUG");
        }, null);
    }

    public void MonsterMoveToTarget(HKSpriteL _target)
    {
        if (null == _target)
        {
            return;
        }
    }

    public void monsterInit(HKSpriteData _spriteData, string _localId, bool isInitScript)
    {
        // Init runs every time, but the script item is built only once. If the same object is
        // initialised again, the existing item and its script are kept.
        this.Init(_spriteData, _localId);
        if (this.childFixItem != null)
        {
            return;
        }
        // World bosses share one script class and also run that script's Init with the same data
        // and id. Other monsters get a script named after their data id, for example id 1001 gives
        // "L_Monster_1001", and no script Init is called for them.
        if (this.data.m_type == (int)HKSpriteDefine.HKMonsterTypes.WorldBoss)
        {
            this.childFixItem = new HKHotFixItem("L_HKMonster_WorldBoss", typeof(HKSpriteMonsterL), this);
            if (this.childFixItem != null)
            {
                HKHotFixMethodItem hkhotFixMethodItem = null;
                if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("Init", out hkhotFixMethodItem))
                {
                    this.childFixItem.ExecuteMethodWithParams("Init", new Type[]
                    {
                        typeof(HKSpriteData),
                        typeof(string)
                    }, new object[]
                    {
                        _spriteData,
                        _localId
                    });
                }
                HKDebug.Log("L# 世界boss相关:L_HKMonster_WorldBoss方法列表获取成功", "g", "HKDEBUG");
            }
            else
            {
                HKDebug.Error("L# 世界boss相关: L_HKMonster_WorldBoss 方法列表获取失败", "HKDEBUG");
            }
        }
        else
        {
            // Whether this per-id item has any methods depends on its methodList. With an empty
            // list, every override below takes its non-script path.
            this.childFixItem = new HKHotFixItem("L_Monster_" + this.data.id, typeof(HKSpriteMonsterL), this);
        }
    }

    public override void Update()
    {
        // Hotfix dispatch used by most overrides below. With an entry present and isBaseMethod
        // true, order After runs the base first and then the script, and order Before runs the
        // script first and then the base. With isBaseMethod false, the base is skipped entirely.
        // Without an entry, the non-script path runs.
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("Update", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.Update();
            }
            this.childFixItem.ExecuteMethod("Update");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.Update();
            }
        }
        else
        {
            // Non-script path: the base update, then gravity (only if isGravity), then the move
            // controller step, then the behaviour tree. Gravity is applied before the controller
            // moves the monster.
            base.Update();
            if (base.moveControl != null)
            {
                if (this.isGravity)
                {
                    base.moveControl.UpdateGravity();
                }
                base.moveControl.MoveControllerUpdate();
            }
            if (null != this.Behavior)
            {
                this.Behavior.Process();
            }
        }
        // This chase-and-stop check runs after either path, so scripted updates still get it.
        if (null != this.moveTargetTransform)
        {
            if (base.IsRun())
            {
                base.HKTransform.LookAt(this.moveTargetTransform);
                // LookAt can tilt the model toward a higher or lower target; only the yaw is kept
                // so the monster stays upright.
                base.HKTransform.eulerAngles = new Vector3(0f, base.HKTransform.eulerAngles.y, 0f);
            }
            if (null != base.HKTransform)
            {
                float distance = Vector3.Distance(base.HKTransform.position, this.moveTargetTransform.position);
                // Stops when the centre distance is below modelRadius + 1. For example, a radius
                // of 0.5 stops at under 1.5 units. moveTargetTransform is not cleared, so Idle is
                // called again on every frame while the monster stays in range.
                if (distance < base.modelRadius + 1f)
                {
                    this.Idle();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; without a script entry only the base Birth runs.
    /// </summary>
    public override void Birth()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("Birth", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.Birth();
            }
            this.childFixItem.ExecuteMethod("Birth");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.Birth();
            }
        }
        else
        {
            base.Birth();
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update. The non-script path also refreshes the boss name and HP window
    /// for Boss and WorldBoss types once birth completes.
    /// </summary>
    public override void BirthEnd()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("BirthEnd", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.BirthEnd();
            }
            this.childFixItem.ExecuteMethod("BirthEnd");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.BirthEnd();
            }
        }
        else
        {
            base.BirthEnd();
            // The Boss check uses the HKMonsterData cast while the WorldBoss check reads the same
            // field through data directly.
            HKMonsterData hkmonsterData = this.data as HKMonsterData;
            if (hkmonsterData.m_type == (int)HKSpriteDefine.HKMonsterTypes.Boss || this.data.m_type == (int)HKSpriteDefine.HKMonsterTypes.WorldBoss)
            {
                HKBossNameHpWindow.BossHpChange(this);
            }
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update. The non-script path runs the monster's death bookkeeping first
    /// and calls base.Dead last.
    /// </summary>
    public override void Dead()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("Dead", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.Dead();
            }
            this.childFixItem.ExecuteMethod("Dead");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.Dead();
            }
        }
        else
        {
            // Task progress and item drops happen only while a level-play instance with data
            // exists, and only for Enemy-power monsters. NPCs still count toward task progress but
            // drop nothing.
            if (null != HKGuanQiaPlay.Instance && HKGuanQiaPlay.Instance.data != null)
            {
                if (this.power == HKSpriteDefine.HKSpritePower.Enemy)
                {
                    HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().SendTaskProgress(this.data.id);
                    if (!this.IsNPC)
                    {
                        // Drops use a maximum of 30 and a probability argument of 0 through
                        // DropEvent, which itself requires the level instance and a live
                        // transform.
                        this.DropEvent(30, 0f, null);
                    }
                }
            }
            HKEventSystem.getInstance().broadcastEvent(1127, this.localId);
            // Lets a scripted parent, such as a summoner, remove this monster from its own child
            // tracking before the base death runs.
            if (null != this.monsterParent && null != this.monsterParent && this.monsterParent.childFixItem != null)
            {
                this.monsterParent.childFixItem.ExecuteMethodWithParams("RemoveChild", new Type[]
                {
                    typeof(HKSpriteMonsterL)
                }, new object[]
                {
                    this
                });
            }
            HKApplicationEvent.eventDispatcher.RemoveListener(HKGlobleEventDefine.Fight.ServerSpriteExecuteSpell, null);
            base.Dead();
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; MonsterMoveToPointEvent reaches scripted running through this
    /// override.
    /// </summary>
    public override void Run()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("Run", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.Run();
            }
            this.childFixItem.ExecuteMethod("Run");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.Run();
            }
        }
        else
        {
            base.Run();
        }
    }

    /// <summary>
    /// When the script handles this, its return value is the result. A base call made for the
    /// Before or After order is run only for its side effects, and its return is discarded.
    /// </summary>
    public override HKSpellDataL InstallSpellDataById(int _spellId)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("InstallSpellDataById", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.InstallSpellDataById(_spellId);
            }
            object scriptResult = this.childFixItem.ExecuteMethodWithParams("InstallSpellDataById", new Type[]
            {
                typeof(int)
            }, new object[]
            {
                _spellId
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.InstallSpellDataById(_spellId);
            }
            // A script result that is not an HKSpellDataL becomes null here.
            return scriptResult as HKSpellDataL;
        }
        return base.InstallSpellDataById(_spellId);
    }

    public override void SpellByIdWithFunction(int _id, HKSpellActionStage _actionStage)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("SpellByIdWithFunction", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.SpellByIdWithFunction(_id, _actionStage);
            }
            this.childFixItem.ExecuteMethodWithParams("SpellByIdWithFunction", new Type[]
            {
                typeof(int),
                typeof(HKSpellActionStage)
            }, new object[]
            {
                _id,
                _actionStage
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.SpellByIdWithFunction(_id, _actionStage);
            }
        }
        else
        {
            base.SpellByIdWithFunction(_id, _actionStage);
        }
    }

    /// <summary>
    /// Unlike most overrides, a script entry fully replaces the base: the base is never called,
    /// whatever isBaseMethod says. The cast requires the script to return an HKSpellDataL or null.
    /// </summary>
    public override HKSpellDataL PlaySpell(int _spellId, float _transitionTime = 0f)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("PlaySpell", out hkhotFixMethodItem))
        {
            object scriptResult = this.childFixItem.ExecuteMethodWithParams("PlaySpell", new Type[]
            {
                typeof(int),
                typeof(float)
            }, new object[]
            {
                _spellId,
                _transitionTime
            });
            return (HKSpellDataL)scriptResult;
        }
        return base.PlaySpell(_spellId, _transitionTime);
    }

    /// <summary>
    /// As with PlaySpell, a script entry replaces the base entirely; a non-HKSpellDataL result
    /// comes back as null.
    /// </summary>
    public override HKSpellDataL GetSpellDataById(int _spellId)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("GetSpellDataById", out hkhotFixMethodItem))
        {
            object scriptResult = this.childFixItem.ExecuteMethodWithParams("GetSpellDataById", new Type[]
            {
                typeof(int)
            }, new object[]
            {
                _spellId
            });
            return scriptResult as HKSpellDataL;
        }
        return base.GetSpellDataById(_spellId);
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base buff damage handling runs.
    /// </summary>
    public override void SpriteBuffInjured(HKBuffL _buff, int _dam)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("SpriteBuffInjured", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.SpriteBuffInjured(_buff, _dam);
            }
            this.childFixItem.ExecuteMethodWithParams("SpriteBuffInjured", new Type[]
            {
                typeof(HKBuffL),
                typeof(int)
            }, new object[]
            {
                _buff,
                _dam
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.SpriteBuffInjured(_buff, _dam);
            }
        }
        else
        {
            base.SpriteBuffInjured(_buff, _dam);
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update, followed by a step that runs on both paths.
    /// </summary>
    public override void InjuredAction(HKAttackParams _attackParams)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("InjuredAction", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.InjuredAction(_attackParams);
            }
            this.childFixItem.ExecuteMethodWithParams("InjuredAction", new Type[]
            {
                typeof(HKAttackParams)
            }, new object[]
            {
                _attackParams
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.InjuredAction(_attackParams);
            }
        }
        else
        {
            base.InjuredAction(_attackParams);
        }
        // When this monster has an enabled behaviour and a player hit it, each of that player's
        // mercenaries records this monster as the last one its owner attacked.
        if (this.Behavior != null && this.Behavior.Enable && _attackParams.source is HKPlayerL)
        {
            foreach (KeyValuePair<string, HKMercenL> keyValuePair in (_attackParams.source as HKPlayerL).mercenLs)
            {
                keyValuePair.Value.OwnerLastAttckMonsterL = this;
            }
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update. The non-script path may add an extra shout on top of the base
    /// hit sound.
    /// </summary>
    public override void InjuredSound(HKAttackParams _attackParams)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("InjuredSound", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.InjuredSound(_attackParams);
            }
            this.childFixItem.ExecuteMethodWithParams("InjuredSound", new Type[]
            {
                typeof(HKAttackParams)
            }, new object[]
            {
                _attackParams
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.InjuredSound(_attackParams);
            }
        }
        else
        {
            base.InjuredSound(_attackParams);
            // Random.Range with int bounds excludes the upper bound, so the roll is 0 to 7 and the
            // shout plays on about 1 hit in 8 (12.5%).
            int shoutRoll = UnityEngine.Random.Range(0, 8);
            if (shoutRoll == 0)
            {
                HKAudio.Play("Sound_SpriteShout_2", 0.6f);
            }
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base damage display runs.
    /// </summary>
    public override void ShowDamInfo(HKDamage.DamHandle _damHandle)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("ShowDamInfo", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.ShowDamInfo(_damHandle);
            }
            this.childFixItem.ExecuteMethodWithParams("ShowDamInfo", new Type[]
            {
                typeof(HKDamage.DamHandle)
            }, new object[]
            {
                _damHandle
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.ShowDamInfo(_damHandle);
            }
        }
        else
        {
            base.ShowDamInfo(_damHandle);
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base hit effect runs.
    /// </summary>
    public override void InjuredEffect(HKAttackParams _attackParasm)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("InjuredEffect", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.InjuredEffect(_attackParasm);
            }
            this.childFixItem.ExecuteMethodWithParams("InjuredEffect", new Type[]
            {
                typeof(HKAttackParams)
            }, new object[]
            {
                _attackParasm
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.InjuredEffect(_attackParasm);
            }
        }
        else
        {
            base.InjuredEffect(_attackParasm);
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base screen shake runs.
    /// </summary>
    public override void InjuredShakScreen(HKAttackParams _attackParasm)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("InjuredShakScreen", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.InjuredShakScreen(_attackParasm);
            }
            this.childFixItem.ExecuteMethodWithParams("InjuredShakScreen", new Type[]
            {
                typeof(HKAttackParams)
            }, new object[]
            {
                _attackParasm
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.InjuredShakScreen(_attackParasm);
            }
        }
        else
        {
            base.InjuredShakScreen(_attackParasm);
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base death action start runs.
    /// </summary>
    public override void DeadActionStart()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("DeadActionStart", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.DeadActionStart();
            }
            this.childFixItem.ExecuteMethod("DeadActionStart");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.DeadActionStart();
            }
        }
        else
        {
            base.DeadActionStart();
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base death action end runs.
    /// </summary>
    public override void DeadActionEnd()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("DeadActionEnd", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.DeadActionEnd();
            }
            this.childFixItem.ExecuteMethod("DeadActionEnd");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.DeadActionEnd();
            }
        }
        else
        {
            base.DeadActionEnd();
        }
    }

    /// <summary>
    /// Not script-dispatched. It returns the monster's GameObject to the instance pool after
    /// restoring its visual state and unregistering it.
    /// </summary>
    public override void RemoveSprite(string _localId)
    {
        if (string.IsNullOrEmpty(_localId))
        {
            return;
        }
        // this == null uses Unity's overloaded equality, so it catches a component whose object
        // has already been destroyed.
        if (this == null || null == base.gameObject)
        {
            return;
        }
        // The shader and layer are reset before the object goes back to the pool, so a reused
        // instance does not keep hit or death visuals or a changed layer.
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(base.gameObject);
        base.gameObject.layer = LayerMask.NameToLayer("HKSpriteLayer");
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(_localId, false);
        HKSingletonMonoBehaviour<HKInstancePool>.GetInstance().RecoverSprite(base.gameObject);
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base death effect runs.
    /// </summary>
    public override void DeadEffect(HKEffectDataBase _effectDataBase)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("DeadEffect", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.DeadEffect(_effectDataBase);
            }
            this.childFixItem.ExecuteMethodWithParams("DeadEffect", new Type[]
            {
                typeof(HKEffectDataBase)
            }, new object[]
            {
                _effectDataBase
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.DeadEffect(_effectDataBase);
            }
        }
        else
        {
            base.DeadEffect(_effectDataBase);
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base death sound runs.
    /// </summary>
    public override void DeadAudio()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("DeadAudio", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.DeadAudio();
            }
            this.childFixItem.ExecuteMethod("DeadAudio");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.DeadAudio();
            }
        }
        else
        {
            base.DeadAudio();
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base birth effect runs.
    /// </summary>
    public override void BirthEffect()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("BirthEffect", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.BirthEffect();
            }
            this.childFixItem.ExecuteMethod("BirthEffect");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.BirthEffect();
            }
        }
        else
        {
            base.BirthEffect();
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base birth sound runs.
    /// </summary>
    public override void BirthAudio()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("BirthAudio", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.BirthAudio();
            }
            this.childFixItem.ExecuteMethod("BirthAudio");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.BirthAudio();
            }
        }
        else
        {
            base.BirthAudio();
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update; with no script entry only the base revive runs.
    /// </summary>
    public override void SpriteRevive()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("SpriteRevive", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.SpriteRevive();
            }
            this.childFixItem.ExecuteMethod("SpriteRevive");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.SpriteRevive();
            }
        }
        else
        {
            base.SpriteRevive();
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update, passing the ratio and force flag through to the script
    /// unchanged.
    /// </summary>
    public override void RunBack(float _ratio = 0f, bool _isForce = false)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("RunBack", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.RunBack(_ratio, _isForce);
            }
            this.childFixItem.ExecuteMethodWithParams("RunBack", new Type[]
            {
                typeof(float),
                typeof(bool)
            }, new object[]
            {
                _ratio,
                _isForce
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.RunBack(_ratio, _isForce);
            }
        }
        else
        {
            base.RunBack(_ratio, _isForce);
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update. MonsterMoveToPointEvent's timer and Update's arrival check
    /// both stop the monster through this override.
    /// </summary>
    public override void Idle()
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("Idle", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.Idle();
            }
            this.childFixItem.ExecuteMethod("Idle");
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.Idle();
            }
        }
        else
        {
            base.Idle();
        }
    }

    /// <summary>
    /// Not script-dispatched. Monsters whose type value is Boss or higher ignore buffs 1011 and
    /// 1012 and return null instead of a buff; every other case goes to the base.
    /// </summary>
    public override HKBuffL AddBuff(int _buffId, int _buffLevel = 1, int hurtNum = 0, HKSpriteL _caster = null, HKSpriteBuff.AddBuffEvent _buffEvent = null)
    {
        if (this.Data.m_type >= (int)HKSpriteDefine.HKMonsterTypes.Boss && (_buffId == 1011 || _buffId == 1012))
        {
            return null;
        }
        return base.AddBuff(_buffId, _buffLevel, hurtNum, _caster, _buffEvent);
    }

    /// <summary>
    /// Knockback is skipped when animation is disabled, when the speed or time is zero, or when
    /// either sprite is missing.
    /// </summary>
    public override void InjuredHitMoveBack(HKAttackParams _attackParams, float _hitSpeed, float _hitTime)
    {
        if (base.IsDisableAction(HKSpriteDefine.HKDisableAction.ANIMATOR))
        {
            return;
        }
        HKSpriteL source = _attackParams.source;
        HKSpriteL target = _attackParams.target;
        if (_hitSpeed == 0f || _hitTime == 0f)
        {
            return;
        }
        if (null == source || null == target)
        {
            return;
        }
        // A player's non-combo hit (combo_index below 0) outside the Light state pushes back only
        // at close range. Any other source always pushes back.
        if (null != source as HKPlayerL && _attackParams.spellL.Data.combo_index < 0 && (source as HKPlayerL).playerState != HKSpriteDefine.HKPlayerState.Light)
        {
            float distance = Vector3.Distance(source.HKTransform.position, target.HKTransform.position);
            // For example, with DefaultAttackDistance 4 the threshold is 4 / 2 + 0.5 = 2.5, so a
            // hit from 2.0 units pushes the monster back and one from 3.0 does not.
            if ((source as HKPlayerL).DefaultAttackDistance / 2f + 0.5f > distance)
            {
                HKToolsUtil.MoveByTime(base.HKTransform.gameObject, _hitTime, _hitSpeed, _attackParams.hitDirection, true, null);
            }
        }
        else
        {
            HKToolsUtil.MoveByTime(base.HKTransform.gameObject, _hitTime, _hitSpeed, _attackParams.hitDirection, true, null);
        }
    }

    /// <summary>
    /// Forwards to the current level instance, which decides what to drop. Nothing drops without a
    /// level instance or once the transform is gone.
    /// </summary>
    public virtual void DropEvent(int _dropMax = 30, float _probalility = 0f, Action<HKItemDataBase> _action = null)
    {
        if (HKGuanQiaPlay.Instance != null && this.transform != null)
        {
            HKGuanQiaPlay.Instance.DropItem(this, _dropMax, _probalility, _action);
        }
    }

    /// <summary>
    /// Hotfix dispatch as in Update. The non-script path also updates the boss HP window and combo
    /// counter.
    /// </summary>
    public override void SpriteInjured(HKAttackParams _attackParams)
    {
        HKHotFixMethodItem hkhotFixMethodItem = null;
        if (this.childFixItem != null && this.childFixItem.methodList.TryGetValue("SpriteInjured", out hkhotFixMethodItem))
        {
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.After)
            {
                base.SpriteInjured(_attackParams);
            }
            this.childFixItem.ExecuteMethodWithParams("SpriteInjured", new Type[]
            {
                typeof(HKAttackParams)
            }, new object[]
            {
                _attackParams
            });
            if (hkhotFixMethodItem.isBaseMethod && hkhotFixMethodItem.methodOrder == HKHotfixMethodOrder.Before)
            {
                base.SpriteInjured(_attackParams);
            }
        }
        else
        {
            base.SpriteInjured(_attackParams);
            // The HKMercenL test uses the `as` result as a condition, which relies on the Unity
            // object's implicit bool conversion: it is false for a null or destroyed object.
            if (_attackParams.source is HKHeroL || _attackParams.source as HKMercenL)
            {
                HKBossNameHpWindow.BossHpChange(this);
            }
            // Only hero hits add to the combo counter; mercenary hits update the HP window but not
            // the combo.
            if (_attackParams.source is HKHeroL)
            {
                HKComboWindow.AddCombo();
            }
        }
    }

    /// <summary>
    /// True only for the Boss type; WorldBoss returns false even though BirthEnd treats both as
    /// bosses.
    /// </summary>
    public bool isBoss()
    {
        HKMonsterData hkmonsterData = this.data as HKMonsterData;
        return hkmonsterData.m_type == (int)HKSpriteDefine.HKMonsterTypes.Boss;
    }

    /// <summary>
    /// Decides whether a server spell interrupts the current one. With no current spell, or when
    /// the current one is in stage A3, it plays at once. Otherwise a strictly higher priority plays
    /// at once, and an equal or lower one is stored for later. For example, current priority 2 and
    /// incoming 3 plays now, while incoming 2 is deferred.
    /// </summary>
    public virtual void NetMessage_PlaySpell(int _spellId, HKSpriteL _target, float _angleY)
    {
        if (this.CurrentSpellDataL != null)
        {
            if (this.CurrentSpellDataL.AttackStage == HKSpellDefine.SpellPlayStage.A3)
            {
                this.PlaySpellByServerTarget(_spellId, _target, _angleY);
            }
            else
            {
                // A spell id missing from the spell data manager is dropped: it is neither played
                // nor deferred.
                HKSpellDataBase spellDataById = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(_spellId);
                if (spellDataById != null)
                {
                    if (this.CurrentSpellDataL.Data.priority < spellDataById.priority)
                    {
                        this.PlaySpellByServerTarget(_spellId, _target, _angleY);
                    }
                    else
                    {
                        this.spellNextIdByServer = _spellId;
                        if (null != _target)
                        {
                            // With a null target only the spell id is overwritten, so
                            // targetIdByServer keeps any earlier deferred target.
                            this.targetIdByServer = _target.LocalId;
                        }
                    }
                }
            }
        }
        else
        {
            this.PlaySpellByServerTarget(_spellId, _target, _angleY);
        }
    }

    /// <summary>
    /// Faces the target ignoring height, then starts the spell through the hotfix-aware PlaySpell,
    /// then applies the server level. The level is set only if a spell object comes back.
    /// </summary>
    public void PlaySpellByServerTarget(int _spellId, HKSpriteL _target, float _angleY)
    {
        if (null != _target && null != _target.HKTransform)
        {
            HKToolsUtil.HKLookAtIgnoreY(this.HKTransform, _target.HKTransform);
        }
        HKSpellDataL hkspellDataL = this.PlaySpell(_spellId, 0f);
        if (hkspellDataL != null)
        {
            hkspellDataL.CurrentSpellLevel = this.NextSpellLevelByServer;
        }
    }

    public delegate void testDelegate(int _testId);
}
