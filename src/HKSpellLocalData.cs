/*
 * Serializable per-spell asset. It holds the spell id and names, movement and timing values for
 * the a1 to a3 stages, and lists of attack parameters, effects, sounds, knockback data and screen
 * shakes. Each attack list has its own separate flag, and each Clear method empties one group.
 */
using UnityEngine;
using System.Collections.Generic;           
                          
/// <summary>
/// 技能的local data该文件用于控制各个技能所产生的攻击相关的数据
/// </summary>
public class HKSpellLocalData : ScriptableObject
{
    public int spellId;
    public string actionName;
    public string spellLocalName;
    public string spellLocalDes;  

    #region//控制a1状态的相关介绍
    /// <summary>
    /// A fresh asset starts with standStillSpeed 1.0, isRushTarget true and lockTarget false.
    /// </summary>
    public bool isStandStill;
    public float standStillSpeed = 1.0f;
    public float standStillTime;   
    public float actionStandDaamping;
    public bool isRushTarget = true;
    public bool lockTarget = false;
    #endregion

    #region//控制a2，a3状态的相关介绍
    /// <summary>
    /// The a2 stage is off by default, with a zero entry time.
    /// </summary>
    public bool isEnterA2 = false;
    public float enterA2Time = 0;
    #endregion

    #region//控制a3状态相关介绍
    /// <summary>
    /// Defaults for the a3 stage: auto-find distance 12, entry time 1 and ready speed 1.
    /// </summary>
    public float defaultAutoFindDistance = 12;
    public float enterA3Time = 1;
    public float readySpeed = 1;
    #endregion
    
    #region//实体攻击相关参数
    /// <summary>
    /// Each attack list is paired with its own isHave flag. They are separate fields, and within
    /// this class only ClearAttackList changes them together.
    /// </summary>
    public bool isHavePhyAttackParams;
    public List<AttackParamsPhysics> phyAttackParams = new List<AttackParamsPhysics>();

    //关键帧攻击
    public bool isHaveKeyFrameAttackParams;
    public List<AttackParamsKeyFrame> keyFrameAttackParams = new List<AttackParamsKeyFrame>();

    //间隔攻击
    public bool isHaveIntervalParams;
    public List<AttackParamsInterval> intervalAttackParams = new List<AttackParamsInterval>();

    //飞出去的技能
    public bool isHaveBulletParams;
    public List<AttackParamsBullet> bulletAttackParams = new List<AttackParamsBullet>();

    //召唤出来的技能
    public bool isHaveMonsterParams;
    public List<AttackParamsMother> monsterAttackParams = new List<AttackParamsMother>();
    /// <summary>
    /// Resets all five flags to false and empties all five attack lists.
    /// </summary>
    public void ClearAttackList()
    {
        isHavePhyAttackParams = false;
        isHaveKeyFrameAttackParams = false;
        isHaveBulletParams = false;
        isHaveIntervalParams = false;
        isHaveMonsterParams = false;

        phyAttackParams.Clear();
        keyFrameAttackParams.Clear();
        bulletAttackParams.Clear();
        intervalAttackParams.Clear();
        monsterAttackParams.Clear();
    }
    #endregion

    #region//技能的特效控制模块

    /// <summary>
    /// 技能起始特效封装类 控制技能开始时连带特效相关动作
    /// </summary>
    public List<HKEffectDataBase> spellStartEffectDataBases = new List<HKEffectDataBase>();

    /// <summary>
    /// 技能结束特效封装类 控制技能结束时连带特效相关动作
    /// </summary>
    public List<HKEffectDataBase> spellEndEffectDataBases = new List<HKEffectDataBase>(); 

    /// <summary>
    /// 技能击中特效封装类 
    /// </summary>
    public List<HKEffectDataBase> spellHitEffectDataBases = new List<HKEffectDataBase>();

    /// <summary>
    /// 技能关键帧封装类
    /// </summary>
    public List<HKEffectDataBase> spellKeyFrameEffectDataBases = new List<HKEffectDataBase>();  

    /// <summary>
    /// 技能播放完毕时就销毁了--针对non target的技能使用
    /// </summary>
    public bool isEffectDestroyByLife = true;

    /// <summary>
    /// 链接技能的ID
    /// </summary>
    public int linkSpellId = -1;

    /// <summary>
    /// Empties the four effect lists; isEffectDestroyByLife and linkSpellId keep their values.
    /// </summary>
    public void ClearAllEffect()
    {
        spellStartEffectDataBases.Clear();
        spellHitEffectDataBases.Clear();
        spellKeyFrameEffectDataBases.Clear();
        spellEndEffectDataBases.Clear();
    }
    #endregion

    #region//技能的音效处理模块

    /// <summary>
    /// 技能起始音效
    /// </summary>
    public List<HKAudioDataBase> spellStartAudioDataBases = new List<HKAudioDataBase>();

    /// <summary>
    /// 技能结束音效
    /// </summary>
    public List<HKAudioDataBase> spellEndAudioDataBases = new List<HKAudioDataBase>();

    /// <summary>
    /// 技能击中音效封装类 
    /// </summary>
    public List<HKAudioDataBase> spellHitAudioDataBases = new List<HKAudioDataBase>();

    /// <summary>
    /// 技能关键帧封装类
    /// </summary>
    public List<HKAudioDataBase> spellKeyFrameAudioDataBases = new List<HKAudioDataBase>(); 

    /// <summary>
    /// Empties the four audio lists.
    /// </summary>
    public void ClearAllAudio()
    {
        spellStartAudioDataBases.Clear();
        spellHitAudioDataBases.Clear();
        spellKeyFrameAudioDataBases.Clear();
        spellEndAudioDataBases.Clear();
    }
    #endregion

    //击退参数处理模块 
    //1 老的击退方式
    public List<IHitParams> hitMoveParamses = new List<IHitParams>();
    /// <summary>
    /// Clears only the old-style knockback list; hitForceInfo has no clearing method in this class.
    /// </summary>
    public void ClearHitMoveBack()
    {
        hitMoveParamses.Clear();
    }

    //2 引入的其他击飞击退方式
    public List<HitForceInfo> hitForceInfo = new List<HitForceInfo>();

    //挂在攻击震屏
    public List<AttackParamsShakeScreen> AttackShakeScreens = new List<AttackParamsShakeScreen>();

    /// <summary>
    /// Empties the screen-shake list only.
    /// </summary>
    public void ClearShakeScreen()
    {
        AttackShakeScreens.Clear();
    }
}
