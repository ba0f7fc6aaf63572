/*
 * Hooks the hero's animator states to gameplay side effects. RegisterAnimatorEvent first runs the
 * base registrations, then uses the `states` lookup, keyed by full state path or by an array of
 * names, to chain callbacks for entering a state, leaving it, leaving to a specific state, named
 * animation events, and state start. Running sets camera damping, and its footsteps play sound and
 * dust only for the local hero. Leaving run or attacks toward idle resends movement points. In
 * multi-player PVP, positions are reported to the server. The Show state uses showKeyFrameIndex to
 * count its key-frame events and pick a shake.
 */
using UnityEngine;

public class HKHeroAR : HKPlayerAR
{
    /// <summary>
    /// Counts attack_key_frame events within one playthrough of the Show state; reset to 0 by that
    /// state's Start callback.
    /// </summary>
    private int showKeyFrameIndex;
    public override void RegisterAnimatorEvent()
    {
		base.RegisterAnimatorEvent();

        // Either recovery path back to idle, from a single hit or from getting up, reports the
        // landing position, since knockback may have moved the hero.
        states["Base Layer.STATE_IDLE.idle"].TransitionInFrom("Base Layer.STATE_INJURED.hit_01", delegate ()
        {
            SendPosToServer();
        }).TransitionInFrom("Base Layer.STATE_INJURED.getup", delegate ()
        {
            SendPosToServer();
        });

        //跑步的代码
        states["Base Layer.STATE_RUN.run"].TransitionIn(delegate(int nameHash)
        {
            // Running uses height damping 15, while attacks set 5, so the camera height follows
            // differently in each state.
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ModifyHeightDamping(15f);

        }).TransitionOut(delegate()
        {

        }).On("footstep_left", delegate(int a)
        {
            // The same animator registration can serve sprites other than the local hero, so
            // footstep audio and dust are limited to the hero.
            if (this.spriteL == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                HKAudio.Play("Soun_Run_Foot_Loop_1-5", 0.6f);

                HKEffectDataBase effectInfo = new HKEffectDataBase() { path = "FX/CH/COM/FX_CH_Com_RunDust" , IsRelativelyCoordinate=true };
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectInfo, this.spriteL.gameObject);
            }
        }).On("footstep_right", delegate(int a)
        {
            if (this.spriteL == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                HKAudio.Play("Soun_Run_Foot_Loop_1-5", 0.6f);

                HKEffectDataBase effectInfo = new HKEffectDataBase() { path = "FX/CH/COM/FX_CH_Com_RunDust", IsRelativelyCoordinate = true };
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectInfo, this.spriteL.gameObject);
            }
        }).TransitionOutTo("Base Layer.STATE_IDLE.idle", delegate()
        {
            // moveControl may be absent, so leaving run for idle or stand only sends a point when
            // one exists.
            if (null != this.spriteL.moveControl)
            {
                this.spriteL.moveControl.idleSendPoint();
            }
        }).TransitionOutTo("Base Layer.STATE_IDLE.stand", delegate()
        {
            if (null != this.spriteL.moveControl)
            {
                this.spriteL.moveControl.idleSendPoint();
            }
        });
        


        //受伤下落
        states["Base Layer.STATE_INJURED.hitdown"].On("hitDownKeyFrame", delegate(int _i){
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.18f, 0.2f, 0.18f, 0.1f);
        });

        // 攻击时升高
        states[this.attackNames.ToArray()].TransitionIn(delegate(int nameHash)
        {
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ModifyHeightDamping(5f);

        }).TransitionOut(delegate()
        {

        }).On("attack_start", delegate(int a)
        {

        }).On("attack_end", delegate(int a)
        {

        }).TransitionOutTo("Base Layer.STATE_RUN.run", delegate()
        {
             // The names passed here lack the "Base Layer." prefix and are only used in the log
             // line.
             TransoutToRunOrIdle("STATE_RUN.run");
        }).TransitionOutTo("Base Layer.STATE_IDLE.idle", delegate()
        {
            TransoutToRunOrIdle("STATE_IDLE.idle");
        });

        //释放技能的时候
        states["Base Layer.STATE_SHOW.Show"].On("attack_key_frame", delegate(int i){
            // Index 0 shakes hard for Assassin occupation and lightly otherwise; 1 to 3 each have
            // fixed shakes, and from the fifth event on, nothing shakes although the counter keeps
            // rising. Example: the third key frame sees index 2 and shakes with 0.1 on all four
            // values.
            switch (this.showKeyFrameIndex)
            {
                case 0:
                    HKSpriteDefine.HKPlayerState state = (HKSpriteDefine.HKPlayerState)this.spriteL.Data.occupation;
                    if (state == HKSpriteDefine.HKPlayerState.Assassin)
                    {
                        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.2f, 0.3f, 0.2f, 0.25f);
                    }
                    else
                    {
                        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.05f, 0.08f, 0.08f, 0.08f);
                    }

                    break;
                case 1:
                    HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.08f, 0.08f, 0.08f, 0.08f);
                    break;
                case 2:
                    HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.1f, 0.1f, 0.1f, 0.1f);
                    break;
                case 3:
                    HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ScreenShake(0.2f, 0.3f, 0.2f, 0.25f);
                    break;
            }
            showKeyFrameIndex++;
        }).Start(delegate(){
            showKeyFrameIndex = 0;
        });
 
    }

    public void SendPosToServer()
    {
        // Position reports are only sent in multi-player PVP; elsewhere this method does nothing.
        if (CommonTools.IsInMorePVP())
        {
            HKRequestManager.getInstance().reqPointInfo(4, this.spriteL.HKTransform.position, this.spriteL.HKTransform.localEulerAngles.y, false, this.spriteL.HKTransform.forward);
            HKDebug.Log("发送击退的的位置信息 =" + this.spriteL.HKTransform.position, "g", "HKDEBUG");
        }
    }

    /// <summary>
    /// 从idle或者run过度出去后（比如说移动技能），需要重置下最后发送的位置信息，因为强制所有移动信息都由服务器下发。
    /// </summary>
    /// <param name="_transoutActionName">Outactioname.</param>
    public void TransoutToRunOrIdle(string _transoutActionName)
    {
        if (CommonTools.IsInMorePVP())
        {
            HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            // Only the local hero's own animator resets its last sent point; other players'
            // instances skip it.
            if (hero.LocalId == this.spriteL.LocalId)
            {
                HKDebug.Log("切换到了跑步或者待机 = " + _transoutActionName, "g", "HKDEBUG");
                hero.moveControl.idleSendPointForSkill();
            }
        }
    }
}
