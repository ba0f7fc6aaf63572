using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// UI 角色显示界面 需要考虑显示性能
    /// x 主角UI
    /// x 队友UI
    /// x 特效UI
    /// x 陪战UI npc
    /// x 怪物UI
    /// x 占位角色UI 雇佣兵
/// </summary>
public class HKSpriteL : MonoBehaviour
{
    #region variable
    #region variable of public
    /// <summary>
    /// Static, so this one switch gates Log and StaticLog output for every sprite at once; Error
    /// and StaticError ignore it.
    /// </summary>
    public static bool isDebug = false;

    /// <summary>
    /// 本地角色id
    /// </summary>
    public string LocalId
    {
        // Key used with the sprite manager's FindSpriteByLocalId and RemoveSpriteById; Init sets
        // it, and RemoveSprite does nothing when it is empty.
        get
        {
            return localId;
        }

        set
        {
            localId = value;
        }
    }

    /// <summary>
    /// SpriteUI
    /// </summary>
    public HKSpriteUI UI
    {
        get
        {
            return ui;
        }

        set
        {
            ui = value;
        }
    }

    /// <summary>
    /// 是否处于锁状态
    /// </summary>
    public bool IsCanbeRun
    {
        // True means running is allowed: RunAction and RunFasterAction refuse while it is false,
        // and RunForce and ClearAllSpellCD set it back to true.
        get
        {
            return isCanbeRun;
        }

        set
        {
            isCanbeRun = value;
        }
    }

    /// <summary>
    /// 行为管理器
    /// </summary>
    public HKAi_Behavior Behavior
    {
        get
        {
            return behavior;
        }

        set
        {
            behavior = value;
        }
    }

    /// <summary>
    /// 判断选中该怪物是否可以进行战斗
    /// </summary>
    public bool IsCanFight
    {
        // HKMonster_Door instances count as fightable before any other test; every other sprite
        // needs a behavior that is enabled, must not be dead, and must not have LOCK blocked by
        // its own locks or by its buffs.
        get
        {
            if (this is HKMonster_Door)
            {
                return true;
            }

            if (Behavior == null)
            {
                return false;
            }
            if (!behavior.Enable)
            {
                return false;
            }
            if (IsDead())
            {
                return false;
            }
            if (IsDisableAction(HKSpriteDefine.HKDisableAction.LOCK))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 角色的攻击频率配置
    /// </summary>
    public float AttackSpeed
    {
        get
        {
            return attackSpeed;
        }

        set
        {
            attackSpeed = value;
        }
    }

    /// <summary>
    /// 角色animator组件
    /// </summary>
    public Animator HKAnimator
    {
        get
        {
            return animator;
        }
        set
        {
            animator = value;
        }
    }

    /// <summary>
    /// 角色动作接受器
    /// </summary>
    public HKSpriteAR SpritAR
    {
        get
        {
            return actionReceive;
        }
    }

    /// <summary>
    /// 角色数据
    /// </summary>
    public HKSpriteData Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }

    /// <summary>
    /// 角色transform
    /// </summary>
    public Transform HKTransform
    {
        get
        {
            return hktransform;
        }
        set
        {
            hktransform = value;
        }
    }

    /// <summary>
    /// 角色技能数据类
    /// </summary>
    public HKSpellDataL CurrentSpellDataL
    {
        get
        {
            return currentSpellDataL;
        }
        // Leaving the current spell comes first: its stored end callback fires once and is
        // removed, the rotate lock is lifted, and for the hero or a HKPlayerL casting a combo
        // spell (combo_index 0 or more) the SpellStart_Bati lock is lifted too. This part runs
        // even when the same spell is assigned again, while the start part below runs only for a
        // different value.
        set
        {
            if (currentSpellDataL != null)
            {
                Action<int> action = null;
                if (spellEndEventActions.TryGetValue(currentSpellDataL.Data.id, out action))
                {
                    action(currentSpellDataL.Data.id);
                    spellEndEventActions.Remove(currentSpellDataL.Data.id);
                }
                RemoveDisableAction(HKSpriteStateDisableActionDefine.SpellStart_DisableRotate);
                if (HKSpriteManager.GetInstance().Hero == this || null != this as HKPlayerL)
                {
                    if (currentSpellDataL.Data.combo_index >= 0)
                    {
                        RemoveDisableAction(HKSpriteStateDisableActionDefine.SpellStart_Bati);
                    }
                }
            }

            // Only a real change ends the old spell and starts the new one; assigning null just
            // ends the old one, which is how Dead, RunForce, IdleForce and ClearAllSpellCD stop
            // casting.
            if (currentSpellDataL != value)
            {
                if (currentSpellDataL != null)
                {
                    currentSpellDataL.SpellEnd();
                }
                currentSpellDataL = value;
                if (currentSpellDataL != null && currentSpellDataL.Data != null)
                {
                    currentSpellDataL.SpellStart();
                    // Read again after SpellStart, so that if the field is null by then, no start
                    // callback runs and no locks are added.
                    if (currentSpellDataL == null)
                    {
                        return;
                    }
                    Action<int> action;
                    // Start callbacks stored by SpellByIdWithFunction fire once for this spell id
                    // and are removed, so a later cast of the same id needs a new registration.
                    if (spellStartEventActions.TryGetValue(currentSpellDataL.Data.id, out action))
                    {
                        action(currentSpellDataL.Data.id);
                        spellStartEventActions.Remove(currentSpellDataL.Data.id);
                    }
                    // While a spell runs, rotation is blocked through the SpellStart_DisableRotate
                    // lock. The Bati lock is added only for the hero, while the removal above also
                    // covers HKPlayerL sprites.
                    AddDisableAction(HKSpriteStateDisableActionDefine.SpellStart_DisableRotate);
                    if (HKSpriteManager.GetInstance().Hero == this && currentSpellDataL.Data.combo_index >= 0)
                    {
                        AddDisableAction(HKSpriteStateDisableActionDefine.SpellStart_Bati);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 角色播放器
    /// </summary>
    public HKPlayAction ActionPlayAction
    {
        get
        {
            return actionPlayAction;
        }

        set
        {
            actionPlayAction = value;
        }
    }

    /// <summary>
    /// 角色已经安装的技能列表
    /// </summary>
    public Dictionary<int, HKSpellDataL> InstalledWithActionNameHashSpells
    {
        get
        {
            return installedWithActionNameHashSpells;
        }

        set
        {
            installedWithActionNameHashSpells = value;
        }
    }

    /// <summary>
    /// 角色已经安装的技能列表
    /// </summary>
    public Dictionary<int, HKSpellDataL> InstalledWithIdSpells
    {
        get
        {
            return installedWithIdSpells;
        }

        set
        {
            installedWithIdSpells = value;
        }
    }

    /// <summary>
    /// 角色状态管理
    /// </summary>
    public HKSpriteBuff SpriteBuff
    {
        get
        {
            return spriteBuff;
        }

        set
        {
            spriteBuff = value;
        }
    }

    /// <summary>
    /// 标记shader是否是默认的
    /// </summary>
    public bool IsDefaultShader
    {
        get
        {
            return isDefaultShader;
        }

        set
        {
            isDefaultShader = value;
        }
    }
    #endregion

    #region variable of protected
    /// <summary>
    /// Set true by BirthEnd when the Birth lock is lifted; nothing in this class resets it.
    /// </summary>
    public bool isBirthEnd;
    /// <summary>
    /// 本地id
    /// </summary>
    protected string localId;
    /// <summary>
    /// Created by HKSpriteUI.AddSpriteUI in Init; damage numbers, healing numbers and head info
    /// visibility all go through it.
    /// </summary>
    public HKSpriteUI ui;
    protected Transform hktransform;
    protected HKSpriteData data;
    public Animator animator;
    /// <summary>
    /// Rebuilt on each Init around the current animator; every animation request in this class goes
    /// through its PlayActionByName, GetUpAction or DeadAction.
    /// </summary>
    protected HKPlayAction actionPlayAction;
    /// <summary>
    /// 角色的事件派发器
    /// </summary>
    public jaldatec.events.EventDispatcher eventDispatcher;
    /// <summary>
    /// Spell being cast. Assign it through CurrentSpellDataL rather than directly, since the setter
    /// fires the stored end and start callbacks and adds or lifts the spell locks.
    /// </summary>
    protected HKSpellDataL currentSpellDataL;
    protected HKSpriteAR actionReceive;
    /// <summary>
    /// Kept across Init calls once created; the run methods write its moveSpeed and the stop
    /// commands switch off isMoveUpdate.
    /// </summary>
    public HKMoveControl moveControl;
    /// <summary>
    /// Filled on the first ShowOrHideByMeshRender call and reused afterwards, so renderers added to
    /// the hierarchy later are not toggled.
    /// </summary>
    protected SkinnedMeshRenderer[] skinnedMeshRenderers;
    protected HKSpriteBuff spriteBuff;
    public HKSpriteServerBackBuff spriteServerBackBuff;
    /// <summary>
    /// Animator speed saved when the first ANIMATOR lock arrives, and put back whenever an ANIMATOR
    /// lock is removed.
    /// </summary>
    protected float oldAnimatorSpeed;
    protected bool isDefaultShader;
    /// <summary>
    /// Death flag read by IsDead; set by Dead, cleared by Init and SpriteRevive. DeadForce leaves
    /// it unchanged.
    /// </summary>
    protected bool IsSpriteDead;
    /// <summary>
    /// Shadow object under the character, found by tag or spawned in Init; SetProjector, the
    /// ProjectorShow event and ShowOrHideByMeshRender switch it on and off.
    /// </summary>
    public GameObject projectShadowEffect;
    public GameObject selectedEffect;
    public bool IsNPC;
    [HideInInspector]
    public bool nextInjuedDead;
    public bool IsHitAfter;
    private HKHotFixItem hotFixItem;
    private HKAi_Behavior behavior;
    /// <summary>
    /// Set by Init to 8 for HKPlayerData and to the data's move_speed otherwise. RunAction scales
    /// by data.move_speed, not by this value.
    /// </summary>
    public float initMoveSpeed;
    /// <summary>
    /// Non-null while a stun effect spawned by Stun has not yet been despawned by StunEnd, so
    /// repeated stuns reuse the same effect.
    /// </summary>
    public GameObject StunEffectGameObject;
    public string monsterTag;
    public bool isShow = true;
    public readonly List<HKSpriteL> Children = new List<HKSpriteL>();
    /// <summary>
    /// Every spell object created by LearnedSpellById, keyed by spell id; installing or
    /// uninstalling never removes entries from it.
    /// </summary>
    protected Dictionary<int, HKSpellDataL> learnedAllSpells = new Dictionary<int, HKSpellDataL>();
    /// <summary>
    /// Installed spells keyed by Animator.StringToHash of the first '#'-separated action name; one
    /// spell per hash, so a later install with the same first action replaces the earlier one here.
    /// </summary>
    public Dictionary<int, HKSpellDataL> installedWithActionNameHashSpells = new Dictionary<int, HKSpellDataL>();
    protected Dictionary<int, HKSpellDataL> installedWithIdSpells = new Dictionary<int, HKSpellDataL>();
    /// <summary>
    /// Installed spell ids in install order; InstallSpellDataById removes an id before adding it,
    /// so reinstalling moves it to the end instead of duplicating it.
    /// </summary>
    public List<int> freeSpells = new List<int>();
    protected List<HKAttackJudge> attackJudges = new List<HKAttackJudge>();
    /// <summary>
    /// Active locks; each lock object can block several HKDisableAction kinds and is held at most
    /// once. IsDisableAction merges these with the locks reported by SpriteBuff.
    /// </summary>
    protected readonly List<SpriteStateDisableAction> disableActions = new List<SpriteStateDisableAction>();
    /// <summary>
    /// One-shot callbacks keyed by spell id, filled by SpellByIdWithFunction; the start and end
    /// tables are fired and emptied per id by the CurrentSpellDataL setter.
    /// </summary>
    public Dictionary<int, Action<int>> spellStartEventActions = new Dictionary<int, Action<int>>();
    public Dictionary<int, Action<int>> spellEndEventActions = new Dictionary<int, Action<int>>();
    /// <summary>
    /// Same keying by spell id for the A3 and A2 start stages; in this class only
    /// SpellByIdWithFunction writes them.
    /// </summary>
    public Dictionary<int, Action<int>> spellA3EventActions = new Dictionary<int, Action<int>>();
    public Dictionary<int, Action<int>> spellA2StartEventActions = new Dictionary<int, Action<int>>();
    /// <summary>
    /// Cleared by HitAirAction while the tweened flight runs and set back when the sprite has
    /// landed.
    /// </summary>
    public bool isGravity = true;
    public bool isCanbeRun = true;
    /// <summary>
    /// Default 0.5, replaced in Init by the CharacterController radius when one is attached.
    /// </summary>
    public float modelRadius = 0.5f;
    protected float attackSpeed = 1f;
    public DateTime lastEffectDateTime = DateTime.Now;
    public HKSpriteDefine.HKSpritePower power = HKSpriteDefine.HKSpritePower.Friendly;
    #endregion
    #endregion

     #region method

    private void Start()
    {
        
    }

    /// <summary>
    /// 角色Update
    /// </summary>
    public virtual void Update()
    {
        // Buffs tick with Time.time, the scaled game clock, before the current spell's per-frame
        // update.
        if (spriteBuff != null)
        {
            spriteBuff.SpriteBuffUpdate(Time.time);
        }
        if (CurrentSpellDataL != null)
        {
            CurrentSpellDataL.SpellUpdate();
        }
    }

    /// <summary>
    /// 角色初始化
    /// </summary>
    /// <param name="_spriteData">角色数据</param>
    public virtual void Init(HKSpriteData _spriteData, string _localId)
    {
        // Init can run again on the same object: components and moveControl found earlier are
        // kept, but the play action, buff manager and server buff manager are replaced with fresh
        // instances.
        data = _spriteData;
        localId = _localId;
        IsSpriteDead = false;
        if (_spriteData is HKPlayerData)
        {
            initMoveSpeed = 8;//默认8级移速
        }
        else
        {
            initMoveSpeed = _spriteData.move_speed;
        }
        if (null == hktransform)
        {
            hktransform = transform;
        }
        if (null == animator)
        {
            animator = GetComponent<Animator>();
        }

        if (null == actionReceive)
        {
            actionReceive = GetComponent<HKSpriteAR>();
            if (null != actionReceive)
            {
                actionReceive.SpriteL = this;
            }
        }

        ActionPlayAction = new HKPlayAction(animator);

        if (moveControl == null)
        {
            moveControl = new HKMoveControl(this, animator);
        }

        spriteBuff = new HKSpriteBuff(this);

        spriteServerBackBuff = new HKSpriteServerBackBuff(this);

        // Hit boxes anywhere in the hierarchy get this sprite as owner and start with their
        // colliders closed; OpenOrCloseAttackCollision opens and closes them later.
        HKAttackJudge[] _attackJudges = gameObject.GetComponentsInChildren<HKAttackJudge>();
        if (_attackJudges != null && _attackJudges.Length > 0)
        {
            if (attackJudges != null)
            {
                attackJudges.AddRange(_attackJudges);
                foreach (var item in _attackJudges)
                {
                    item.owner = this;
                    Log("attackJudges name = " + item.name);
                }
                OpenOrCloseAttackCollision(false);
            }
        }
        CharacterController characterController = gameObject.GetComponent<CharacterController>();
        if (null != characterController)
        {
            modelRadius = characterController.radius;
        }

        ui = HKSpriteUI.AddSpriteUI(this);

        // InjuredAction and Dead read local_sprite_resistance, so a default one is created when
        // the data has none.
        if (data.local_sprite_resistance == null)
        {
            data.local_sprite_resistance = new HKSpriteResistance();
        }

        if (null == projectShadowEffect)
        {
            // A shadow already tagged under this object is reused; otherwise one is spawned and
            // tagged, so a later Init finds it instead of spawning another.
            projectShadowEffect = PigeonCoopToolkit.AllTheTags.Tags.FindFirtChildWithTag(gameObject, HKTags.TAG_FX_PROJECT_SHADOW);
            if (null == projectShadowEffect)
            {
                HKEffectDataBase effectDataBase = new HKEffectDataBase();
                effectDataBase.path = "FX/CH/COM/FX_CH_Com_Yingzi";
                effectDataBase.effectBindPosType = EffectBindPosType.None;
                projectShadowEffect = HKEffectManager.GetInstance().HKExecuteEffect(effectDataBase, gameObject);
                if (null != projectShadowEffect)
                {
                    PigeonCoopToolkit.AllTheTags.Tags.AddTag(projectShadowEffect, HKTags.TAG_FX_PROJECT_SHADOW);
                    // Divides out the sprite's x and z scale so the shadow keeps its world size: a
                    // sprite scaled 2 gets a local scale of 0.5, which renders at 1. Height is not
                    // compensated, and the shadow sits 0.1 above the root.
                    projectShadowEffect.transform.localScale = new Vector3(1 / HKTransform.localScale.x, 1, 1 / HKTransform.localScale.z);
                    projectShadowEffect.transform.localPosition = new Vector3(0, 0.1f, 0);
                }
            }
        }

        AddEventListener();
    }

    public virtual void AddEventListener()
    {
        // Global toggle for the shadow of every listening sprite; the listener is registered under
        // this sprite, and RemoveEventListener must be called with the same key to drop it.
        HKEventController.GetInstance().AddGlobleEventListener<bool>(this, "ProjectorShow", (b) => 
        {
            SetProjector(b);
        });
    }
    public virtual void RemoveEventListener()
    {
        HKEventController.GetInstance().RemoveGlobleEventListener(this, "ProjectorShow");
    }

    public virtual HKSpellDataL LearnedSpellById(int _id, int _level)
    {
        HKSpellDataL spellDataL = null;
        // An existing entry is dropped first, so learning again at another level replaces it; if
        // creation then fails, the id is left unlearned.
        if (learnedAllSpells.TryGetValue(_id, out spellDataL))
        {
            learnedAllSpells.Remove(_id);
        }

        // Argument types and values for the CreateSepllDataL call through hotFixItem, in the order
        // id, owner, level, matching the factory call below.
        Type[] types = new Type[] { typeof(int), typeof(HKSpriteL), typeof(int) };
        object[] objs = new object[] { _id, this, _level };

        // The hotFixItem factory is tried only when the HKHotFixManager environment exists; a null
        // result there falls back to the compiled HKSpellFactory.
        if (HKHotFixManager.GetInstance().env != null)
        {
            spellDataL = HKSpellFactory.GetInstance().hotFixItem.ExecuteMethodWithParams("CreateSepllDataL", types, objs) as HKSpellDataL;
        }


        if (spellDataL == null)
        {
            Log("L#技能逻辑处理对id为默认类型的技能执行C#脚本（暂时） ID:" + _id + " 等级" + _level);
            spellDataL = HKSpellFactory.GetInstance().CreateSepllDataL(_id, this, _level);
        }
        if (spellDataL == null)
        {
            Error("创建技能逻辑对象失败 id = " + _id);
            return null;
        }
        learnedAllSpells.Add(_id, spellDataL);
        return spellDataL;
    }

    public virtual void LearnAndInstallByid(int _id, int _level = 1)
    {
        HKSpellDataL spellDataL = LearnedSpellById(_id, _level);
        HKSpellDataL installedSpellDataL = InstallSpellDataById(_id);
        if (spellDataL != null && installedSpellDataL != null)
        {
            
        }
    }

    /// <summary>
    /// 装备该技能
    /// </summary>
    /// <param name="_spellId"></param>
    public virtual HKSpellDataL InstallSpellDataById(int _spellId)
    {
        HKSpellDataL spellDataL = null;
        // Only learned spells can be installed; the same object goes into both install maps, so
        // state such as cooldown is shared between them.
        if (!learnedAllSpells.TryGetValue(_spellId, out spellDataL))
        {
            Error("没有学会技能 " + _spellId + "无法进行装备");
            return null;
        }
        if (null == spellDataL.LocalData)
        {
            Error("无法获取本地技能数据");
            return null;
        }
        //此处根据动作hash值 将技能和动作进行了关联，同时保证技能ID和技能的唯一性
        string actionName = spellDataL.LocalData.actionName;
        // An empty action name stops the install before either map or freeSpells is touched, and
        // it is logged rather than reported as an error.
        if (string.IsNullOrEmpty(actionName))
        {
            Log("技能 " + _spellId + "动作信息为空，无法进行装备");
            return null;
        }

        // Only the part before the first '#' is hashed: an actionName of "attack_01#attack_02" is
        // keyed by StringToHash("attack_01"). A spell already holding that hash is replaced in
        // this map but stays in installedWithIdSpells.
        string[] actionLists = actionName.Split('#');
        if (actionLists.Length > 0)
        {
            string action = actionLists[0];
            if (!string.IsNullOrEmpty(action))
            {
                int actionNameHash = Animator.StringToHash(action);
                if (installedWithActionNameHashSpells.ContainsKey(actionNameHash))
                {//如果已经有该动作了 移除该动作
                    installedWithActionNameHashSpells.Remove(actionNameHash);
                }
                installedWithActionNameHashSpells.Add(actionNameHash, spellDataL);
            }
        }

        if (installedWithIdSpells.ContainsKey(_spellId))
        {
            installedWithIdSpells.Remove(_spellId);
        }
        installedWithIdSpells.Add(_spellId, spellDataL);
        // Removing before adding moves a reinstalled id to the end of freeSpells.
        if (freeSpells.Contains(_spellId))
        {
            freeSpells.Remove(_spellId);
        }
        freeSpells.Add(_spellId);

        return spellDataL;
    }

    /// <summary>
    /// 卸载该技能
    /// </summary>
    /// <param name="_spellId"></param>
    public virtual HKSpellDataL UnInstallSpellById(int _spellId)
    {
        // The spell must exist in the global spell table even to be uninstalled; otherwise an
        // error is reported and nothing changes.
        HKSpellDataBase _spellDataBase = HKSpellDataManager.GetInstance().GetSpellDataById(_spellId);
        if (_spellDataBase == null)
        {
            Error(string.Format("无法获取技能{0}的数据，无法卸载", _spellId));
            return null;
        }
        HKSpellDataL _installedSpellDataL = null;
        installedWithIdSpells.TryGetValue(_spellId, out _installedSpellDataL);
        if (_installedSpellDataL == null)
        {
            Log("没有装备技能信息，不需要卸载");
            return null;
        }
        // A spell still cooling down (cdRts above 0) stays installed; callers get null, the same
        // as for a spell that was never installed.
        if (_installedSpellDataL.cdRts > 0)
        {
            Error(string.Format("技能{0} cd 还剩余{1}, 暂时不能卸载", _spellId, _installedSpellDataL.cdRts));
            return null;
        }
        installedWithIdSpells.Remove(_spellId);
        string tempActions = _installedSpellDataL.LocalData.actionName;
        if (!string.IsNullOrEmpty(tempActions))
        {
            // This splits on '#' like install does, so the hash removed here matches the
            // installed one.
            string[] acitons = tempActions.Split('#');
            if (acitons.Length > 0)
            {
                string firstAction = acitons[0];
                int firstActionHash = Animator.StringToHash(firstAction);
                // The hash entry is removed by key, without checking that it still points at this
                // spell.
                if (installedWithActionNameHashSpells.ContainsKey(firstActionHash))
                {
                    installedWithActionNameHashSpells.Remove(firstActionHash);
                }
            }
        }
        if (freeSpells.Contains(_spellId))
        {
            freeSpells.Remove(_spellId);
        }
        // learnedAllSpells keeps the spell, so it can be installed again without relearning.
        return _installedSpellDataL;
    }

    public virtual void UnloadAllSpell()
    {
        // Short keys are reset before the maps are cleared; learnedAllSpells and freeSpells are
        // left as they are.
        foreach (var item in installedWithIdSpells)
        {
            if (item.Value != null)
            {
                item.Value.SpellShortKey = HKSpellDefine.SpellShortKey.None;
            }
        }
        installedWithIdSpells.Clear();
        installedWithActionNameHashSpells.Clear();
        installedWithActionNameHashSpells.Clear();
    }

    public virtual HKSpellDataL OblivionSpellById(int _id)
    {
        Error("此功能暂未实现");
        return null;
    }

    /// <summary>
    /// 安全释放事件处理
    /// </summary>
    public virtual void SafeRecoverEvent() 
    {
       
    }

    public virtual void SpellByIdWithFunction(int _id, HKSpellActionStage _actionStage)
    {
        // Callbacks are stored only when PlaySpell accepted the cast, and each stage replaces any
        // callback already stored for this id. The start and end ones fire when CurrentSpellDataL
        // is set to, and away from, a spell with this id.
        HKSpellDataL sellDataL = PlaySpell(_id, 0f);
        if (sellDataL != null && _actionStage != null)
        {
            if (_actionStage.startAction != null)
            {
                if (spellStartEventActions.ContainsKey(_id))
                {
                    spellStartEventActions.Remove(_id);
                }
                spellStartEventActions.Add(_id, _actionStage.startAction);
            }
            if (_actionStage.endAction != null)
            {
                if (spellEndEventActions.ContainsKey(_id))
                {
                    spellEndEventActions.Remove(_id);
                }
                spellEndEventActions.Add(_id, _actionStage.endAction);
            }
            if (_actionStage.a3Action != null)
            {
                if (spellA3EventActions.ContainsKey(_id))
                {
                    spellA3EventActions.Remove(_id);
                }
                spellA3EventActions.Add(_id, _actionStage.a3Action);
            }
            if (_actionStage.a2StartAction != null)
            {
                if (spellA2StartEventActions.ContainsKey(_id))
                {
                    spellA2StartEventActions.Remove(_id);
                }
                spellA2StartEventActions.Add(_id, _actionStage.a2StartAction);
            }
        }
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    /// <param name="_spellId"></param>
    /// <returns></returns>
    public virtual HKSpellDataL PlaySpell(int _spellId, float _transitionTime = 0f)
    {
        // Checks run in order: a SPELL lock, an id that is not installed, and the same id already
        // being cast each return null without playing anything.
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.SPELL))
        {
            Log("禁止释放技能");
            return null;
        }
        HKSpellDataL _toolsSpellDataL = GetSpellDataById(_spellId);
        if (_toolsSpellDataL == null)
        {
            HKDebug.LogOrange("没有装备此技能 id = " + _spellId);
            return null;
        }

        if (CurrentSpellDataL != null && CurrentSpellDataL.Data.id == _spellId)
        {
            return null;
        }

        // In the IsInMorePVP mode the spell's IsUse check is skipped, so only the lock, install
        // and same-spell checks above apply.
        if (CommonTools.IsInMorePVP() || _toolsSpellDataL.IsUse())
        {
            string actionName = _toolsSpellDataL.LocalData.actionName;
            if (string.IsNullOrEmpty(actionName))
            {
                HKDebug.LogOrange("技能动作名称为null" + _spellId);
                return null;
            }
            // In rift auto fight with a target, the cast is also sent to the server with the
            // target's data id and the current yaw from HKTransform.eulerAngles.y.
            if (CommonTools.IsInRiftAutoFight(this) && Behavior != null)
            {
                if (null != Behavior.targetSpriteL)
                {
                    HKRequestManager.getInstance().attackPlaySkill(_spellId, 2, Behavior.targetSpriteL.Data.id, HKTransform.eulerAngles.y);
                }
            }
            if (ActionPlayAction != null)
            {
                // The full actionName, including any '#' parts, is passed to PlayActionByName.
                // PlaySpell does not set CurrentSpellDataL, and it returns the spell even when no
                // play action exists.
                ActionPlayAction.PlayActionByName(actionName, _transitionTime);
            }
        }
        else
        {
            return null;
        }
        return _toolsSpellDataL;
    }

    /// <summary>
    /// 通过技能Id获取技能逻辑类对象
    /// </summary>
    /// <param name="_spellId"></param>
    /// <returns></returns>
    public virtual HKSpellDataL GetSpellDataById(int _spellId)
    {
        HKSpellDataL _spellDataL = null;
        // Looks only at installed spells; a spell that is learned but not installed gives null.
        if (installedWithIdSpells.TryGetValue(_spellId, out _spellDataL))
        {
            return _spellDataL;
        }
        return null;
    }

    /// <summary>
    /// 角色受伤
    /// </summary>
    /// <param name="_attackParams"></param>
    public virtual void SpriteInjured(HKAttackParams _attackParams)
    {
        //如果已经死亡了不再判断
        if (IsDead())
        {
            return;
        }
        // A hit is ignored only when both INJURED and NOT_CUT_BLOOD are blocked; with just one of
        // them blocked, turning, sound, effects and shake still run.
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.INJURED) && IsDisableAction(HKSpriteDefine.HKDisableAction.NOT_CUT_BLOOD))
        {
            return;
        }
        // Feedback runs before damage, so a killing blow still turns, sounds and flashes the
        // sprite. The hit reaction runs only when InjuredDam returns true, and it returns false
        // only when this hit's damage brought hp to 0 or below.
        InjuredRotate(_attackParams);
        InjuredSound(_attackParams);
        InjuredEffect(_attackParams);
        InjuredShakScreen(_attackParams);
        if (InjuredDam(_attackParams))
        {
            InjuredAction(_attackParams);
        }
        // The attacker's heal from addHP is applied last, even when this hit killed the target.
        InjuredAddHP(_attackParams);
    }

    //是否转向攻击者
    public virtual void InjuredRotate(HKAttackParams _attackParams)
    {
        //如果是朝向攻击方面设置
        if (null != _attackParams.source && _attackParams.isRotationToSource && !CommonTools.IsInMorePVP())
        {
            // Turning toward the attacker also needs the model's local data to allow it through
            // hurtLookAtSource; the 0.3 second turn still respects the ROTATE lock.
            HKSpriteLocalItem _localItem = GetOwnerLocalItem();
            if (_localItem != null && _localItem.hurtLookAtSource)
            {
                if (null != _attackParams.source)
                {
                    RotateToTargetByTransform(_attackParams.source.transform, 0.3f);
                }
            }
        }
    }

    public static void SpriteInjuredNet(HKPlayerHurtCmdHandler _netDamPackagre)
    {
        if (_netDamPackagre == null)
        {
            StaticError("网络攻击伤害协议包为空，无法进行创建");
            return;
        }

        // Sprite ids arrive as numbers and are turned into the string localId keys; a hit is
        // dropped unless both attacker and target are found locally.
        HKSpriteL targetSprite = HKSpriteManager.GetInstance().FindSpriteByLocalId(_netDamPackagre.targetSpriteId + string.Empty);

        HKSpriteL sorceSprite = HKSpriteManager.GetInstance().FindSpriteByLocalId(_netDamPackagre.sourceSpriteId + string.Empty);

        if (null == targetSprite || null == sorceSprite)
        {
            return;
        }
        //判断是否需要显示特效
        if (targetSprite.data.hp > 0)
        {
            HKEffectDataBase _hitBlood = new HKEffectDataBase();
            _hitBlood.path = "FX/CH/COM/FX_CH_Com_Hit_Blood_A";
            _hitBlood.effectBindPosType = EffectBindPosType.Rig_Point_Chest;
            _hitBlood.bindGameObject = targetSprite.gameObject;
            _hitBlood.worldRotationZero = true;
            HKEffectManager.GetInstance().HKExecuteEffect(_hitBlood, targetSprite.gameObject);

            HKEffectDataBase _hitPoint = new HKEffectDataBase();
            _hitPoint.path = "FX/CH/COM/FX_CH_Com_Hit_point_A";
            _hitPoint.effectBindPosType = EffectBindPosType.Rig_Point_Chest;
            _hitPoint.bindGameObject = targetSprite.gameObject;
            _hitPoint.worldRotationZero = true;
            HKEffectManager.GetInstance().HKExecuteEffect(_hitPoint, targetSprite.gameObject);
        }

        // A death packet calls Dead without copying the packet's hp into the data.
        if (_netDamPackagre.isDead)
        {
            targetSprite.Dead();
        }
        else
        {
            // Damage is the local hp minus the server's hp: 500 locally and 380 in the packet
            // shows 120. When the packet hp is higher, hp is still updated, but no buffs are added
            // and no number is shown.
            int _harmHP = targetSprite.data.hp - _netDamPackagre.currentHP;
            targetSprite.data.hp = _netDamPackagre.currentHP;

            if (_harmHP < 0) return;
            if (_netDamPackagre.buffcount != 0)
            {
                //内部保证有效的Buff才会进行添加
                for (int i = 0; i < _netDamPackagre.buffcount; i++)
                {
                    {
                        // buffIdLevels holds buffcount pairs back to back, id then level: buff i
                        // is at index 2i and its level at 2i+1. The target is passed as its own
                        // caster.
                        int buffId = _netDamPackagre.buffIdLevels[i * 2];
                        int buffLevel = _netDamPackagre.buffIdLevels[i * 2 + 1];
                        targetSprite.AddBuff(buffId, buffLevel, _harmHP, targetSprite);
                    }
                }
            }
            // The crit flag shows the number as Critical; a zero difference still shows a number.
            targetSprite.ui.ShowAttackNum(new HKDamage.DamHandle()
            {
                damNum = _harmHP,
                damType = _netDamPackagre.isCrit ? HKSpellDefine.SpellDamType.Critical : HKSpellDefine.SpellDamType.Normal,
                power = targetSprite.power
            });
            StaticLog("current hp = " + _netDamPackagre.currentHP);
        }
    }

    /// <summary>
    /// 角色Buf对伤害处理
    /// </summary>
    /// <param name="_buff"></param>
    /// <param name="_dam"></param>
    public virtual void SpriteBuffInjured(HKBuffL _buff, int _dam)
    {
        // Buff damage goes through the DamHandle overload of InjuredDam, so shields, the
        // damage_type rule and death apply, but no hit reaction plays and the AI perception nodes
        // are not run.
        if (_buff == null) { return; }
        //Buff的伤害无点穴效果
        if (InjuredDam(new HKDamage.DamHandle() { damNum = _dam }))
        {
        }
    }

    #region 受击动作
    /// <summary>
    /// 角色受击动作(当角色受击击退力满足空中击飞条件时，会让角色击飞到空中，如果不满足，则执行地面踉跄动作)
    /// </summary>
    public virtual void InjuredAction(HKAttackParams _attackParams)
    {
        // An INJURED or HIT_ACTION block, or buff 1013 being present, skips the reaction; when
        // reached from SpriteInjured, damage has already been applied.
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.INJURED) || IsDisableAction(HKSpriteDefine.HKDisableAction.HIT_ACTION))
        {
            return;
        }
        if (SpriteBuff != null && null != SpriteBuff.GetBuff(1013))
        {
            return;
        }
        if (ActionPlayAction != null)
        {
            HitForceInfo _hitForceInfo = _attackParams.spellHitInfo;
            if (_hitForceInfo == null)
            {
                Log("没有受击动作信息");
                return;
            }
            string _spritAction = null;
            float _hitBackTime = 0f;
            float _hitBackDuration = 0f;
            HKSpriteAttackForce _hitAttackForce = null;
            // Attacker force bonuses come from the source's data; without a source, or when its
            // data has none, a default HKSpriteAttackForce is used.
            if (_attackParams.source != null)
            {
                _hitAttackForce = _attackParams.source.data.spell_attack_force;
            }

            if (_hitAttackForce == null)
            {
                _hitAttackForce = new HKSpriteAttackForce();
            }

            if (data.local_sprite_resistance == null)
            {
                data.local_sprite_resistance = new HKSpriteResistance();
            }
            Log("sprite resitance = " + data.local_sprite_resistance);
            // Levels are tried strongest first, each as hit info force plus attacker bonus minus
            // own resistance, and the first sum reaching 0 wins. For example, down 5 + 3 - 10 = -2
            // fails, then back 8 + 2 - 6 = 4 passes, giving a push and hit_01 when
            // hitBackAnimation is set.
            float _down = _hitForceInfo.hitDownForce + _hitAttackForce.sprite_attackForce_down - data.local_sprite_resistance.ResistanceDown;
            Log("down = " + _down);
            float _back = _hitForceInfo.hitBackForce + _hitAttackForce.sprite_attackForce_back - data.local_sprite_resistance.ResistanceHitBack;
            Log("back = " + _back);
            float _hit = _hitForceInfo.hitForce + _hitAttackForce.sprite_attackForce_hit - data.local_sprite_resistance.ResistanceHit;
            Log("hit = " + _hit);
            //判断角色受击动作
            if (_hitForceInfo.hitDownForce + _hitAttackForce.sprite_attackForce_down - data.local_sprite_resistance.ResistanceDown >= 0)
            {//down  击飞击倒
                // Between two HKPlayerL sprites, knockdown and knockback are dropped entirely,
                // push included; the light hit level still plays.
                if (_attackParams.source as HKPlayerL && _attackParams.target as HKPlayerL)
                {
                    return;
                }
                _spritAction = "STATE_INJURED.hitdown";
                _hitBackTime = _attackParams.hitBackSpeed;
                _hitBackDuration = _attackParams.hitBackDuration;
            }
            else if (_hitForceInfo.hitBackForce + _hitAttackForce.sprite_attackForce_back - data.local_sprite_resistance.ResistanceHitBack >= 0)
            {//back
                if (_attackParams.source as HKPlayerL && _attackParams.target as HKPlayerL)
                {
                    return;
                }
                // With hitBackAnimation off, knockback only pushes the sprite and plays no
                // animation.
                _spritAction = data.local_sprite_resistance.hitBackAnimation ? "STATE_INJURED.hit_01" : null;
                _hitBackTime = _attackParams.hitBackSpeed;
                _hitBackDuration = _attackParams.hitBackDuration;
            }
            else if (_hitForceInfo.hitForce + _hitAttackForce.sprite_attackForce_hit - data.local_sprite_resistance.ResistanceHit >= 0)
            {//hit
                // A light hit plays hit_01 but leaves speed and time at 0, so InjuredHitMoveBack
                // does not move the sprite.
                _spritAction = "STATE_INJURED.hit_01";
            }
            InjuredHitMoveBack(_attackParams, _hitBackTime, _hitBackDuration);
            if (string.IsNullOrEmpty(_spritAction))
            {
                return;
            }
            ActionPlayAction.PlayActionByName(_spritAction, 0.0f);
            actionReceive.GetUp = false;
            // A knockdown schedules dust for when the push ends (hitBackDuration), plays a fall
            // sound, and asks SpriteGetUp to stand the sprite up after a random 0.5 to 0.8
            // seconds.
            if (_spritAction == "STATE_INJURED.hitdown")
            {
                HKToolsUtil.GetInstance().DelayExecute(_attackParams.hitBackDuration, () =>
                {
                    HKEffectDataBase effectDataBase = new HKEffectDataBase();
                    effectDataBase.path = "FX/CH/COM/FX_CH_Com_DownDust_A";
                    effectDataBase.IsRelativelyCoordinate = true;
                    HKEffectManager.GetInstance().HKExecuteEffect(effectDataBase, HKTransform.gameObject);
                });
                HKAudio.Play("Sound_SpriteDown_1",0.6f);
                SpriteGetUp(UnityEngine.Random.Range(0.5f, 0.8f));
            }
        }
    }

    //受击退后
    public virtual void InjuredHitMoveBack(HKAttackParams _attackParams, float _hitSpeed, float _hitTime)
    {
        // A frozen animator (ANIMATOR lock) also blocks the push; speed and time must both be
        // positive, and the move follows the attack's hitDirection.
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.ANIMATOR))
        {
            return;
        }
        if (_hitSpeed > 0 && _hitTime > 0)
        {
            HKToolsUtil.MoveByTime(HKTransform.gameObject, _hitTime, _hitSpeed, _attackParams.hitDirection);
        }
    }

    //受击声音播放
    public virtual void InjuredSound(HKAttackParams _attackParams)
    {
        List<HKAudioDataBase> HKAudioDataBase = new List<HKAudioDataBase>();
        // The default meat sound plays only when the attack lists no audio; if it lists entries
        // that are all filtered out (empty name, or volume 0 or less), nothing plays.
        if (_attackParams.hitAudioDatas == null || _attackParams.hitAudioDatas.Count <= 0)
        {//当受击数据为空时，默认使用肉音
            HKAudioDataBase.Add(new HKAudioDataBase()
            {
                name = "Sound_SpellHit_Heavy_meat",
                vol = 1
            });
        }
        else
        {
            foreach (var item in _attackParams.hitAudioDatas)
            {
                if (!string.IsNullOrEmpty(item.name) && item.vol > 0)
                {
                    HKAudioDataBase.Add(item);
                }
            }
        }
        foreach (var item in HKAudioDataBase)
        {
            HKAudio.Play(item.name, item.vol);
        }
    }
    //受击增加当前角色hp
    public virtual void InjuredAddHP(HKAttackParams _attackParams)
    {
        if (_attackParams == null)
        {
            return;
        }
        // A nonzero addHP goes to the attacker, not to this sprite; AddSpriteHP then skips NPC
        // attackers.
        if (_attackParams.addHP != 0)
        {
            if (null != _attackParams.source)
            {
                _attackParams.source.AddSpriteHP(_attackParams.addHP);
            }
        }
    }

    //角色伤害计算
    public virtual bool InjuredDam(HKDamage.DamHandle _dam)
    {
        // Returns false only when this call's damage killed the sprite; every other path,
        // including the early exits, returns true. In the IsInMorePVP mode local hp is never
        // changed here.
        if (CommonTools.IsInMorePVP())
        {
            return true;
        }
        //后端下一次打击死亡状态
        if (nextInjuedDead)
        {
            // Death is forced even with 0 damage, and true is returned, so SpriteInjured still
            // plays the hit reaction.
            Dead();
            return true;
        }

        if (IsDisableAction(HKSpriteDefine.HKDisableAction.NOT_CUT_BLOOD))
        {//禁止交血
            return true;
        }

        if (data != null)
        {
            //判断一击必杀条件，如果一击必杀，那么就是1点伤害
            if (data.damage_type == 1)
            {
                _dam.damNum = 1;
            }
            //检查护体BUFF
            if (SpriteBuff != null)
            {
                // An active shield (buff 1013 with shieldValue above 0) takes the whole hit
                // through HurtShild; hp is untouched and no number is shown.
                var shieldBuff = SpriteBuff.GetBuff(1013);
                if (shieldBuff is Buff_1013 && ((Buff_1013)shieldBuff).shieldValue > 0)
                {
                    ((Buff_1013)shieldBuff).HurtShild(_dam.damNum);
                    return true;
                }
            }
 
            // Damage is applied only while hp is 0 or more; after HarmHP, hp at or below 0 kills
            // the sprite and returns false.
            if (data.hp >= 0)
            {
                data.HarmHP(_dam.damNum);

                ShowDamInfo(_dam);
                //死亡判断
                if (data.hp <= 0)
                {
                    Dead();
                    return false;
                }
            }
        }
        return true;
    }
    //判断是否交血
    public virtual bool InjuredDam(HKAttackParams _attackParams)
    {
        // After a hit that did not kill, the behavior's 生命值 and 被攻击次数 perception nodes are run,
        // when present.
        var result = InjuredDam(_attackParams.dam);
        if (result && Behavior != null)
        {
            var node = Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.生命值);
            if (node != null)
            {
                node.Process();
            }
            node = Behavior.GetPerceptionNode(HKAiPerceptionNode.PerceptionType.被攻击次数);
            if (node != null)
            {
                node.Process();
            }
        }
        return result;
    }
    //受击数值显示
    public virtual void ShowDamInfo(HKDamage.DamHandle _damHandle)
    {
        if (ui != null)
        {
            ui.ShowAttackNum(_damHandle);
        }
    }

    //受击特效播放
    public virtual void InjuredEffect(HKAttackParams _attackParasm)
    {
        // Without effect data the attack gets the default blood and impact pair at Rig_Point_Mid;
        // listed effects replace the defaults completely.
        List<HKEffectDataBase> hitEffects = new List<HKEffectDataBase>();
        if (_attackParasm.hitEffectDatas == null || _attackParasm.hitEffectDatas.Count <= 0)
        {
            HKEffectDataBase _hitBloodEffect = new HKEffectDataBase();
            _hitBloodEffect.path = "FX/CH/COM/FX_CH_Com_Hit_Blood_A";
            _hitBloodEffect.effectBindPosType = EffectBindPosType.Rig_Point_Mid;

            HKEffectDataBase _hitPointEffect = new HKEffectDataBase();
            _hitPointEffect.path = "FX/CH/COM/FX_CH_Com_Hit_point_A";
            _hitPointEffect.effectBindPosType = EffectBindPosType.Rig_Point_Mid;

            hitEffects.Add(_hitBloodEffect);
            hitEffects.Add(_hitPointEffect);
        }
        else
        {
            hitEffects.AddRange(_attackParasm.hitEffectDatas);
        }
        foreach (var item in hitEffects)
        {
            HKEffectManager.GetInstance().HKExecuteEffect(item, HKTransform.gameObject);
        }
        // Every call also switches the model to the Hit shader for 0.15 seconds.
        HKShaderManager.GetInstance().ChangeGameobjectShader(HKTransform.gameObject, HKShaderDefine.HKShaderType.Hit, 0.15f);
    }

    public virtual void InjuredShakScreen(HKAttackParams _attackParasm)
    {
        // The w component must be positive for any shake; the four components go to ScreenShake in
        // x, y, z, w order.
        if (_attackParasm.IsShakeScreen && _attackParasm.shakeScreenParams.w > 0)
        {
            HKCameraManager.GetInstance().ScreenShake(_attackParasm.shakeScreenParams.x, _attackParasm.shakeScreenParams.y, _attackParasm.shakeScreenParams.z, _attackParasm.shakeScreenParams.w);
        }
    }


    /// <summary>
    /// 角色起身
    /// </summary>
    public void SpriteGetUp(float _delayTime = 0)
    {
       
        // The state is checked when the delay ends, not when it starts, so if another action has
        // replaced hitdown by then, the sprite does not get up and only a log line is written.
        HKToolsUtil.GetInstance().DelayExecute(_delayTime, ()=>{

            if (null != animator)
            {
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("STATE_INJURED.hitdown"))
                {
                    if (ActionPlayAction != null)
                    {
                        ActionPlayAction.GetUpAction();
                    }
                    return;
                }
            }
            Log("不是在Hit down的状态下，无法起身");
        }
        );
    }

    /// <summary>
    /// 强制死亡，主要处理怪物回收回收问题，当怪物初始出生点不在屏幕内被回收时，强制处理死亡
    /// </summary>
    public virtual void DeadForce()
    {
        // Unlike Dead, plays no animation and does not set the death flag: it clears buffs, runs
        // the AI death callbacks, clears every lock, broadcasts event 1127 with localId and
        // removes the sprite at once.
        if (null != spriteBuff)
        {
            spriteBuff.RemoveAllBuff();
        }
        // Disabling the behavior before the callbacks means a later Dead or DeadForce finds Enable
        // false and does not run them again; only the hero's list is cleared afterwards.
        if (Behavior != null && Behavior.Enable)
        {
            //如果有Ai行为那么由AI行为来选择死亡类型
            Behavior.Enable = false;
            for (int i = 0; i < Behavior.DeadActions.Count;i++)
            {
                if (Behavior.DeadActions[i] != null)
                {
                    Behavior.DeadActions[i]();
                }
            }
            if(this is HKHeroL)
            {
                Behavior.DeadActions.Clear();
            }
        }
        if (disableActions != null && disableActions.Count > 0)
        {
            disableActions.Clear();
        }

        HKEventSystem.getInstance().broadcastEvent(1127,localId);
        RemoveSprite(localId);
    }

    /// <summary>
    /// 清除所有禁用行为
    /// </summary>
    public void ClearAllDisableActions()
    {
        // Clears the list directly, so unlike RemoveDisableAction it does not put back the
        // animator speed saved by an ANIMATOR lock.
        if (disableActions != null && disableActions.Count > 0)
        {
            disableActions.Clear();
        }
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    public virtual void Dead()
    {
        // The flag is set first so IsDead, IsCanFight and SpriteInjured already see a dead sprite
        // while the cleanup below runs.
        IsSpriteDead = true;
        Log("id : " + localId + "_死亡");

        if (currentSpellDataL != null)
        {
            // Goes through the setter, so the spell's end callback fires and its locks are lifted.
            CurrentSpellDataL = null;
        }

        if (null != spriteBuff)
        {
            spriteBuff.RemoveAllBuff();
        }
        if (null != HKAnimator )
        {
            // Speed is reset to 1 by hand because the lock list is cleared below without restoring
            // a frozen animator.
            HKAnimator.speed = 1.0f;
        }

        if (Behavior != null && Behavior.Enable)
        {
            //如果有Ai行为那么由AI行为来选择死亡类型
            Behavior.Enable = false;
            for (int i = 0; i < Behavior.DeadActions.Count; i++)
            {
                if (Behavior.DeadActions[i] != null)
                {
                    Behavior.DeadActions[i]();
                }
            }
            if (this is HKHeroL)
            {
                Behavior.DeadActions.Clear();
            }
        }

            if (ActionPlayAction != null)
            {
                // Sprites other than the hero with down resistance 10 or less get a knockdown and
                // a backward slide of speed 20 for 0.3 seconds first.
                if (Data.local_sprite_resistance.ResistanceDown <= 10 && (HKSpriteManager.GetInstance().Hero == null || Data.id != HKSpriteManager.GetInstance().Hero.data.id))//击倒抗性低的话走默认死亡应为可能是被击飞导致的死亡
                {
                    ActionPlayAction.PlayActionByName("STATE_INJURED.hitdown", 0f);//默认使用击飞死亡
                    HKToolsUtil.MoveByTime(HKTransform.gameObject, 0.3f, 20f, -HKTransform.forward);
                }
                // The death animation is requested 0.3 seconds later in every case, after the
                // knockdown slide when there is one.
                vp_Timer.In(0.3f, () =>
                {
                    if (ActionPlayAction != null)
                    {
                        ActionPlayAction.DeadAction();
                    }
                });
            }

        if (disableActions != null && disableActions.Count > 0)
        {
            disableActions.Clear();
        }

        // All other locks are dropped and only the Dead lock stays; SpriteRevive removes it.
        AddDisableAction(HKSpriteStateDisableActionDefine.Dead);


    }

    /// <summary>
    /// 死亡动作开始执行
    /// </summary>
    public virtual void DeadActionStart()
    {
        // Every sprite other than the hero moves to the HKSpriteDead layer; when no hero exists,
        // the layer does not change.
        if (HKSpriteManager.GetInstance().Hero != null && HKSpriteManager.GetInstance().Hero.localId != localId)
        {
            gameObject.layer = LayerMask.NameToLayer("HKSpriteDead");
        }
        HKEffectDataBase effectDataBase = new HKEffectDataBase();
        effectDataBase.path = "FX/CH/COM/FX_CH_Com_Dead_Blood_B";
        effectDataBase.IsRelativelyCoordinate = true;
        HKEffectManager.GetInstance().HKExecuteEffect(effectDataBase, HKTransform.gameObject);


        DeadAudio();
    }

    /// <summary>
    /// 死亡动作执行完毕
    /// </summary>
    public virtual void DeadActionEnd()
    {
        // The dissolve shader starts first; the ghost effect and death sound play only when the
        // model's local data lists no dead effects.
        HKShaderManager.GetInstance().ChangeGameobjectShader(gameObject, HKShaderDefine.HKShaderType.Dissolve, -1f);

        HKSpriteLocalItem ownerLocalItem = GetOwnerLocalItem();
        if (ownerLocalItem != null && ownerLocalItem.deadEffects != null && ownerLocalItem.deadEffects.Count > 0)
        {
        }
        else
        {
            HKEffectDataBase effectDataBase = new HKEffectDataBase();
            effectDataBase.path = "FX/CH/COM/FX_CH_Com_Dead_Ghost";
            effectDataBase.IsRelativelyCoordinate = true;
            effectDataBase.relativelybindLocalAngle = true;
            HKEffectManager.GetInstance().HKExecuteEffect(effectDataBase, HKTransform.gameObject);


            HKAudio.Play("Sound_SpriteDeath_3", 1f);
        }

        // Souls drop only from non-NPC monsters or mercenaries with drop_soul above 0 whose power
        // is Friendly or Neutrality.
        if (data.drop_soul > 0 && !IsNPC)
        {
            if (power == HKSpriteDefine.HKSpritePower.Friendly || power == HKSpriteDefine.HKSpritePower.Neutrality)
            {
                if (this is HKSpriteMonsterL || this is HKMercenL)
                {
                    HKUIXiHun.AddXiHun(HKTransform, data.drop_soul);
                }
            }
        }
        // The sprite is removed from the manager one second later.
        HKToolsUtil.GetInstance().DelayExecute(1f, () =>
        {
            RemoveSprite(localId);
        }
        );
    }

    public virtual void RemoveSprite(string _localId)
    {
        if (string.IsNullOrEmpty(_localId))
        {
            return;
        }
        // The empty-id check keeps a sprite that never got a localId from reaching the manager.
        HKSpriteManager.GetInstance().RemoveSpriteById(_localId, true);
    }

    /// <summary>
    /// 角色死亡后播放特效
    /// </summary>
    /// <param name="_effectDataBase"></param>
    public virtual void DeadEffect(HKEffectDataBase _effectDataBase)
    {
        //播放死亡特效
        HKEffectManager.GetInstance().HKExecuteEffect(_effectDataBase, gameObject);
    }

    /// <summary>
    /// 角色死亡后播放音效
    /// </summary>
    public virtual void DeadAudio()
    {
        // Plays every non-null death sound from the model's local data; nothing plays when the
        // local data cannot be found.
        HKSpriteLocalItem _ownerLocalItem = GetOwnerLocalItem();
        if (_ownerLocalItem != null)
        {
            List<HKAudioDataBase> audioDatas = _ownerLocalItem.deadAudioDatas;
            if (audioDatas != null && audioDatas.Count > 0)
            {
                foreach (var item in audioDatas)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    HKAudio.Play(item);
                }
            }
        }
    }

    /// <summary>
    /// 为角色添加Buff
    /// </summary>
    /// <param name="_buffId"></param>
    /// <param name="_buffLevel"></param>
    public virtual HKBuffL AddBuff(int _buffId, int _buffLevel = 1, int hurtNum = 0, HKSpriteL _caster = null, HKSpriteBuff.AddBuffEvent _buffEvent = null)
    {
        // Returns null when there is no buff manager, as before Init has run.
        if (SpriteBuff != null && data.m_type != 5/*雇佣兵不允许有buff*/)
        {
            return SpriteBuff.AddBuff(_buffId, _buffLevel, hurtNum, _caster, _buffEvent);
        }
        return null;
    }

    public virtual void Birth()
    {
        if (ActionPlayAction != null)
        {
            ActionPlayAction.PlayActionByName("STATE_BIRTH.birth", 0);
        }
        // The Birth lock stays until BirthEnd removes it and sets isBirthEnd.
        AddDisableAction(HKSpriteStateDisableActionDefine.Birth);
    }
    public virtual void BirthEffect()
    {
        HKSpriteLocalItem _ownerLocalItem = GetOwnerLocalItem();
        if (_ownerLocalItem == null)
        {
            Log("无法加载到本地数据");
            return;
        }

        // Spawns every non-null birth effect from the model's local data on this object; missing
        // local data only logs.
        List<HKEffectDataBase> effectDatas = _ownerLocalItem.birthEffects;
        if (effectDatas != null && effectDatas.Count > 0)
        {
            foreach (var item in effectDatas)
            {
                if (item == null)
                {
                    continue;
                }
                HKEffectManager.GetInstance().HKExecuteEffect(item, gameObject);
            }
        }
    }
    public virtual void BirthAudio()
    {
        HKSpriteLocalItem _ownerLocalItem = GetOwnerLocalItem();
        if (_ownerLocalItem == null)
        {
            Log("无法加载到本地数据");
            return;
        }
        List<HKAudioDataBase> audioDatas = _ownerLocalItem.birthAudioDatas;
        if (audioDatas != null && audioDatas.Count > 0)
        {
            foreach (var item in audioDatas)
            {
                if (item == null)
                {
                    continue;
                }
                // A positive delay defers the sound with vp_Timer; each deferred closure holds its
                // own reference to the entry.
                if (item.delay > 0)
                {
                    HKAudioDataBase CopyAudioDataBase = item;
                    vp_Timer.In(item.delay, () => 
                    { 
                        HKAudio.Play(CopyAudioDataBase.name, CopyAudioDataBase.vol);
                    });
                }
                else
                {
                    HKAudio.Play(item.name, item.vol);
                }
            }
        }
    }

    public virtual void BirthEnd()
    {
        Log(HKTransform.name + " - " + "出生结束");
        RemoveDisableAction(HKSpriteStateDisableActionDefine.Birth);
        isBirthEnd = true;
    }

    /// <summary>
    /// 角色复活
    /// </summary>
    public virtual void SpriteRevive()
    {
        // Revival undoes Dead: getup animation, Dead lock removed, flag cleared and behavior
        // re-enabled. The layer becomes HKHeroLayer whatever kind of sprite this is, and buff 1999
        // is added at level 0.
        if (ActionPlayAction != null)
        {
            ActionPlayAction.PlayActionByName("STATE_INJURED.getup", 0);
        }

        RemoveDisableAction(HKSpriteStateDisableActionDefine.Dead);

        IsSpriteDead = false;

        if (Behavior != null)
        {
            Behavior.Enable = true;
        }

        HKTransform.gameObject.layer = LayerMask.NameToLayer("HKHeroLayer");

        AddBuff(1999, 0);
    }

    /// <summary>
    /// 角色空加受击
    /// </summary>
    /// <param name="_upDuration"></param>
    /// <param name="_downDuration"></param>
    /// <param name="_offsetY"></param>
    public virtual void HitAirAction(float _upDuration=0.3f,float _downDuration=0.2f,float _offsetY=2.5f,float _pauseDuration=0f)
    {
        // The height to return to is taken at call time. With the defaults the sprite rises 2.5 in
        // 0.3 seconds, waits 0 seconds and falls back in 0.2 seconds, after which root motion and
        // gravity are turned back on.
        HKAnimator.applyRootMotion = false;
        isGravity = false;
        float oldPos = HKTransform.position.y;
        if (ActionPlayAction != null)
        {
            ActionPlayAction.PlayActionByName("STATE_INJURED.hit_01", 0);
        }
        HKTransform.DOMoveY(HKTransform.position.y + _offsetY, _upDuration).OnComplete(()=> {
            vp_Timer.In(_pauseDuration, () => {
                HKTransform.DOMoveY(oldPos, _downDuration).OnComplete(()=> {
                    HKAnimator.applyRootMotion = true;
                    isGravity = true;
                });
            });
        });
        
    }

    /// <summary>
    /// 角色攀爬急跑
    /// </summary>
    public virtual void RunFasterAction(float _runfasterSpeed)
    {
        //锁状态无法执行角色跑步动画 
        if (!isCanbeRun)
        {
            return;
        }
        // The speed is used as given, unlike RunAction, which multiplies a ratio by
        // data.move_speed.
        if (ActionPlayAction != null)
        {
            ActionPlayAction.PlayActionByName("STATE_RUN.run_faster", 0);
        }
        if (moveControl != null)
        {
            moveControl.moveSpeed = _runfasterSpeed;
        }
    }
    /// <summary>
    /// Sets speed with no lock or state checks; needs moveControl, which Init creates.
    /// </summary>
    public void ForceUpdateRunSpeed(float _moveSpeed) 
    {
        moveControl.moveSpeed = _moveSpeed;
    }

    /// <summary>
    /// 角色强制跑
    /// </summary>
    public virtual void RunForce()
    {
        // Ends any spell, stopping its effects and audio first, and re-enables running; neither
        // the Run lock nor the animator state is checked before run is played.
        if (CurrentSpellDataL != null)
        {
            CurrentSpellDataL.StopAllFX();
            CurrentSpellDataL.StopAllAduio();
            CurrentSpellDataL = null;
        }

        if (null != actionReceive)
        {
            actionReceive.IsRun = true;
        }

        isCanbeRun = true;

        if (ActionPlayAction != null)
        {
            ActionPlayAction.PlayActionByName("STATE_RUN.run", 0);
        }
    }
    /// <summary>
    /// 角色向前奔跑
    /// </summary>
    public virtual void Run()
    {
        Log(data.m_name_i18n + ":跑");

        // Running is refused while a spell is cast unless it has reached the A3 stage.
        if (currentSpellDataL != null && currentSpellDataL.AttackStage!= HKSpellDefine.SpellPlayStage.A3)
        {
            return;
        }
        RunAction("STATE_RUN.run");
    }

    /// <summary>
    /// 角色向左奔跑
    /// </summary>
    public virtual void RunLeft(float _ratio = 0f,bool _isForce=false)
    {
        RunAction("STATE_RUN.run_left", _ratio, _isForce);
    }

    /// <summary>
    /// 角色向右奔跑
    /// </summary>
    public virtual void RunRight(float _ratio = 1f, bool _isForce = false)
    {
        RunAction("STATE_RUN.run_right",_ratio,_isForce);
    }

    /// <summary>
    /// 角色向后奔跑
    /// </summary>
    public virtual void RunBack(float _ratio = 0.5f, bool _isForce = false)
    {
        // The ratio is negated, so the default 0.5 with a move_speed of 6 gives moveControl a
        // speed of -3.
        RunAction("STATE_RUN.run_back", -_ratio,false);
    }

    /// <summary>
    /// 角色行走
    /// </summary>
    public virtual void Walk(float _ratio = 0.5f, bool _isForce = false)
    {
        RunAction("STATE_RUN.walk", _ratio, false);
    }

    /// <summary>
    /// 角色移动动作
    /// </summary>
    /// <param name="_animationName"></param>
    /// <param name="_ratio"></param>
    /// <param name="_isForce">是否强制</param>
    /// <returns>true为可以移动</returns>
    public virtual bool RunAction(string _animationName, float _ratio=1.0f, bool _isForce = false)
    {
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.Run))
        {
            return false;
        }

        // Refusals in order: a Run lock, already being in the requested state, a transition toward
        // anything but STATE_IDLE.idle, and IsCanbeRun being false.
        AnimatorStateInfo _animatorStateInfo = HKAnimator.GetCurrentAnimatorStateInfo(0);
        if (_animatorStateInfo.IsName(_animationName))
        {
            return false;
        }

        if (HKAnimator.IsInTransition(0))
        {
            if (!HKAnimator.GetNextAnimatorStateInfo(0).IsName("STATE_IDLE.idle"))
            {
                return false;
            }
        }

        if (!IsCanbeRun)
        {
            return false;
        }

        // Speed is the ratio times data.move_speed: a ratio of 1 with move_speed 6 gives 6. When
        // there is no play action nothing plays, yet true is still returned.
        float _runSpeed = _ratio * data.move_speed;

        if (ActionPlayAction != null)
        {
            if (null != actionReceive)
            {
                actionReceive.IsRun = true;
            }
            ActionPlayAction.PlayActionByName(_animationName);
            if (moveControl != null)
            {
                moveControl.moveSpeed = _runSpeed;
            }
        }
        return true;
    }
    /// <summary>
    /// 角色停止奔跑
    /// </summary>
    public virtual void Idle()
    {
        // Only clears the running flag; no animation is requested here, unlike IdleForce.
        if (null != actionReceive)
        {
            actionReceive.IsRun = false;
        }
    }

    /// <summary>
    /// 角色强制停止
    /// </summary>
    public virtual void IdleForce()
    {
        // Same spell shutdown as RunForce, then idle is played without any lock check.
        if (CurrentSpellDataL != null)
        {
            CurrentSpellDataL.StopAllFX();
            CurrentSpellDataL.StopAllAduio();
            CurrentSpellDataL = null;
        }

        if (null != actionReceive)
        {
            actionReceive.IsRun = false;
        }

        if (ActionPlayAction != null)
        {
            ActionPlayAction.PlayActionByName("STATE_IDLE.idle", 0);
        }
    }

    /// <summary>
    /// 眩晕
    /// </summary>
    public virtual void Stun()
    {

        // Same immunity test as SpriteInjured; an animator already in the stun state makes a
        // repeat call do nothing, so the lock and effect are not added twice.
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.INJURED) && IsDisableAction(HKSpriteDefine.HKDisableAction.NOT_CUT_BLOOD))
        {
            return;
        }
        if (null != HKAnimator )
        {
            AnimatorStateInfo _animatorStateInfo = HKAnimator.GetCurrentAnimatorStateInfo(0);
            if (_animatorStateInfo.IsName("STATE_DEBUFF.stun"))
            {
                return;
            }
        }

        if (ActionPlayAction != null)
        {
            if (null != HKAnimator )
            {
                // P_STUN_END is reset before playing, so a true value left by an earlier StunEnd
                // does not carry over to this stun.
                HKAnimator.SetBool("P_STUN_END",false);
            }
            ActionPlayAction.PlayActionByName("STATE_DEBUFF.stun", 0);
        }

        AddDisableAction(HKSpriteStateDisableActionDefine.Stun);

        //特效修改为持续播放直到销毁， 与动画解耦
        if (null == StunEffectGameObject)
        {
            // The effect stays until StunEnd despawns it, however long the stun animation runs.
            HKEffectDataBase stunEffectDataBase = new HKEffectDataBase();
            stunEffectDataBase.path = "FX/BUFF/FX_UI_Buff_XuanYun";
            StunEffectGameObject = HKEffectManager.GetInstance().HKExecuteEffect(stunEffectDataBase, HKTransform.gameObject);
        }
    }

    /// <summary>
    /// 眩晕结束
    /// </summary>
    public virtual void StunEnd()
    {
        // The Stun lock is removed only when an animator exists; the effect is despawned either
        // way.
        if(HKAnimator != null)
        {
            if (null != HKAnimator )
            {
                HKAnimator.SetBool("P_STUN_END", true);
            }
            RemoveDisableAction(HKSpriteStateDisableActionDefine.Stun);
        }

        //移除特效
        if (null != StunEffectGameObject)
        {
            HKEffectManager.GetInstance().SafeDespawnEffect(StunEffectGameObject);
            StunEffectGameObject = null;
        }
    }

    public void Rotate(float _angle, bool _force = false)
    {
        // Sets yaw only, keeping pitch and roll; _force ignores the ROTATE lock.
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.ROTATE) && !_force)
        {
            return;
        }
        HKTransform.eulerAngles = new Vector3(HKTransform.eulerAngles.x, _angle, HKTransform.eulerAngles.z);
    }

    public delegate void RotateFinishHandle();

    public void RotateToTargetByPoint(Vector3 _targetPos, float _duration = 0.1f, RotateFinishHandle _rotateFinish = null)
    {
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.ROTATE))
        {
            return;
        }
        // Vector3.zero is treated as no target, so a point exactly at the world origin cannot be
        // faced with this method.
        if (_targetPos == Vector3.zero)
        {
            return;
        }
        if (HKTransform == null)
        {
            return;
        }
        // Durations below 0.1 are raised to 0.1. DOLookAt has no axis constraint, so the sprite
        // can tilt toward a higher or lower point. The finish callback is timed separately with
        // vp_Timer for the same duration.
        if (_duration < 0.1f)
        {
            _duration = 0.1f;
        }
        HKTransform.DOLookAt(_targetPos, _duration, AxisConstraint.None, null);
        vp_Timer.In(_duration, () =>
        {
            if (_rotateFinish != null)
            {
                _rotateFinish();
            }
        });
    }

    public void ForceRotateToTargetByPoint(Vector3 _targetPos, float _duration = 0.1f)
    {
        // No lock or zero-point checks here, only the 0.1 second minimum.
        if (_duration < 0.1f)
        {
            _duration = 0.1f;
        }
        HKTransform.DOLookAt(_targetPos, _duration, AxisConstraint.None, null);
    }

    public void ForceMoveToTargetByPoint(Vector3 _targetPos, float _duration = 0.1f)
    {
        // CharacterController.Move takes a displacement, so _targetPos acts as a velocity: (0, 0,
        // 5) with a 0.02 second frame moves 0.1 along z. Nothing happens without an enabled
        // CharacterController.
        CharacterController characterController = HKTransform.GetComponent<CharacterController>();
        if (null == characterController)
        {
            return;
        }
        if (characterController.enabled)
        {
            characterController.Move(_targetPos * Time.deltaTime);
        }
    }

    public void RotateToTargetByTransform(Transform _targeTransform, float _duraction = 0.1f, RotateFinishHandle _rotateFinish = null)
    {
        if (IsDisableAction(HKSpriteDefine.HKDisableAction.ROTATE))
        {
            return;
        }
        // Needs a non-null transform; the ROTATE lock is tested here and again inside
        // RotateToTargetByPoint.
        RotateToTargetByPoint(_targeTransform.position, _duraction, _rotateFinish);
    }

    public delegate void MoveToPointFinishHandle();

    public void RunToPos(Vector3 _targetPos, float _stopDistance = 1.5f, MoveToPointFinishHandle _moveFinish = null)
    {
        if (_targetPos == Vector3.zero)
        {
            return;
        }
        if (HKTransform == null)
        {
            return;
        }
        RotateToTargetByPoint(_targetPos);

        // Each step returns true while the sprite is farther than _stopDistance, and false once
        // within it (after Idle and the finish callback) or when the transform is gone. Every step
        // snaps facing with LookAt and calls Run, which does nothing mid-spell before A3 and
        // returns early once already in the run state.
        jaldatec.system.Activity.Run((_activity) =>
        {
            if (HKTransform == null)
            {
                return false;
            }
            float _distance = Vector3.Distance(HKTransform.position, _targetPos);

            if (_distance <= _stopDistance)
            {
                Idle();
                if (_moveFinish != null)
                {
                    _moveFinish();
                }
                return false;
            }
            else
            {
                HKTransform.LookAt(_targetPos);
                Run();
                return true;
            }
        });
    }

    /// <summary>
    /// Shared by StopForce, StopMoveCmd and StopMoveCmdForRobot, so only the latest delayed stop
    /// can fire; each new call cancels the pending one.
    /// </summary>
    private vp_Timer.Handle currVpTimeHandle;

    public void StopForce()
    {
        if (currVpTimeHandle != null)
        {
            currVpTimeHandle.Cancel();
        }

        // Needs moveControl; movement updates halt at once rather than after a delay.
        moveControl.isMoveUpdate = false;
        Idle();
    }

    /// <summary>
    /// 主角停止移动
    /// </summary>
    /// <param name="durationTime">停止移动的时间</param>
    /// <param name="sourcePosition">位置偏移</param>
    /// <param name="playerAngle">停止移动角度</param>
    public void StopMoveCmd(float durationTime, Vector3 sourcePosition, float playerAngle)
    {
        if (currVpTimeHandle != null)
        {
            currVpTimeHandle.Cancel();
        }

        currVpTimeHandle = new vp_Timer.Handle();
        // After durationTime the sprite stops, turns to playerAngle over 0.1 seconds and is
        // snapped to sourcePosition.
        vp_Timer.In(durationTime, (object a) =>
        {

            moveControl.isMoveUpdate = false;
            Idle();

            if (HKTransform == null)
                return;

            Vector3 tempAngle = HKTransform.eulerAngles;
            tempAngle.y = playerAngle;

            HKTransform.DORotate(tempAngle, 0.1f);

            HKTransform.position = sourcePosition;
        }, null, currVpTimeHandle);
    }

    /// <summary>
    /// 机器人静止状态是面朝目标精灵
    /// </summary>
    /// <param name="durationTime"></param>
    /// <param name="sourcePosition"></param>
    /// <param name="isHaveTarget">是否有攻击目标</param>
    /// <param name="targetPlayerPostion">目标精灵的坐标</param>
    public void StopMoveCmdForRobot(float durationTime, Vector3 sourcePosition, bool isHaveTarget, Vector3 targetPlayerPostion)
    {
        if (currVpTimeHandle != null)
        {
            currVpTimeHandle.Cancel();
        }

        currVpTimeHandle = new vp_Timer.Handle();
        vp_Timer.In(durationTime, (object a) =>
        {
            moveControl.isMoveUpdate = false;
            Idle();

            if (HKTransform == null)
                return;
            //面朝目标精灵
            if (isHaveTarget)
            {
                // LookAt can pitch the sprite toward a higher or lower target, so x and z rotation
                // are zeroed afterwards, leaving only yaw.
                HKTransform.LookAt(targetPlayerPostion);
                HKTransform.eulerAngles = new Vector3(0, hktransform.eulerAngles.y, 0);
            }


            HKTransform.position = sourcePosition;
        }, null, currVpTimeHandle);
    }

    public void StopRuntoPos()
    {
    }

    public bool IsRun()
    {
        if (null != actionReceive)
        {
            return actionReceive.IsRun;
        }
        return false;
    }

    public bool IsWalk()
    {
        if (null != animator)
        {
            AnimatorStateInfo _animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            return _animatorStateInfo.IsName("STATE_PLOT.walk");
        }
        return false;
    }

    public bool IsFight()
    {
        if (null != actionReceive)
        {
            return actionReceive.IsFightState;
        }
        return false;
    }

    public bool IsDead()
    {
        return IsSpriteDead;
    }

    public bool IsRunOrIdle()
    {
        // All these state checks read layer 0 of the animator; this one accepts both idle states
        // and the four run directions.
        if (null != animator)
        {
            AnimatorStateInfo _animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            return _animatorStateInfo.IsName("STATE_IDLE.idle") ||
            _animatorStateInfo.IsName("STATE_IDLE.stand") ||
            _animatorStateInfo.IsName("STATE_RUN.run") ||
            _animatorStateInfo.IsName("STATE_RUN.run_back") ||
            _animatorStateInfo.IsName("STATE_RUN.run_left") ||
            _animatorStateInfo.IsName("STATE_RUN.run_right");
        }
        return false;
    }

    public bool isRunAction()
    {
        AnimatorStateInfo _animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return _animatorStateInfo.IsName("STATE_RUN.run") ||
            _animatorStateInfo.IsName("STATE_RUN.run_back") ||
            _animatorStateInfo.IsName("STATE_RUN.run_left") ||
            _animatorStateInfo.IsName("STATE_RUN.run_right");
    }

    public bool isIdleAction()
    {
        AnimatorStateInfo _animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return _animatorStateInfo.IsName("STATE_IDLE.idle") ||
            _animatorStateInfo.IsName("STATE_IDLE.stand");
    }

    public bool IsBackRun()
    {
        if (null != animator)
        {
            AnimatorStateInfo _animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            return _animatorStateInfo.IsName("STATE_RUN.run_back");
        }
        return false;
    }

    public bool IsIdle()
    {
        if (null != animator)
        {
            AnimatorStateInfo _animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            return _animatorStateInfo.IsName("STATE_IDLE.idle")
                || _animatorStateInfo.IsName("STATE_IDLE.stand");
        }
        return false;
    }

    public bool IsInjured()
    {
        if (null != animator)
        {
            AnimatorStateInfo _animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            return _animatorStateInfo.IsName("STATE_INJURED.hit_01");
        }
        return false;
    }

    /// <summary>
    /// 添加禁止操作行为
    /// </summary>
    /// <param name="action"></param>
    public void AddDisableAction(SpriteStateDisableAction action)
    {
        if (HKDebug.IsDebug && this is HKHeroL)
        {
            Log("主角被添加了禁止行为：" + action);
        }
        // Null and already present locks are ignored, so a lock added twice needs only one
        // removal.
        if (action != null && !disableActions.Contains(action))
        {
            // The first ANIMATOR lock saves the speed and freezes the animator; a second ANIMATOR
            // lock keeps the speed saved by the first.
            if (action.Contains(HKSpriteDefine.HKDisableAction.ANIMATOR))
            {
                if (!disableActions.Exists(a => a.Contains(HKSpriteDefine.HKDisableAction.ANIMATOR)))
                {
                    oldAnimatorSpeed = animator.speed;
                }
                animator.speed = 0f;
            }
            disableActions.Add(action);
        }
    }

    /// <summary>
    /// 移除禁止操作行为
    /// </summary>
    /// <param name="action"></param>
    public void RemoveDisableAction(SpriteStateDisableAction action)
    {
        if (action != null && disableActions.Contains(action))
        {
            // Removing any ANIMATOR lock restores the saved speed, even while another ANIMATOR
            // lock is still in the list.
            if (action.Contains(HKSpriteDefine.HKDisableAction.ANIMATOR))
            {
                animator.speed = oldAnimatorSpeed;
            }
            disableActions.Remove(action);
        }
    }

    /// <summary>
    /// 检查是否处理禁止行为中，判断是否是禁止 操作
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public bool IsDisableAction(HKSpriteDefine.HKDisableAction action)
    {
        // A kind is blocked when any own lock contains it or the buff manager reports it; own
        // locks are checked first.
        foreach (var item in disableActions)
        {
            if (item.Contains(action))
            {
                return true;
            }
        }
        if (null != SpriteBuff && SpriteBuff.IsDisableAction(action))
        {
            return true;
        }
        return false;
    }

    public bool IsDisableRotate()
    {
        return IsDisableAction(HKSpriteDefine.HKDisableAction.ROTATE);
    }

    public bool IsDisableSpell()
    {
        return IsDisableAction(HKSpriteDefine.HKDisableAction.SPELL);
    }

    public bool IsDisableInjured()
    {
        return IsDisableAction(HKSpriteDefine.HKDisableAction.INJURED);
    }

    public bool IsNotCutBlood()
    {
        return IsDisableAction(HKSpriteDefine.HKDisableAction.NOT_CUT_BLOOD);
    }

    public bool IsDisableMove()
    {
        return IsDisableAction(HKSpriteDefine.HKDisableAction.Run);
    }

    public bool IsDisableAnimation()
    {
        return IsDisableAction(HKSpriteDefine.HKDisableAction.ANIMATOR);
    }

    public virtual void PlayerSpellByServerNotifiton(ProtocolDefine_100902 _info)
    {
    }

    public HKSpriteLocalItem GetOwnerLocalItem()
    {
        if (Data == null)
        {
            return null;
        }
        string _modelAvaterId = null;

        if (string.IsNullOrEmpty(Data.avatarid))
        {
            HKDebug.Error("Name:" + data.m_name_i18n + Data.id + "_Data.modelId :" + Data.modelId);
            return null;
        }
        // Only the part of avatarid before the first '@' keys the lookup: "m01@2" looks up "m01".
        // Split always returns at least one element, so the empty check below is what catches an
        // avatarid starting with '@'.
        string[] avatarAarry = Data.avatarid.Split('@');
        if (avatarAarry.Length >= 1)
        {
            _modelAvaterId = avatarAarry[0];
        }
        if (string.IsNullOrEmpty(_modelAvaterId))
        {
            return null;
        }

        HKSpriteLocalItem _spriteDataBase = HKSpriteLocalDataManager.GetInstance().GetSpriteLocalDateByModelAvatar(_modelAvaterId);
        if (_spriteDataBase == null)
        {
            Log("无法加载到本地数据");
            return null;
        }
        return _spriteDataBase;
    }

    public void OpenOrCloseAttackCollision(bool _isOpen)
    {
        // Only a BoxCollider on each hit box's own object is switched; null entries are skipped.
        foreach (var item in attackJudges)
        {
            if (null == item)
            {
                continue;
            }
            BoxCollider _boxCollider = item.gameObject.GetComponent<BoxCollider>();
            if (null != _boxCollider)
            {
                _boxCollider.enabled = _isOpen;
            }
        }
    }

    public void ShowOrHideByMeshRender(bool _show, int _isUI = 1, bool _isBollider = true)
    {
        if (skinnedMeshRenderers == null)
        {
            skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        }
        if (skinnedMeshRenderers.Length > 0)
        {
            foreach (var item in skinnedMeshRenderers)
            {
                if (null != item)
                {
                    item.enabled = _show;
                }
            }
        }

        // Head info follows _show only when _isUI is 1.
        if (null != UI && _isUI == 1)
        {
            if (!_show)
            {
                UI.hideAllHeadInfo();
            }
            else
            {
                UI.showAllHeadInfo();
            }
        }

        if (null != projectShadowEffect)
        {
            if (_show)
            {
                // Showing turns the shadow back on only when quality is not Hight; hiding always
                // turns it off.
                if (HKGameQualitySetting.GetInstance()._currentQualityLevel != GameQualityLevel.Hight)
                {
                    projectShadowEffect.SetActive(true);
                }
            }
            else
            {
                projectShadowEffect.SetActive(false);
            }
        }
        if (_isBollider)
        {
            // Every active collider in the hierarchy follows _show, which can include the hit box
            // colliders handled by OpenOrCloseAttackCollision.
            Collider[] colliders = HKTransform.GetComponentsInChildren<Collider>();
            if (colliders != null && colliders.Length > 0)
            {
                foreach (var item in colliders)
                {
                    item.enabled = _show;
                }
            }
        }
        isShow = _show;
    }

    public void ShowOrHideByMeshRender(bool _show, bool _effectOnParticle,bool _isCollider=true)
    {
        ShowOrHideByMeshRender(_show,1, _isCollider);

        //显示关闭特效
        if (!_effectOnParticle)
        {
            return;
        }
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        foreach (var item in particleSystems)
        {
            // Showing clears and restarts every particle system in the hierarchy; hiding stops
            // their emission.
            if (_show)
            {
                item.Clear();
                item.Play();
            }
            else
            {
                item.Stop();
            }
        }
    }

    public void ClearAllSpellCD()
    {
        // Walks the action-hash map, so only spells installed under an action name are reset; any
        // current spell is ended and running is re-allowed along the way.
        foreach (var item in installedWithActionNameHashSpells)
        {
            HKSpellDataL hkSpellDataL = item.Value;
            if (hkSpellDataL == null)
            {
                continue;
            }
            if (CurrentSpellDataL != null)
            {
                CurrentSpellDataL = null;
            }
            IsCanbeRun = true;
            hkSpellDataL.ResetCD();
        }
    }

    public void SetSpriteRootMotion(bool _rootMotion)
    {
        if (null != HKAnimator)
        {
            HKAnimator.applyRootMotion = _rootMotion;
        }
    }

    public void SetProjector(bool _show)
    {
        if (null != projectShadowEffect)
        {
            projectShadowEffect.SetActive(_show);
        }
    }

    public void ShowSelected()
    {
        // The selection ring is spawned once and reactivated afterwards; HideSelected only
        // deactivates it.
        if (null == selectedEffect)
        {
            HKEffectDataBase _hKEffectDataBase = new HKEffectDataBase();
            _hKEffectDataBase.path = "FX/CH/COM/FX_CH_Com_Target_F";
            _hKEffectDataBase.effectBindPosType = EffectBindPosType.None;
            selectedEffect = HKEffectManager.GetInstance().HKExecuteEffect(_hKEffectDataBase, gameObject);
        }
        else if (!selectedEffect.activeSelf)
        {
            selectedEffect.SetActive(true);
        }
    }

    public void HideSelected()
    {
        if (null != selectedEffect)
        {
            selectedEffect.SetActive(false);
        }
    }

    public void AddSpriteHP(int _Hp)
    {
        // NPCs ignore healing; the amount is shown through ShowAttackNum with its flag set to
        // true.
        if (Data != null && !IsNPC)
        {
            Data.AddHP(_Hp);
            if (ui != null)
            {
                ui.ShowAttackNum(_Hp, true);
            }
        }
    }

    /// <summary>
    /// 显示打印_角色类型_具体类名
    /// </summary>
    /// <param name="_str"></param>
    public void Log(string _str)
    {
        // Messages are tagged with the sprite's name, or with fixed text before data is set.
        if (!isDebug)
        {
            return;
        }
        if (Data != null)
        {
            HKDebug.LogBlue(_str, Data.m_name_i18n);
        }
        else
        {
            HKDebug.LogBlue(_str, "未初始化角色");
        }
    }

    /// <summary>
    /// 静态显示打印_角色类型_具体类名
    /// </summary>
    /// <param name="_str"></param>
    public static void StaticLog(string _str)
    {
        if (!isDebug)
        {
            return;
        }
        HKDebug.LogBlue(_str, "未初始化角色");
    }

    /// <summary>
    /// 显示错误_角色类型_具体类名
    /// </summary>
    /// <param name="_str"></param>
    public void Error(string _str)
    {
        // Errors are always written, whatever isDebug says.
        if (Data != null)
        {
            HKDebug.Error(_str, Data.m_name_i18n);
        }
        else
        {
            HKDebug.Error(_str, "未初始化角色");
        }
    }

    /// <summary>
    /// 静态显示错误_角色类型_具体类名
    /// </summary>
    /// <param name="_str"></param>
    public static void StaticError(string _str)
    {
        HKDebug.Error(_str, "未初始化角色");
    }
    #endregion
    #endregion
}
