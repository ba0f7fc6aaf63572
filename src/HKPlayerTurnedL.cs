using UnityEngine;

public class HKPlayerTurnedL : HKPlayerL {

	public override void Init (HKSpriteData _spriteData, string _localId)
	{
		base.Init (_spriteData, _localId);

		//在各种竞技模式下 都变为阵营
		if(HKApplicationEvent.IsInMultiPVEScene())
		{
			// In multiplayer PVE scenes the transformed player is set to the friendly side.
			this.power = HKSpriteDefine.HKSpritePower.Friendly;
		}
	}

	/// <summary>
	/// 受伤效果
	/// </summary>
	/// <param name="_attackParams">attack parameters.</param>
	public override void InjuredAction (HKAttackParams _attackParams)
	{
	}

	/// <summary>
	/// 硬直  眩晕
	/// </summary>
	public override void Stun ()
	{
	}

	/// <summary>
	/// 硬直结束
	/// </summary>
	public override void StunEnd ()
	{
	}
	
	/// <summary>
	/// 变回人状态    人类状态
	/// </summary>
	public override void ResumeHuman ()
	{
		base.ResumeHuman ();
		//恢复满血
		if(null != humanPlayerL)
		{
			// Max HP is only restored when a human form exists to return to.
			this.data.hp = this.data.hp_max;
		}
	}


	/// <summary>
	/// 死亡回调
	/// </summary>
	public override void Dead ()
	{
		// With a human form, death reverts to it at full HP; without one, the normal death runs.
		if (humanPlayerL != null)
		{
			ResumeHuman ();
		}
		else
		{
			base.Dead ();
		}
	}

	public override HKBuffL AddBuff (int _buffId, int _buffLevel, int hurtNum = 0, HKSpriteL _caster = null, HKSpriteBuff.AddBuffEvent _buffEvent = null)
	{
		return null;
	}
}
