/*
 * Drives a plot NPC sprite each frame after the base update: gravity when isGravity is set, then
 * movement, then its behaviour.
 */
using UnityEngine;

/// <summary>
/// npc功能层
/// </summary>
public class HKPlotNpcL : HKSpriteL {

	#region HKSpriteL

	/// <summary>
	/// 刷新
	/// </summary>
	public override void Update ()
	{
		
		base.Update ();
        
		if (moveControl != null)
		{
            if(isGravity)
            moveControl.UpdateGravity();
           
			moveControl.MoveControllerUpdate ();
		}
		
		if (Behavior != null)
		{
			Behavior.Process ();
		}
	}

	/// <summary>
	/// 死亡
	/// </summary>
	public override void Dead ()
	{
		// Marks the sprite dead first, then clears the current spell and all buffs, plays the
		// death action and adds the Dead action-disable state.
		IsSpriteDead = true;
		HKDebug.Log ("id : " + localId + "_死亡");
		if (this.currentSpellDataL != null)
		{
			CurrentSpellDataL = null;
		}
		//移除所有Buff
		if(spriteBuff != null)
		{
			spriteBuff.RemoveAllBuff ();
		}
		//播放死亡动作
		if (ActionPlayAction != null)
	    {
		    ActionPlayAction.DeadAction();
	    }

        //添加动作屏蔽状态
        AddDisableAction(HKSpriteStateDisableActionDefine.Dead);
	}

	#endregion
}
