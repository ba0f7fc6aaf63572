/*
 * Specialises the sprite class for mercenaries. It plays a birth sound for the hero's mercenaries,
 * reports damage and knockback to the server in multi-PVE scenes, refreshes boss and switch-window
 * HP displays, and steps movement, gravity and AI each frame. When one of the hero's mercenaries
 * dies, DeadActionEnd records its id, tries to bring on the next living mercenary from
 * HKMercenNetData, and then tears this one down. SafeRecoverEvent clears per-use state when the
 * object is recovered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PigeonCoopToolkit.AllTheTags;

public class HKMercenL : HKSpriteL
{
	/// <summary>
	/// 只处理主动攻击
	/// </summary>
	public HKMercenL.BehaviorType mBehaviorType;
	/// <summary>
	///auto携带部分
	/// </summary>
	public HKSpriteMonsterL OwnerLastAttckMonsterL; //最后一个打击这个佣兵的怪物 
	/// <summary>
	/// 佣兵的服务器ID  但是localID是__id.serverID毕竟Debug显示的时候localId显示的好看些
	/// </summary>
	public int serverID;
	/// <summary>
	/// 佣兵地狱模式，红绿光圈
	/// </summary>
	public bool HasHalo = false;
	/// <summary>
	/// 佣兵归属者 为主角或者其他玩家服务器（单机本地用这个字段）
	/// </summary>
	public HKPlayerL MyPlayerL = null;
    /// <summary>
    /// //当前池子里技能 当cd为0 时可直接释放
    /// </summary>
    public List<HKSpellDataL> freeSpells = new List<HKSpellDataL>();
    /// <summary>
    ///   是否为网络 影响高危使用
    /// </summary>
    public bool m_netMercen = true;
	public override void Init(HKSpriteData _spriteData, string _localId)
    {
        base.Init(_spriteData, _localId );
    }

    public override void Birth()
    {
        base.Birth();
    }

    public override void BirthEnd()
    {
        base.BirthEnd();
        // The sound plays only for the hero's own mercenaries and only when the model names a
        // clip. Data must be an HKMercenModel for the casts to succeed.
        if (MyPlayerL == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero 
            && !string.IsNullOrEmpty(((HKMercenModel)Data).mercen_audio) )
        {
            HKAudio.Play(((HKMercenModel)Data).mercen_audio,1f);
        }
    }

    public void MoveEffect()
    {
        HKEffectDataBase effectData = new HKEffectDataBase();
        effectData.path = "FX/CH/COM/FX_CH_Com_Birth";
        effectData.IsRelativelyCoordinate = true;
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectData, gameObject);
    }

    /// <summary>
    /// 受伤数据请求服务器
    /// </summary>
    /// <param name="_attackParams"></param>
    /// <returns></returns>
    public override bool InjuredDam(HKAttackParams _attackParams)
    {
		// In multi-PVE scenes the hit is reported before local damage is applied. source.LocalId
		// must parse as an int, or int.Parse throws.
		if (HKApplicationEvent.IsInMultiPVEScene () && null != _attackParams) {
			int sourceID = int.Parse (_attackParams.source.LocalId);
			int SpellId = _attackParams.spellL.Data.id;

			// The spell's elapsed time feeds only the log line below.
			float usedTime = _attackParams.spellL.Data.cool_time - _attackParams.spellL.cdRts;
			Log ("技能经历时间 = " + usedTime);

			if (_attackParams.hitBackDuration != 0 && _attackParams.hitBackSpeed != 0)
			{
				// The knockback endpoint is the target's position moved backwards by duration
				// times speed, so 0.2 s at 5 units per second puts it 1 unit behind.
				Vector3 targetPos = - _attackParams.target.HKTransform.forward *
				                   (_attackParams.hitBackDuration * _attackParams.hitBackSpeed) +
				                   _attackParams.target.HKTransform.position;

						HKRequestManager.getInstance ().reqPointInfo ((byte)HandlerPointType.AttackType, 
                        targetPos,
						HKTransform.localEulerAngles.y, false, HKTransform.forward);
			}

			//只有佣兵是玩家的伤害情况
			if (null != MyPlayerL)
			{
				// Reported only for mercenaries that have an owner, passing the owner's LocalId,
				// which must also parse as an int.
				HKRequestManager.getInstance ().PlayerDam (sourceID,  SpellId, 3, int.Parse (MyPlayerL.LocalId));
				Log ("佣兵受到伤害 =source id = " + sourceID + "  spell Id = " + SpellId + " local id = " + MyPlayerL.LocalId);
			}
		}
		bool result = base.InjuredDam (_attackParams);

        // With the dev switch on, an open mercenary switch window refreshes its HP readout after
        // the damage is applied.
        if (HKDevSystemConfig.MercenSwitch)
        {
			HKUIMercenSwitchWindow _view = HKSingletonMonoBehaviour<HKUIManager> 
				.GetInstance().GetWindow<HKUIMercenSwitchWindow>(HKUIDefine.WindowType.MercenSwitchWindow);
            if (_view != null &&_view.IsOpen)
            {
                _view.UpdateCurrentHp();
            }
        }
        return result;
    }

    public override void SpriteInjured(HKAttackParams _attackParams)
    {
        base.SpriteInjured(_attackParams);
        // Boss mercenaries also update the boss HP bar.
        if (power == HKSpriteDefine.HKSpritePower.Boss)
        {
            HKBossNameHpWindow.BossHpChange(this);
        }
    }

    public override bool InjuredDam(HKDamage.DamHandle _dam)
    {
        return base.InjuredDam(_dam);
    }

    /// <summary>
    /// Bosses are removed from the sprite manager and skip the base handling. A mercenary whose
    /// owner is not the hero, including one with no owner, gets only the base handling. The rest of
    /// the method deals with the hero's mercenary.
    /// </summary>
    public override void DeadActionEnd()
    {
        if (power == HKSpriteDefine.HKSpritePower.Boss)
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(localId,true);
            return;
        }

        if (MyPlayerL is HKHeroL)
        {
            // The server is told only for networked mercenaries, but the death tip shows either
            // way.
            if (m_netMercen)
                HKRequestManager.getInstance().reqMercenLDeadInInstace(serverID);
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("你的佣兵已死亡", false);
        }
        else
        {
            base.DeadActionEnd();
            return;
        }

        // Recording the id first keeps this mercenary out of the replacement search below.
        HKGuanQiaPlay.Instance.DeadMercenIds.Add(serverID);
        HKDebug.Log("刷新佣兵，添加入死亡列表：" + serverID, "g", HKDebug.HKDEBUG);
        HKMercenL _hkMercenTmp = null;

        // Takes the first entry whose base data exists and whose id is not on the dead list, and
        // makes one spawn attempt before stopping.
        foreach (var mercenTmp in HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Values)
        {
            HKMercenBaseData mercenData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(mercenTmp);

            // An entry with missing base data is skipped and the next entry is tried.
            if (mercenData == null)
            {
                continue;
            }

            if (HKGuanQiaPlay.Instance.DeadMercenIds.Contains(mercenData.id))
                continue;

            if (HKApplicationEvent.IsInMultiPVEScene())
            {
                // In multi-PVE scenes the world boss manager adds the mercenary, and _hkMercenTmp
                // stays null.
                HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().AddMyMercenL();
                break;
            }
            else
            {
                // Spawns at the first of the positions found around the hero, so that list must
                // not be empty. The new mercenary is then shifted two units back along its facing
                // and its AI is started.
                List<Vector3> mercenPos = HKFindTools.GetPosInRangeBySpriteMove(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position, 5f, 2f);
                _hkMercenTmp = HKSingletonMonoBehaviour<HKSpriteManager>
                    .GetInstance().AddMercenEnterMap(HKSingletonMonoBehaviour<HKSpriteManager>
                    .GetInstance().Hero, mercenData, mercenPos[0], Vector3.zero/*出生朝向*/, mercenData);

                if (_hkMercenTmp == null)
                {
                    HKDebug.Error(" 佣兵添加错误", HKDebug.HKDEBUG);
                    // A failed spawn returns here, before this mercenary is removed, destroyed or
                    // passed to the base handling.
                    return;
                }

                _hkMercenTmp.HKTransform.position = _hkMercenTmp.HKTransform.position - _hkMercenTmp.HKTransform.forward * 2;
                _hkMercenTmp.Behavior = new HKAi_Behavior(_hkMercenTmp);
                _hkMercenTmp.Behavior.Enter();
                break;
            }
        }

        // The tip shows when mercenaries exist, the dead count differs from the total, and nothing
        // was spawned above.
        if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Count > 0 &&
            HKGuanQiaPlay.Instance.DeadMercenIds.Count != HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Count
            && _hkMercenTmp == null)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(" 佣兵活力值不足60，无法出战", false);
        }

        // Removes this mercenary from its owner's table and from the other players' table before
        // destroying its object and refreshing the switch window.
        if (null != MyPlayerL)
        {
            MyPlayerL.mercenLs.Remove(this.localId);
        }
        if (null != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().OthermerMercenLs &&
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().OthermerMercenLs.ContainsKey(localId))
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().OthermerMercenLs.Remove(localId);
        }
        GameObject.Destroy(this.gameObject);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.MercenSwitchWindow);
        base.DeadActionEnd();
    }
    public override void SafeRecoverEvent()
    {
        base.SafeRecoverEvent();
        Idle();
        // Re-enables the CharacterController, despawns the halo effect child and removes any
        // HKMercenFollowPlayer, so a recovered object carries no follow component or halo forward.
        CharacterController _trueCC = HKTransform.GetComponent<CharacterController>();
        if (null != _trueCC)
        {
            _trueCC.enabled = true;
        }
        GameObject _haloOdj = Tags.FindFirtChildWithTag(HKTransform.gameObject, HKTags.TAG_FX_MERCEN_HALO);
        if (null != _haloOdj)
        {
            HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(_haloOdj);
        }
        HKMercenFollowPlayer _follow = HKTransform.GetComponent<HKMercenFollowPlayer>();
        if (null != _follow)
        {
            GameObject.Destroy(_follow);
        }
        HKDebug.Log("佣兵回收", "g", HKDebug.HKDEBUG);
    }

    public override void Update()
    {
        // Gravity is applied before the move step, and the AI behaviour runs after movement each
        // frame.
        base.Update();
        if (null != moveControl)
        {
            if (isGravity)
            {
                moveControl.UpdateGravity();
            }
            moveControl.MoveControllerUpdate();
        }

        if (Behavior != null)
        {
            Behavior.Process();
        }
    }

    private void OnDestroy()
    {
        HKDebug.Log("佣兵被删了", "g", HKDebug.HKDEBUG);
    }

    public enum BehaviorType
    {
        主动攻击,
        被动攻击,
    }
}
