/*
 * Connects a sprite's Animator to its HKSpriteL logic. On Start, Init first registers fields bound
 * to animator parameters, then callbacks on named animator states; subclasses extend these by
 * overriding RegisterAnimatorEvent and calling the base first. The callbacks reset pose and spell
 * on idle and run, play birth effects, and start and end death. They also add and remove hit-down
 * and stun action blocks and route attack animation events to the current spell through
 * NotificedSpellAction. spriteL, set through SpriteL, is shared by every callback, and most of
 * them check it for null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 精灵动画状态机 
/// </summary>

[RequireComponent(typeof(Animator))]
public class HKSpriteAR : MecanimBehaviour
{
	/// <summary>
	/// Associated with P_RUN_BOOL in RegisterVar; entering stand or idle clears it.
	/// </summary>
	protected bool isRun;
	public bool IsRun{get{return isRun;}set{isRun = value;}}

	protected bool isFightState;
	public bool IsFightState{get{return isFightState;}set{isFightState = value;}}

	protected HKSpriteL spriteL;
	public HKSpriteL SpriteL{get{return spriteL;}set{spriteL = value;}}

	protected bool IsGetUp;
	public bool GetUp{get{return IsGetUp;}set{IsGetUp = value;}}

	/// <summary>
	/// Full state paths of the attack states, filled in RegisterAnimatorEvent and used to register
	/// one shared set of attack callbacks.
	/// </summary>
	protected List<string> attackNames = new List<string>();

	#region 初始化

	// Use this for initialization
	private void Start ()
	{
		Init();
	}

	public virtual void Init()
	{
		// Sets up parameter bindings first, then state callbacks; a subclass can override either
		// step.
		RegisterVar();
		RegisterAnimatorEvent();
	}
	
	public virtual void RegisterVar()
	{      
  	    // Each entry associates the field read by the lambda with an animator parameter name.
  	    states[() => isRun] = "P_RUN_BOOL";
		states[() =>isFightState] = "P_FIGHT_BOOL";
		states[() =>IsGetUp] = "P_GETUP_TRI";
	}

	public virtual void SetAREventsRunenable(bool _enable)
	{
		// Without a machine the flag is not stored, and GetAREventRunenable then reports true.
		if (null != machine)
		{
			machine.isRunEnable = _enable;
		}
	}

	public bool GetAREventRunenable()
	{
		if (null != machine)
		{
			return machine.isRunEnable;
		}
		return true;
	}

	
	public virtual void RegisterAnimatorEvent()
 	{
		#region 站立

		// Entering stand clears any spell and tilt and marks the sprite as not running.
		states["Base Layer.STATE_IDLE.stand"].TransitionIn(nameHash =>
		{
			ResetPosLogic();
			isRun = false;
		});

		#endregion

		#region 奔跑

		// All run variants share one entry callback; only ResetPosLogic runs, and isRun is left
		// unchanged.
		states[
			"Base Layer.STATE_RUN.run",
			"Base Layer.STATE_RUN.run_back",
			"Base Layer.STATE_RUN.run_left",
			"Base Layer.STATE_RUN.run_right",
			"Base Layer.STATE_RUN.walk"]
			.TransitionIn(nameHash =>
			{
				ResetPosLogic();
			})
			.TransitionOut(() =>
			{
			});

		#endregion

		states[
			"Base Layer.STATE_IDLE.idle",

			"Base Layer.STATE_IDLE.idle_other"]
			.TransitionIn(nameHash =>
			{
				ResetPosLogic();
				isRun = false;
			});

        #region 出生

		// 出生
		states["Base Layer.STATE_BIRTH.birth"].TransitionIn(nameHash=>
		{
			// Entry shows the mesh, clears isBirthEnd, and starts the birth effect and sound.
			if (null != spriteL)
			{
				HKDebug.Log("出生开始");
				
				spriteL.ShowOrHideByMeshRender(true);
				
				if (null != spriteL)
				{
					spriteL.isBirthEnd = false;
					spriteL.BirthEffect();
					spriteL.BirthAudio();
				}
			}
		}).TransitionOut(()=>
		{
			if (spriteL != null)
			{
                spriteL.BirthEnd();
			}
			
		}).On("birthEffect", _i =>
		{
		}).On("birthAudio", _i=>
		{
		}).Start(()=>
		{
			HKDebug.Log("Birth Start Event !!!");
		}).Finally(()=>
		{
			// BirthEnd is called here only while isBirthEnd is still false as set on entry, so the
			// call is skipped once something has set the flag.
			if (null != spriteL && !SpriteL.isBirthEnd)
			{
				spriteL.BirthEnd();
			}
		});
		
		#endregion

		#region 死亡
		
		// Death start fires on entry, and death end fires from the At(1, ...) callback.
		states["Base Layer.STATE_DEAD.dead"].TransitionIn(nameHash =>
                                                                      {
			                                                              if (null != spriteL)
			                                                              {
				                                                              spriteL.DeadActionStart();
			                                                              }
		                                                              }).At(1, ()=>
		                                                                    {
			                                                                    if (null != spriteL)
			                                                                    {
				                                                                    spriteL.DeadActionEnd();
			                                                                    }
		                                                                    });		                                                           
		#endregion

		#region 被击倒
		
		// Hit-down blocks the HitDown action, stops running and clears IsHitAfter; the block is
		// removed when the state is left.
		states["Base Layer.STATE_INJURED.hitdown"].TransitionIn(nameHash =>
		                                                                              {
			                                                                              if (spriteL != null)
			                                                                              {
				                                                                              spriteL.AddDisableAction(HKSpriteStateDisableActionDefine.HitDown);
				                                                                              spriteL.IsCanbeRun = false;
				                                                                              spriteL.IsHitAfter = false;
			                                                                              }
		                                                                              }).At(1, () =>
		                                                                                       {

		                                                                                       }).TransitionOut(() =>
		                                                                                                        {
    		                                                                                                        if (null != spriteL)
			                                                                                                        {
				                                                                                                        spriteL.RemoveDisableAction(HKSpriteStateDisableActionDefine.HitDown);
			                                                                                                        }
		                                                                                                        });
		
		#endregion

		#region 起身
		
		// Get-up removes the HitDown block again when it finishes, and sets IsHitAfter on entry.
		states["Base Layer.STATE_INJURED.getup"].Finally(() =>
		                                                                        {
			                                                                        if (null != spriteL)
			                                                                        {
				                                                                        spriteL.RemoveDisableAction(HKSpriteStateDisableActionDefine.HitDown);
			                                                                        }
		                                                                        }).TransitionIn(i =>
		                                                                                        {
			                                                                                        HKDebug.Log("进入起身状态!!!!");
			                                                                                        SpriteL.IsHitAfter = true;
		                                                                                        });
		
		#endregion

		
		#region 播放开技能
		
		// Prefixes each attack name with the layer so it matches the full state paths used by the
		// other states.
		for (int i = 0; i < HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES.Length; i++)
		{
			var stateName = HKAnimationDefine.HKAnimatorNames.ATTACK_NAMES[i];
			stateName = "Base Layer." + stateName;
			attackNames.Add(stateName);
		}
		// Every attack state shares the callbacks below, so the spell they act on is whatever
		// CurrentSpellDataL holds at that moment.
		states[attackNames.ToArray()].On(
			"attack_start", a =>
		                               {
			                               NotificedSpellAction("attack_start");
		                               }).On("attack_end", a =>
                                         {
                                             NotificedSpellAction("attack_end");
                                         })
		                             .On("attack_key_frame", a =>
		                                                                                     {
		                                                                                         NotificedSpellAction("attack_key_frame");
		                                                                                     })
		                             .TransitionOutTo("Base Layer.STATE_INJURED.hit_01", ()=>
		                                                                                                 {
																										SpellBreak();
		                                                                                                     HKDebug.Log("Attack Transout to hit");
		                                                                                                 })
		                             .TransitionOutTo("Base Layer.STATE_INJURED.hitdown", ()=>
		                                                                                                       {
																											   SpellBreak();
		                                                                                                           HKDebug.Log("Attack Transout to hit down");
		                                                                                                       })
		                             .TransitionIn(nameHash =>
		                                           {
			                                           // Entering a new attack first ends a spell still
			                                           // current from the previous attack, then looks up
			                                           // the spell for this state's hash. An unmapped hash
			                                           // leaves CurrentSpellDataL null, and later spell
			                                           // events for that state are ignored.
			                                           if (null != spriteL && spriteL.CurrentSpellDataL!=null)
			                                           {
				                                           NotificedSpellAction("attack_end");
			                                           }
			                                           if (null != spriteL)
			                                           {
				                                           HKSpellDataL data;
				                                           spriteL.InstalledWithActionNameHashSpells.TryGetValue(nameHash, out data);
				                                           spriteL.CurrentSpellDataL = data;
			                                           }
		                                           })
		                             .TransitionOut(()=>
		                                            {
			                                            // Leaving an attack state normally ends the current
			                                            // spell's attack.
			                                            if (null != spriteL && spriteL.CurrentSpellDataL!=null)
			                                            {
				                                            spriteL.CurrentSpellDataL.AttackEndEvent();
			                                            }
		                                            })
		                             .On("trail_start", _i =>
		                                 {

		                                 })
		                             .On("trail_end", _i=>
		                                                                        {

		                                                                        })
		                             .On("action_audio", _i=>
		                                                                        {
			                                                                        // NotificedSpellAction has no case for action_audio,
			                                                                        // so here this has no effect unless an override
			                                                                        // handles it.
			                                                                        NotificedSpellAction("action_audio");
		                                                                        })
		                             .On("resumeSpeed", _i =>
		                                                                  {
			                                                                  if (null != spriteL && spriteL.CurrentSpellDataL!=null)
			                                                                  {
				                                                                  spriteL.CurrentSpellDataL.ReadySpeedEvent(1f, false);
			                                                                  }
		                                                                  });
		#endregion

		
	    #region 被攻击

        // A normal hit stops running and clears IsHitAfter; the hitAfter animation event sets both
        // back to true, letting the sprite move again before the hit ends.
        states["Base Layer.STATE_INJURED.hit_01"].TransitionIn(_i =>
        {
			spriteL.IsCanbeRun = false;
			spriteL.IsHitAfter = false;
        }).On("hitAfter", _i =>
           {
				if (null != spriteL)
				{
					spriteL.IsCanbeRun = true;
					spriteL.IsHitAfter = true;
				}
           });

		#endregion

		#region 晕眩

		states["Base Layer.STATE_DEBUFF.stun"].TransitionIn(_i =>
		{
				
		}).TransitionOut(() =>
		{
			// Stun is only cleared here on exit; its entry callback does nothing.
			if(null!=spriteL)
			{
				spriteL.RemoveDisableAction(HKSpriteStateDisableActionDefine.Stun);
			}	
		});

		#endregion

		#endregion
	}
  
	/// <summary>
	/// Shared by the stand, idle and run entries. It clears the spell and zeroes pitch and roll but
	/// keeps yaw, so (10, 90, 5) becomes (0, 90, 0). It also allows running again and restores
	/// animator speed 1.
	/// </summary>
	private void ResetPosLogic()
	{
		if (null != spriteL)
		{
			spriteL.CurrentSpellDataL = null;
			spriteL.HKTransform.eulerAngles = new Vector3(0, spriteL.HKTransform.eulerAngles.y,0);

			spriteL.IsCanbeRun = true;
		
			if(null!=spriteL.HKAnimator)
			{
				spriteL.HKAnimator.speed = 1;
			}
		}
	}
	
	/// <summary>
	/// 技能被打断
	/// </summary>
	protected virtual void SpellBreak()
	{				
		// 强置结束当前技能，会断开技能连击
		if(spriteL.CurrentSpellDataL!=null)
		{
			spriteL.CurrentSpellDataL.AttackEndEvent();
		}
		if(spriteL.CurrentSpellDataL!=null)
		{
			spriteL.CurrentSpellDataL.StopAllAduio();
		}
		// With the reference cleared, later animation events from the interrupted attack are
		// ignored by NotificedSpellAction.
		spriteL.CurrentSpellDataL = null;
	}

	/// <summary>
	/// 通知技能动作
	/// </summary>
	/// <param name="_mask">Mask.</param>
	protected virtual void NotificedSpellAction(string _mask)
	{
        // Events arriving with no current spell, such as on an attack state with no mapped spell,
        // are dropped.
        if (spriteL.CurrentSpellDataL == null)
        {
            return;
        }

        // attack_stage sets the spell's stage directly; masks with no case are ignored.
        switch (_mask)
        {
            case "attack_start":      // 开始攻击，启动cd倒计时,处理一些显示相关的
                spriteL.CurrentSpellDataL.AttackStartEvent();
                break;

            case "attack_end":       // 结束攻击
                spriteL.CurrentSpellDataL.AttackEndEvent();
                break;

            case "attack_stage":
                spriteL.CurrentSpellDataL.AttackStage = HKSpellDefine.SpellPlayStage.AttackKeyStage;
                break;

			case "attack_key_frame":
			{
				spriteL.CurrentSpellDataL.AttackKeyFrame();
			} break;
        }
	}
}
