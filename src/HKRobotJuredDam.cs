using UnityEngine;

/// <summary>
/// 机器人受伤害函数重写
/// </summary>
public class HKRobotJuredDam : HKPlayerL {

	/// <summary>
	/// 需要被减扣的角色
	/// </summary>
	public HKPlayerL palyerTarget = null;

	/// <summary>
	/// 负责受到伤害
	/// </summary>
	/// <returns><c>true</c>, if injured dam was powered, <c>false</c> otherwise.</returns>
	/// <param name="_attackParams">Attack parameters.</param>
	public override bool InjuredDam (HKAttackParams _attackParams)
	{
		// The robot never loses HP here; in multi-player PVP it only shows the damage numbers, and
		// it always reports the hit as taken.
		if (data != null)
		{
			if(CommonTools.IsInMorePVP())
            {
				HKDebug.Log("模拟伤害");
                ShowDamInfo(_attackParams.dam);
            }
        }
		return true;
	}
}
