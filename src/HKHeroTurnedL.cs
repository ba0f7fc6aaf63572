using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 有变身功能英雄层
/// </summary>
public class HKHeroTurnedL : HKHeroL {


	public HKHeroTurnedL.MyState currentState;

	public enum MyState
	{
		Lv1,
		Lv2,
	}

	List<ParticleSystem> tuoweiEffectList = new List<ParticleSystem> ();

	#region HKSpriteL

	public override void Init (HKSpriteData _spriteData, string _localId)
	{
		base.Init (_spriteData, _localId);
		// Every init starts the transformed hero back at stage one.
		currentState = MyState.Lv1;
		cameraAnchor = HKFindTools.GetControlInChildren (HKTransform, "CameraAnchor");
		tuoweiEffectList.Clear ();
		DefaultAttackDistance = 5.0f;

		if(playerState == HKSpriteDefine.HKPlayerState.Light)
		{
			// In the Light state a repeating timer heals a fraction of max HP; addHPTimerHandle
			// lets OnDestroy cancel it.
			vp_Timer.In(2f, delegate(object obj)
			{
				this.AddSpriteHP((int)((int)(this.Data.hp_max) * HKGameParam.lightStateHoldAddHPValue));
				Log("正在加血");
			},null,-1,HKGameParam.lightStateHoldAddHPInterval,addHPTimerHandle);
		}
	}

	vp_Timer.Handle addHPTimerHandle = new vp_Timer.Handle();


	/// <summary>
	/// 受伤动作
	/// </summary>
	/// <param name="_attackParams">Attack parameters.</param>
	public override void InjuredAction (HKAttackParams _attackParams)
	{

	}

	/// <summary>
	/// 硬直 的时候
	/// </summary>
	public override void Stun ()
	{
		//保持空 因为现有的模式  会匹配当前动作
	}

	public override void StunEnd ()
	{
		//防止 死亡动作清零
	}

	/// <summary>
	/// 死亡
	/// </summary>
	public override void Dead ()
	{
		string sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
		// In dungeon and PVE ladder scenes death reverts to the human form and kills that human;
		// elsewhere the hero survives at 1 HP in stage two.
		if(sceneName == "HKScene_Dungeon" || sceneName == "HKScene_PveTianTi")
		{
			ResumeHuman();

			if(null != humanPlayerL)
			{
				this.humanPlayerL.Dead();
			}
		}
		else
		{
			data.hp = 1;
			ToLv2();
		}
	}

	/// <summary>
	/// 英雄切换状态LV1
	/// </summary>
	public void ToLv1 ()
	{
		currentState = HKHeroTurnedL.MyState.Lv1;
		HKDebug.LogOrange (Data.m_name_i18n + "进入变身1段");
	}

	/// <summary>
	/// 英雄切换状态LV2
	/// </summary>
	public void ToLv2 ()
	{
		HKDebug.Log(Data.m_name_i18n + "进入变身2段");
		HKUIBianShenControlWindow.ToStateLv2();

		// Entering stage two always leaves at least 1 HP.
		if (Data.hp <= 0)
		{
			data.hp = 1;
		}

		currentState = HKHeroTurnedL.MyState.Lv2;
	}

	/// <summary>
	/// 受伤
	/// </summary>
	/// <param name="_attackParams">Attack parameters.</param>
	public override void SpriteInjured (HKAttackParams _attackParams)
	{
		// Stage two ignores all hit damage.
		if (currentState == HKHeroTurnedL.MyState.Lv2)
		{
			return;
		}
		base.SpriteInjured (_attackParams);
	}

	/// <summary>
	/// 受伤效果在这个英雄上放弃
	/// </summary>
	/// <param name="_attackParasm">Attack target.</param>
	public override void InjuredEffect (HKAttackParams _attackParasm)
	{
		//重写全部的受伤效果 一律不显示行为
	}

	/// <summary>
	/// Buff受伤
	/// </summary>
	/// <param name="_buff">Buff.</param>
	/// <param name="_dam">Damage.</param>
	public override void SpriteBuffInjured (HKBuffL _buff, int _dam)
	{
		base.SpriteBuffInjured (_buff, _dam);
	}

	/// <summary>
	/// 负责受到伤害
	/// </summary>
	/// <returns><c>true</c>, if injured dam was powered, <c>false</c> otherwise.</returns>
	/// <param name="_attackParams">Attack parameters.</param>
	public override bool InjuredDam (HKAttackParams _attackParams)
	{
		//if the fire type.

		if(playerState == HKSpriteDefine.HKPlayerState.Fire)
		{
			// The Fire state reduces damage by fireStateAddDef; for example, 100 damage with 0.3
			// becomes 70.
			_attackParams.dam.damNum = (int)(_attackParams.dam.damNum*(1.0f - HKGameParam.fireStateAddDef));
		}

		// Damage is clamped to at least 1, so a full reduction still costs HP.
		if (_attackParams.dam.damNum < 1)
		{
			_attackParams.dam.damNum = 1;
		}

		return base.InjuredDam (_attackParams);
	}
	
	/// <summary>
	/// 施法释放技能重写(以便控制动作切换)
	/// </summary>
	/// <param name="_spellId">Spell identifier.</param>
	public override void RushPlaySpell (int _spellId, float _transition = 0)
	{
		base.RushPlaySpell (_spellId, _transition);
	}

	/// <summary>
	/// Idle站立动作
	/// </summary>
	public override void Idle ()
	{
		base.Idle ();
	}

	/// <summary>
	/// 跑动动作
	/// </summary>
	public override void Run ()
	{
		base.Run ();
	}

	public override HKBuffL AddBuff (int _buffId, int _buffLevel, int hurtNum = 0, HKSpriteL _caster = null, HKSpriteBuff.AddBuffEvent _buffEvent = null)
	{
		// Returning null blocks every buff from being applied to this form.
		return null;
	}

	#endregion HKSpriteL


	#region Private

	public void EffectShowOrHide (bool _on)
	{
	}

	#endregion
	
	#region MonoBehaviour
	
	
	/// <summary>
	/// Cancels the Light heal timer so it does not keep firing after the object is destroyed.
	/// </summary>
	public void OnDestroy()
	{
		if(addHPTimerHandle != null)
		{
			addHPTimerHandle.Cancel();
		}
	}
	
	#endregion MonoBehaviour
}
