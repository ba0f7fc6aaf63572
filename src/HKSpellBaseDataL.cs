/*
 * Runtime state of one skill cast by a sprite, built from its table row and its local data. The
 * owner's animation events call SpellStart, AttackStartEvent, AttackKeyFrame, AttackEndEvent and
 * SpellEnd in turn, moving AttackStage through A1, A2, A3 and None. Along the way they start the
 * CD, play effects and audio, and run range, interval and bullet attacks on timers in spellTimers,
 * passing each step on to the attached attack logics. Key-frame and interval hits go through
 * PackageAttackParams and then CallInjuredFunction, which applies damage and one buff.
 * StageChangeEvent reports start, CD and end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能运行时逻辑基类
/// 由技能表数据(HKSpellDataBase)与技能本地数据(HKSpellLocalData)组成，动作事件驱动：
/// SpellStart -> AttackStartEvent(开始cd) -> AttackKeyFrame -> AttackEndEvent -> SpellEnd
/// 子弹(HKBulletL)和攻击逻辑(HKSpellAttackBaseLogic)通过它打包攻击参数并结算伤害
/// </summary>
public class HKSpellBaseDataL
{
    /// <summary>
    /// 技能阶段变化事件(技能id, 阶段)，技能按钮用来切换连段图标
    /// </summary>
    public static event Action<int, HKSpellDefine.SpellStageType> StageChangeEvent;

    /// <summary>
    /// May be null (parameterless constructor or no table row); most methods check it before use.
    /// </summary>
    protected HKSpellDataBase data;
    protected HKSpriteL owner;
    protected HKSpellLocalData localData;

    /// <summary>
    /// 本次技能已命中的目标 key:目标LocalId
    /// </summary>
    public Dictionary<string, List<HKSpriteL>> attackSprites = new Dictionary<string, List<HKSpriteL>>();

    /// <summary>
    /// 剩余cd(秒)
    /// </summary>
    public float cdRts;
    /// <summary>
    /// 实际cd时间(秒)，默认为表中cool_time，同一快捷键的技能组取平均值
    /// </summary>
    public float RunTimeCD;
    /// <summary>
    /// 为true时技能没有自己的cd(技能组中除第一个以外的技能)
    /// </summary>
    public bool IsCdZero;
    /// <summary>
    /// 技能等级，-1时按技能网络数据中的等级计算伤害
    /// </summary>
    public int CurrentSpellLevel = -1;
    /// <summary>
    /// 多人PVP中技能开始时找到的目标
    /// </summary>
    public HKSpriteL netPkSearchTarget;
    /// <summary>
    /// 攻击结束事件已执行
    /// </summary>
    public bool isAttackEndMark;
    /// <summary>
    /// 攻击开始事件已执行
    /// </summary>
    public bool isAttackStartMark;
    /// <summary>
    /// 命中停顿时间，取技能本地数据的定身时间
    /// </summary>
    public float currentStandTime;
    /// <summary>
    /// 技能开始特效中的粒子，命中停顿时减速
    /// </summary>
    public List<ParticleSystem> effectParticleSystem = new List<ParticleSystem>();
    /// <summary>
    /// 本次技能播放的特效
    /// </summary>
    public List<GameObject> SpellEffectGameObjects = new List<GameObject>();

    /// <summary>
    /// Set from outside; SendCD2UI uses it to find which skill button to draw on.
    /// </summary>
    private HKSpellDefine.SpellShortKey spellShortKey = HKSpellDefine.SpellShortKey.None;
    private HKSpellDefine.SpellPlayStage attackStage = HKSpellDefine.SpellPlayStage.None;
    private readonly List<HKSpellAttackBaseLogic> attackLogics = new List<HKSpellAttackBaseLogic>();
    private readonly List<AudioObject> spellAudios = new List<AudioObject>();
    private readonly List<vp_Timer.Handle> spellTimers = new List<vp_Timer.Handle>();
    /// <summary>
    /// One handle reused for every cast; StartCD cancels it before restarting, so only one
    /// countdown runs.
    /// </summary>
    private vp_Timer.Handle cdTimer = new vp_Timer.Handle();
    private const float CD_TICK = 0.1f;
    /// <summary>
    /// While set, CD ticks do nothing and animator speed writes are skipped, so a pause holds both.
    /// </summary>
    private bool isPause;
    /// <summary>
    /// Time.time at SpellStart; the stand-still check measures elapsed time from it and stops once
    /// isStandStillOver is set.
    /// </summary>
    private float spellStartTime;
    private bool isStandStillOver;

    // L#需要的构造函数，不可删除
    public HKSpellBaseDataL() { }

    public HKSpellBaseDataL(HKSpellDataBase _data, HKSpriteL _owner)
    {
        data = _data;
        owner = _owner;
        // With no table row nothing else is set: RunTimeCD stays 0, there is no local data and no
        // attack logic.
        if (data == null)
        {
            return;
        }
        RunTimeCD = data.cool_time;
        localData = HKSingletonMonoBehaviour<HKSpellLocalDataManager>.GetInstance().GetSpellLocalDataById(data.id);
        // Without local data no attack logic is added, so every logic loop in the cast does
        // nothing.
        if (localData == null)
        {
            return;
        }
        // Each kind of parameter adds its own logic, so one skill can carry both physics and
        // monster logic.
        if (localData.isHavePhyAttackParams)
        {
            attackLogics.Add(new HKSpellPhysics(this));
        }
        if (localData.isHaveMonsterParams)
        {
            attackLogics.Add(new HKSpellMother(this));
        }
    }

    #region 属性
    public HKSpellDataBase Data
    {
        get { return data; }
    }

    public HKSpriteL Owner
    {
        get { return owner; }
    }

    public HKSpellLocalData LocalData
    {
        get { return localData; }
    }

    public HKSpellDefine.SpellShortKey SpellShortKey
    {
        get { return spellShortKey; }
        set { spellShortKey = value; }
    }

    /// <summary>
    /// 技能播放阶段，进入A2/A3时执行角色登记的一次性回调
    /// </summary>
    public HKSpellDefine.SpellPlayStage AttackStage
    {
        get { return attackStage; }
        set
        {
            // Assigning the same stage returns early, so callbacks fire only on a real change.
            if (attackStage == value)
            {
                return;
            }
            attackStage = value;
            if (owner == null || data == null)
            {
                return;
            }
            // Only A2 and A3 look up callbacks; other stages are just stored.
            Dictionary<int, Action<int>> actions = null;
            if (attackStage == HKSpellDefine.SpellPlayStage.A2)
            {
                actions = owner.spellA2StartEventActions;
            }
            else if (attackStage == HKSpellDefine.SpellPlayStage.A3)
            {
                actions = owner.spellA3EventActions;
            }
            Action<int> action;
            if (actions != null && actions.TryGetValue(data.id, out action))
            {
                // Removed before it is invoked, so each registered callback runs at most once, and
                // a callback that registers a new one for this id keeps it.
                actions.Remove(data.id);
                action(data.id);
            }
        }
    }
    #endregion

    #region 技能流程
    public virtual void SpellStart()
    {
        // Hit records and event marks are reset per cast, so ResetHitInfo counts hits from this
        // cast only.
        attackSprites.Clear();
        isAttackEndMark = false;
        isAttackStartMark = false;
        currentStandTime = localData != null ? localData.standStillTime : 0;
        isStandStillOver = false;
        spellStartTime = Time.time;
        // A1 has no callback table; this only records the stage.
        AttackStage = HKSpellDefine.SpellPlayStage.A1;
        AutoFindTarget();
        if (localData != null)
        {
            // readySpeed is applied to the animator at start; a later ReadySpeedEvent(1, false)
            // restores it.
            ReadySpeedEvent(localData.readySpeed, true);
            ExecuteAudio(localData.spellStartAudioDataBases, owner.gameObject);
            if (localData.isHaveIntervalParams)
            {
                // SpellStartAndEnd interval attacks begin here; CustomTime ones wait for
                // AttackStartEvent.
                StartIntervalAttack(HKSpellDefine.SpellIntervalTimeType.SpellStartAndEnd);
            }
        }
        StartEffectExecute();
        foreach (HKSpellAttackBaseLogic logic in attackLogics)
        {
            logic.SpllStartNode();
        }
        SendStageChange(HKSpellDefine.SpellStageType.Spell_Start);
    }

    /// <summary>
    /// 开始攻击，启动cd倒计时
    /// </summary>
    public virtual void AttackStartEvent()
    {
        isAttackStartMark = true;
        // The CD begins at this event rather than at SpellStart.
        StartCD();
        if (localData != null)
        {
            if (localData.isEnterA2)
            {
                // A2 is entered on a spell timer, so SpellEnd cancels it if the cast ends first; a
                // delay of 0 or less enters A2 at once.
                AddSpellTimer(localData.enterA2Time, delegate { AttackStage = HKSpellDefine.SpellPlayStage.A2; });
            }
            if (localData.isHaveIntervalParams)
            {
                StartIntervalAttack(HKSpellDefine.SpellIntervalTimeType.CustomTime);
            }
        }
        foreach (HKSpellAttackBaseLogic logic in attackLogics)
        {
            logic.AttackStartNode();
        }
    }

    public virtual void AttackKeyFrame()
    {
        if (localData != null)
        {
            // Key-frame effects join SpellEffectGameObjects so StopAllFX can destroy them with the
            // start effects.
            SpellEffectGameObjects.AddRange(ExecuteEffect(localData.spellKeyFrameEffectDataBases, owner.gameObject));
            ExecuteAudio(localData.spellKeyFrameAudioDataBases, owner.gameObject);
            if (localData.isHaveKeyFrameAttackParams)
            {
                foreach (AttackParamsKeyFrame keyFrameParams in localData.keyFrameAttackParams)
                {
                    KeyFrameAttack(keyFrameParams);
                }
            }
            if (localData.isHaveBulletParams)
            {
                foreach (AttackParamsBullet bulletParams in localData.bulletAttackParams)
                {
                    // Copied to a local so each timer callback keeps its own bullet parameters
                    // rather than the loop variable.
                    AttackParamsBullet tempParams = bulletParams;
                    AddSpellTimer(tempParams.delayTime, delegate { ShootBullet(tempParams); });
                }
            }
        }
        foreach (HKSpellAttackBaseLogic logic in attackLogics)
        {
            logic.KeyFrameNode();
        }
    }

    public virtual void AttackEndEvent()
    {
        // A second call in the same cast does nothing; SpellStart clears the mark.
        if (isAttackEndMark)
        {
            return;
        }
        isAttackEndMark = true;
        foreach (HKSpellAttackBaseLogic logic in attackLogics)
        {
            logic.AttackEndNode();
        }
        // If A3 was already reached, no timer is added; otherwise A3 follows after enterA3Time.
        if (localData != null && AttackStage != HKSpellDefine.SpellPlayStage.A3)
        {
            AddSpellTimer(localData.enterA3Time, delegate { AttackStage = HKSpellDefine.SpellPlayStage.A3; });
        }
    }

    public virtual void SpellUpdate()
    {
        UpdateSpellActionSpeedCurve();
    }

    public virtual void SpellEnd()
    {
        // Pending bullets, sounds, stage changes and interval hits are cancelled so none fires
        // after the cast ends.
        foreach (vp_Timer.Handle handle in spellTimers)
        {
            handle.Cancel();
        }
        spellTimers.Clear();
        foreach (HKSpellAttackBaseLogic logic in attackLogics)
        {
            logic.SpellEndNode();
        }
        // Skipped while paused, so a paused skill keeps its speed of 0.
        if (owner != null && owner.HKAnimator != null && !isPause)
        {
            owner.HKAnimator.speed = 1;
        }
        if (localData != null)
        {
            // Only effects recorded in SpellEffectGameObjects (start and key-frame) are destroyed;
            // the end effects created next are not recorded.
            if (localData.isEffectDestroyByLife)
            {
                StopAllFX();
            }
            ExecuteEffect(localData.spellEndEffectDataBases, owner.gameObject);
            ExecuteAudio(localData.spellEndAudioDataBases, owner.gameObject);
        }
        // Setting the stage to None runs no callback, then Spell_End is sent.
        StateChangeAction();
    }

    /// <summary>
    /// 技能结束：阶段复位并通知技能结束
    /// </summary>
    public void StateChangeAction()
    {
        AttackStage = HKSpellDefine.SpellPlayStage.None;
        SendStageChange(HKSpellDefine.SpellStageType.Spell_End);
    }

    /// <summary>
    /// 蓄力阶段的动作速度，resumeSpeed事件传入(1, false)恢复
    /// </summary>
    public virtual void ReadySpeedEvent(float _speed, bool _isReady)
    {
        // Ignored while paused, so the pause's speed of 0 holds.
        if (owner != null && owner.HKAnimator != null && !isPause)
        {
            owner.HKAnimator.speed = _speed;
        }
    }

    /// <summary>
    /// 定身：技能开始后 standStillTime 秒内动作速度为 standStillSpeed
    /// </summary>
    public virtual void UpdateSpellActionSpeedCurve()
    {
        if (localData == null || !localData.isStandStill || isStandStillOver || isPause || owner == null || owner.HKAnimator == null)
        {
            return;
        }
        // Example: standStillTime 0.3 and standStillSpeed 0.1 keep the animator at 0.1 for 0.3 s
        // after SpellStart; the next update sets 1 and the flag stops further writes.
        if (Time.time - spellStartTime < localData.standStillTime)
        {
            owner.HKAnimator.speed = localData.standStillSpeed;
        }
        else
        {
            owner.HKAnimator.speed = 1;
            isStandStillOver = true;
        }
    }

    /// <summary>
    /// 暂停或继续技能(动作与cd)
    /// </summary>
    public void SpellPauseSwith(bool _pause)
    {
        // Unpausing always sets speed 1, dropping any ready or stand-still speed that was active;
        // CD ticks read the same flag.
        isPause = _pause;
        if (owner != null && owner.HKAnimator != null)
        {
            owner.HKAnimator.speed = _pause ? 0 : 1;
        }
    }
    #endregion

    #region 目标与攻击
    /// <summary>
    /// 自动寻找最近的敌人并转向它
    /// </summary>
    public virtual HKSpriteL AutoFindTarget()
    {
        if (owner == null || owner.HKTransform == null || localData == null)
        {
            return null;
        }
        // Asks the sprite manager for one enemy within defaultAutoFindDistance, with 180 passed as
        // the angle.
        HKSpriteL target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByTransformWithOne(owner.HKTransform, localData.defaultAutoFindDistance, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);
        if (target != null && target.HKTransform != null)
        {
            // The found target is always kept for PVP, but the owner only turns toward it for rush
            // or lock-target skills.
            netPkSearchTarget = target;
            if (localData.isRushTarget || localData.lockTarget)
            {
                HKToolsUtil.HKLookAtIgnoreY(owner.HKTransform, target.HKTransform);
            }
        }
        return target;
    }

    /// <summary>
    /// 物理攻击碰撞(攻击碰撞体打到目标)
    /// </summary>
    public virtual void SpriteCollisionEvent(HKSpriteL _spriteL)
    {
        if (_spriteL == null)
        {
            return;
        }
        foreach (HKSpellAttackBaseLogic logic in attackLogics)
        {
            // Only HKSpellPhysics logic receives collisions; other logics ignore them.
            HKSpellPhysics physics = logic as HKSpellPhysics;
            if (physics != null)
            {
                physics.SpriteCollisionEvent(_spriteL);
            }
        }
    }

    /// <summary>
    /// 打包攻击参数
    /// </summary>
    public virtual HKAttackParams PackageAttackParams(HKSpriteL _source, HKSpriteL _target)
    {
        HKAttackParams attackParams = new HKAttackParams();
        attackParams.source = _source;
        attackParams.target = _target;
        attackParams.spellL = this;
        // A default HitForceInfo keeps spellHitInfo non-null for the Max and += edits made later.
        attackParams.spellHitInfo = new HitForceInfo();
        if (localData != null)
        {
            if (localData.hitForceInfo != null && localData.hitForceInfo.Count > 0 && localData.hitForceInfo[0] != null)
            {
                HitForceInfo hitForce = localData.hitForceInfo[0];
                // Copied into a new object so later edits on this attack do not change the local
                // data's shared entry.
                attackParams.spellHitInfo = new HitForceInfo { hitForce = hitForce.hitForce, hitBackForce = hitForce.hitBackForce, hitDownForce = hitForce.hitDownForce };
            }
            attackParams.hitEffectDatas = localData.spellHitEffectDataBases;
            attackParams.hitAudioDatas = localData.spellHitAudioDataBases;
        }
        if (_source != null && _source.HKTransform != null)
        {
            attackParams.hitDirection = _source.HKTransform.forward;
        }
        if (_source != null && _target != null && _source.Data != null && _target.Data != null && data != null)
        {
            // The returned damage is copied into a new DamHandle carrying the target's power, so
            // that object itself is never modified.
            HKDamage.DamHandle shared = HKDamage.GetAttackNum(_source.Data, _target.Data, data, HKDamage.CheckElmentDam(_source, _target), HKSpriteDefine.HKElementDefine.None, CurrentSpellLevel);
            attackParams.dam = new HKDamage.DamHandle { damNum = shared.damNum, damType = shared.damType, elementType = shared.elementType, power = _target.power };
        }
        return attackParams;
    }

    /// <summary>
    /// 按击退参数改造攻击参数
    /// </summary>
    public virtual HKAttackParams AttackHitAboutExecute(IHitParams _hitParams, HKAttackParams _attackParams)
    {
        if (_hitParams == null || _attackParams == null)
        {
            return _attackParams;
        }
        _attackParams.hitBackSpeed = _hitParams.speed;
        _attackParams.hitBackDuration = _hitParams.duration;
        // Knockback defaults to the source's facing; target_back pushes along the flat line from
        // source to target.
        if (_attackParams.source != null && _attackParams.target != null && _attackParams.source.HKTransform != null && _attackParams.target.HKTransform != null)
        {
            Vector3 direction = _attackParams.source.HKTransform.forward;
            if (_hitParams.direction == HKSpellDefine.SpellHitDirection.target_back)
            {
                direction = _attackParams.target.HKTransform.position - _attackParams.source.HKTransform.position;
                direction.y = 0;
                direction = direction.normalized;
            }
            _attackParams.hitDirection = direction;
        }
        if (_attackParams.spellHitInfo == null)
        {
            _attackParams.spellHitInfo = new HitForceInfo();
        }
        switch (_hitParams.hitMoveTyp)
        {
            case HKSpellDefine.HitMoveType.Hit_Back:
                // Example: Hit_Back with hitForce 8 and hitBackForce 3 raises hitBackForce to 8;
                // Hit_Down does the same for hitDownForce from hitBackForce.
                _attackParams.spellHitInfo.hitBackForce = Mathf.Max(_attackParams.spellHitInfo.hitBackForce, _attackParams.spellHitInfo.hitForce);
                break;
            case HKSpellDefine.HitMoveType.Hit_Down:
                _attackParams.spellHitInfo.hitDownForce = Mathf.Max(_attackParams.spellHitInfo.hitDownForce, _attackParams.spellHitInfo.hitBackForce);
                break;
        }
        return _attackParams;
    }

    /// <summary>
    /// 按技能本地数据的击飞击退力重设命中信息
    /// </summary>
    public virtual HKAttackParams ResetHitInfo(HKAttackParams _attackParams)
    {
        if (_attackParams == null || localData == null || localData.hitForceInfo == null || localData.hitForceInfo.Count <= 0)
        {
            return _attackParams;
        }
        List<HKSpriteL> hitList;
        int hitIndex = 0;
        if (_attackParams.target != null && attackSprites.TryGetValue(_attackParams.target.LocalId, out hitList))
        {
            // AttackOne records the target before this runs, so the first hit gives index 0 and
            // the third gives 2; with two entries the third is clamped to 1.
            hitIndex = Mathf.Clamp(hitList.Count - 1, 0, localData.hitForceInfo.Count - 1);
        }
        HitForceInfo hitForce = localData.hitForceInfo[hitIndex];
        if (hitForce != null && _attackParams.spellHitInfo != null)
        {
            // Max only ever raises forces, so earlier knockback boosts are never lowered.
            _attackParams.spellHitInfo.hitForce = Mathf.Max(_attackParams.spellHitInfo.hitForce, hitForce.hitForce);
            _attackParams.spellHitInfo.hitBackForce = Mathf.Max(_attackParams.spellHitInfo.hitBackForce, hitForce.hitBackForce);
            _attackParams.spellHitInfo.hitDownForce = Mathf.Max(_attackParams.spellHitInfo.hitDownForce, hitForce.hitDownForce);
        }
        return _attackParams;
    }

    /// <summary>
    /// 伤害结算：目标受伤；多人PVP中攻击包同时交给主角发往服务器
    /// </summary>
    public virtual void CallInjuredFunction(HKAttackParams _attackParams)
    {
        // Hits on missing or already dead targets are dropped.
        if (_attackParams == null || _attackParams.target == null || _attackParams.target.IsDead())
        {
            return;
        }
        // In multi-player PVP the packet is also queued for the server: a player source queues it
        // itself, a mercenary's goes through the hero.
        if (CommonTools.IsInMorePVP())
        {
            HKPlayerL player = _attackParams.source as HKPlayerL;
            if (player != null)
            {
                player.PushAttackMessagePackage(_attackParams);
            }
            else if (_attackParams.source is HKMercenL && HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
            {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.PushMercenAttackMessagePackage(_attackParams);
            }
        }
        _attackParams.target.SpriteInjured(_attackParams);
        IAttackParams buffParams = null;
        // Only one buff source is used: the first key-frame block if there is one, else the first
        // physics block.
        if (localData != null && localData.isHaveKeyFrameAttackParams && localData.keyFrameAttackParams.Count > 0)
        {
            buffParams = localData.keyFrameAttackParams[0];
        }
        else if (localData != null && localData.isHavePhyAttackParams && localData.phyAttackParams.Count > 0)
        {
            buffParams = localData.phyAttackParams[0];
        }
        // Checked again because SpriteInjured may just have killed the target.
        if (buffParams != null && buffParams.isAddBuff && !_attackParams.target.IsDead())
        {
            // The damage dealt is passed to the buff; 0 when no damage was computed.
            _attackParams.target.AddBuff(buffParams.buffId, buffParams.buffLevel, _attackParams.dam != null ? _attackParams.dam.damNum : 0, _attackParams.source);
        }
    }

    /// <summary>
    /// 关键帧范围攻击
    /// </summary>
    private void KeyFrameAttack(AttackParamsKeyFrame _params)
    {
        Transform center = owner.HKTransform;
        // Falls back to the owner's root when the bind name is empty or not found.
        if (!string.IsNullOrEmpty(_params.keyFrameBindName))
        {
            Transform bind = HKFindTools.GetControlInChildren(owner.HKTransform, _params.keyFrameBindName);
            if (bind != null)
            {
                center = bind;
            }
        }
        foreach (HKSpriteL target in FindRangeTargets(center, _params.attackRangeType, _params.attackDistance, _params.attackAngle, _params.attackLength, _params.attackWidth))
        {
            AttackOne(target);
        }
    }

    /// <summary>
    /// 间隔攻击：SpellStartAndEnd 从技能开始到结束，CustomTime 从攻击开始持续 durationTime
    /// </summary>
    private void StartIntervalAttack(HKSpellDefine.SpellIntervalTimeType _timeType)
    {
        foreach (AttackParamsInterval intervalParams in localData.intervalAttackParams)
        {
            if (intervalParams.intervalTimeType != _timeType || intervalParams.intervalTime <= 0)
            {
                continue;
            }
            AttackParamsInterval tempParams = intervalParams;
            // Example: CustomTime with duration 1.0 and interval 0.3 gives floor(3.33) = 3 ticks,
            // and a duration shorter than the interval still gives 1. Other types get -1 and
            // repeat until the handle is cancelled, at SpellEnd at the latest.
            int iterations = tempParams.CustomTimeType() ? Mathf.Max(1, Mathf.FloorToInt(tempParams.durationTime / tempParams.intervalTime)) : -1;
            // Hit counts per target LocalId, kept for this one run of the interval only.
            Dictionary<string, int> hurtNumbers = new Dictionary<string, int>();
            vp_Timer.Handle handle = new vp_Timer.Handle();
            spellTimers.Add(handle);
            // A delay of 0 makes the first tick fire right away.
            vp_Timer.In(0f, delegate
            {
                if (owner == null || owner.HKTransform == null || owner.IsDead())
                {
                    // The run ends itself once the owner is gone or dead.
                    handle.Cancel();
                    return;
                }
                Transform center = owner.HKTransform;
                if (!string.IsNullOrEmpty(tempParams.hurtCenterName))
                {
                    Transform bind = HKFindTools.GetControlInChildren(owner.HKTransform, tempParams.hurtCenterName);
                    if (bind != null)
                    {
                        center = bind;
                    }
                }
                List<HKSpriteL> targets = FindRangeTargets(center, tempParams.attackRangeType, tempParams.attackDistance, tempParams.attackAngle, tempParams.attackLength, tempParams.attackWidth);
                // Without range damage only the first target found is hit each tick.
                if (!tempParams.isRangeHurt && targets.Count > 1)
                {
                    targets.RemoveRange(1, targets.Count - 1);
                }
                foreach (HKSpriteL target in targets)
                {
                    int count;
                    hurtNumbers.TryGetValue(target.LocalId, out count);
                    // -1 means unlimited; with maxHurtNumber 2 a target's third tick is skipped.
                    if (tempParams.maxHurtNumber != -1 && count >= tempParams.maxHurtNumber)
                    {
                        continue;
                    }
                    hurtNumbers[target.LocalId] = ++count;
                    // Interval hits bypass AttackOne, so they are not counted in attackSprites and
                    // get no hit-move, reset or shake changes.
                    HKAttackParams attackParams = PackageAttackParams(owner, target);
                    // From the hitdownHurtNumber-th hit on, each hit adds 5 down force; with 3,
                    // hits 3, 4 and on knock down.
                    if (tempParams.hitdownHurtNumber != -1 && count >= tempParams.hitdownHurtNumber)
                    {
                        attackParams.spellHitInfo.hitDownForce += 5f;
                    }
                    CallInjuredFunction(attackParams);
                }
            }, iterations, tempParams.intervalTime, handle);
        }
    }

    /// <summary>
    /// 发射子弹
    /// </summary>
    private void ShootBullet(AttackParamsBullet _params)
    {
        if (owner == null || owner.IsDead())
        {
            return;
        }
        HKBulletData bulletData = HKSingletonMonoBehaviour<HKBulletDataManager>.GetInstance().GetBulletModelById(_params.bulletId);
        if (bulletData == null)
        {
            // A missing bullet row is logged and the shot skipped.
            HKDebug.Error("找不到子弹数据 id = " + _params.bulletId, "HKDEBUG");
            return;
        }
        HKBulletL bullet = HKSingletonMonoBehaviour<HKBulletFactory>.GetInstance().CreateBullet(bulletData, this, owner);
        if (bullet != null)
        {
            bullet.Execute(_params);
        }
    }

    private void AttackOne(HKSpriteL _target)
    {
        List<HKSpriteL> hitList;
        // Each hit appends the target again, so the list length is the number of hits on it this
        // cast, which ResetHitInfo reads.
        if (attackSprites.TryGetValue(_target.LocalId, out hitList))
        {
            hitList.Add(_target);
        }
        else
        {
            attackSprites.Add(_target.LocalId, new List<HKSpriteL> { _target });
        }
        HKAttackParams attackParams = PackageAttackParams(owner, _target);
        // Only the first hit-move entry and the first shake entry are used.
        if (localData.hitMoveParamses != null && localData.hitMoveParamses.Count > 0)
        {
            attackParams = AttackHitAboutExecute(localData.hitMoveParamses[0], attackParams);
        }
        attackParams = ResetHitInfo(attackParams);
        if (localData.AttackShakeScreens != null && localData.AttackShakeScreens.Count > 0 && localData.AttackShakeScreens[0] != null)
        {
            AttackParamsShakeScreen shake = localData.AttackShakeScreens[0];
            // Shake is packed as (x, y, z, duration).
            attackParams.shakeScreenParams = new Vector4(shake.x, shake.y, shake.z, shake.duration);
        }
        CallInjuredFunction(attackParams);
    }

    /// <summary>
    /// 按攻击范围类型寻找敌人：点(最近一个)、指向(长方形)、扇形、圆形
    /// </summary>
    private List<HKSpriteL> FindRangeTargets(Transform _center, HKSpellDefine.AttackRangeType _rangeType, float _distance, float _angle, float _length, float _width)
    {
        List<HKSpriteL> result = new List<HKSpriteL>();
        HKSpriteManager spriteManager = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance();
        switch (_rangeType)
        {
            case HKSpellDefine.AttackRangeType.Point:
                HKSpriteL one = spriteManager.FindSpriteByTransformWithOne(_center, _distance, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy);
                if (one != null)
                {
                    result.Add(one);
                }
                break;
            case HKSpellDefine.AttackRangeType.Line:
                foreach (HKSpriteL sprite in spriteManager.FindSpritesByTransform(_center, _length, 90f, owner, HKSpriteDefine.HKSpritePower.Enemy))
                {
                    Vector3 local = _center.InverseTransformPoint(sprite.HKTransform.position);
                    // Keeps sprites inside the rectangle ahead of the center: local z at most
                    // length and |x| at most half the width; with width 2 a sprite 1.5 to the side
                    // is dropped.
                    if (local.z <= _length && Mathf.Abs(local.x) <= _width * 0.5f)
                    {
                        result.Add(sprite);
                    }
                }
                break;
            case HKSpellDefine.AttackRangeType.Sector:
                result.AddRange(spriteManager.FindSpritesByTransform(_center, _distance, _angle, owner, HKSpriteDefine.HKSpritePower.Enemy));
                break;
            default:
                result.AddRange(spriteManager.FindSpritesByTransform(_center, _distance, 180f, owner, HKSpriteDefine.HKSpritePower.Enemy));
                break;
        }
        // For every range type, null, transform-less and dead sprites are dropped.
        result.RemoveAll(s => s == null || s.HKTransform == null || s.IsDead());
        return result;
    }
    #endregion

    #region 特效与音效
    /// <summary>
    /// 技能开始特效
    /// </summary>
    public virtual void StartEffectExecute()
    {
        if (localData != null && owner != null)
        {
            List<GameObject> effects = ExecuteEffect(localData.spellStartEffectDataBases, owner.gameObject);
            SpellEffectGameObjects.AddRange(effects);
            // The particle list is rebuilt from this cast's start effects only.
            effectParticleSystem.Clear();
            foreach (GameObject effect in effects)
            {
                if (effect != null)
                {
                    effectParticleSystem.AddRange(effect.GetComponentsInChildren<ParticleSystem>());
                }
            }
        }
    }

    public List<GameObject> ExecuteEffect(List<HKEffectDataBase> _effectDatas, GameObject _bindGameObject)
    {
        List<GameObject> effects = new List<GameObject>();
        if (_effectDatas == null || _bindGameObject == null)
        {
            return effects;
        }
        foreach (HKEffectDataBase effectData in _effectDatas)
        {
            if (effectData == null || !effectData.IsEnable)
            {
                continue;
            }
            effects.Add(HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, _bindGameObject));
        }
        return effects;
    }

    public virtual void ExecuteAudio(List<HKAudioDataBase> _audioDatas, GameObject _gameObject)
    {
        if (_audioDatas == null || _gameObject == null)
        {
            return;
        }
        foreach (HKAudioDataBase audioData in _audioDatas)
        {
            if (audioData == null || !audioData.IsEnable || string.IsNullOrEmpty(audioData.name))
            {
                continue;
            }
            HKAudioDataBase tempData = audioData;
            // The transform is captured when scheduled; the callback checks it, since the object
            // may be destroyed before the delay ends.
            Transform from = _gameObject.transform;
            AddSpellTimer(tempData.delay, delegate
            {
                if (from != null)
                {
                    AudioObject audio = HKAudio.Play(tempData.name, from, tempData.vol);
                    if (audio != null)
                    {
                        // Kept so StopAllAduio can stop sounds still playing.
                        spellAudios.Add(audio);
                    }
                }
            });
        }
    }

    public static void Destroy(UnityEngine.Object _object)
    {
        UnityEngine.Object.Destroy(_object);
    }

    public void StopAllFX()
    {
        foreach (GameObject effect in SpellEffectGameObjects)
        {
            if (effect != null)
            {
                UnityEngine.Object.Destroy(effect);
            }
        }
        SpellEffectGameObjects.Clear();
    }

    public void StopAllAduio()
    {
        foreach (AudioObject audio in spellAudios)
        {
            if (audio != null)
            {
                audio.Stop();
            }
        }
        spellAudios.Clear();
    }

    private void AddSpellTimer(float _delay, vp_Timer.Callback _callback)
    {
        // A delay of 0 or less runs at once and adds no handle, so SpellEnd has nothing to cancel
        // for it.
        if (_delay <= 0)
        {
            _callback();
            return;
        }
        vp_Timer.Handle handle = new vp_Timer.Handle();
        spellTimers.Add(handle);
        vp_Timer.In(_delay, _callback, handle);
    }
    #endregion

    #region CD
    /// <summary>
    /// 技能是否可以释放(cd结束)
    /// </summary>
    public bool IsUse()
    {
        // cdRts is 0 until a CD starts, so an unused skill is ready.
        return cdRts <= 0;
    }

    private void StartCD()
    {
        SendStageChange(HKSpellDefine.SpellStageType.Spell_CD);
        // Spell_CD is sent even when no countdown starts.
        if (IsCdZero || RunTimeCD <= 0)
        {
            return;
        }
        cdRts = RunTimeCD;
        // Cancels any earlier countdown so two timers never subtract from cdRts at once.
        cdTimer.Cancel();
        SendCD2UI();
        // Example: RunTimeCD 1.5 counts 1.5, 1.4, and so on in 0.1 steps, redrawing the button
        // each tick, until it reaches or passes 0, is clamped to 0 and the timer stops.
        vp_Timer.In(CD_TICK, delegate
        {
            if (isPause)
            {
                return;
            }
            cdRts -= CD_TICK;
            if (cdRts <= 0)
            {
                cdRts = 0;
                cdTimer.Cancel();
            }
            SendCD2UI();
        }, -1, CD_TICK, cdTimer);
    }

    public void ResetCD()
    {
        cdTimer.Cancel();
        cdRts = 0;
        SendCD2UI();
    }

    /// <summary>
    /// 主角技能的cd显示到技能按钮上
    /// </summary>
    public virtual void SendCD2UI()
    {
        // Only the hero's skills drive the skill buttons.
        if (owner == null || owner != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
        {
            return;
        }
        HKUISkillAttack skillAttack = HKUISkillControlWindow.getSkillCd(SpellShortKey);
        if (skillAttack == null || skillAttack.cdGameobj == null || skillAttack.cdGameobj.Length <= 0)
        {
            return;
        }
        // Example: RunTimeCD 8 and cdRts 3.2 give fill 0.4 and a label of 4 (rounded up); the
        // label is blank once cdRts reaches 0.
        skillAttack.cdGameobj[0].fillAmount = RunTimeCD > 0 ? Mathf.Clamp01(cdRts / RunTimeCD) : 0;
        if (skillAttack.CdNumUiLabel != null)
        {
            skillAttack.CdNumUiLabel.text = cdRts > 0 ? Mathf.CeilToInt(cdRts).ToString() : string.Empty;
        }
    }
    #endregion

    private void SendStageChange(HKSpellDefine.SpellStageType _stage)
    {
        // Without a table row there is no id to report, so nothing is sent.
        if (StageChangeEvent != null && data != null)
        {
            StageChangeEvent(data.id, _stage);
        }
    }
}
