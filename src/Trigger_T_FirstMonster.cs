/*
 * Plays a close-up on a monster. It hides the joystick, fight and transform windows, bans sprite
 * UI, hides health bars and names, freezes mercenaries, and glides the main camera to a pose
 * parsed from the parameters. After a delay it opens a titled focus window, and after glide plus
 * hold time it restores the camera, UI and mercenaries unless told to keep focus. Skip sets a flag
 * that a timer polls to cut the shot short. Parameters are: 0 glide seconds, 1 hold seconds, 2
 * title type, 3 title text, 4 position, 5 rotation, 6 optional title delay, 7 optional keep-focus
 * flag.
 */
using System;
using UnityEngine;

public class Trigger_T_FirstMonster : NewTriggerBase
{
    /// <summary>
    /// Cleared to null when the tween finishes or when a skip is handled.
    /// </summary>
    public static Trigger_T_FirstMonster currentFirstMonster;
    /// <summary>
    /// Set by Skip. Both the polling timer and the final restore read it.
    /// </summary>
    private bool isSkip = false;
    private string Name = "第一次怪物出现特写";
    /// <summary>
    /// Handle for the skip poll. It is cancelled when the tween finishes or when a skip is handled.
    /// </summary>
    private readonly vp_Timer.Handle timer = new vp_Timer.Handle();

    public Trigger_T_FirstMonster()
    {
    }
    public override string GetName()
    {
        return Name;
    }

    public override void Executed(GameObject target, Action<bool> callback)
    {
        // With exactly seven parameters, the keep-focus flag is appended as false so that
        // Params[7] exists for the later bool.Parse. This appends to the Params list itself.
        if (Params.Count==7)
        {
            Params.Add(false.ToString());
        }

        // Temporary pose holder for the tween target; destroyed in the delayed restore.
        GameObject targetTransform = null;
        targetTransform = new GameObject();
        targetTransform.transform.position = HKTranslateTools.StringToVector3(Params[4]);
        targetTransform.transform.rotation = HKTranslateTools.StringToQuaternion(Params[5]);

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BianShenControlWindow);	        
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan = true;
        HKAudio.Play("Sound_UI_Dangrous", 0.6f);
        bool oldXueTiao = HKCommondSetting.IsHideXueTiao;
        HKCommondSetting.IsHideXueTiao = true;
        HKCommondSetting.IsHidePlayerName = true;
        //使佣兵静止
        foreach (HKMercenL item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Values)
        {
            item.Behavior.Enable = false;
            item.Idle();
        }
		// The title delay defaults to 1 s. Params[6] overrides it only if it is present and
		// parseable, so "2.5" gives 2.5 s.
		float delayTime = 1f;
		float parsedDelay;
		if (Params.Count > 6 && float.TryParse(Params[6], out parsedDelay))
			delayTime = parsedDelay;
        
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(delayTime, delegate()
		{
			GameObject camerafocus = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.CameraFocus, false);
			HKUIFocusWindow script = camerafocus.GetComponent<HKUIFocusWindow>();
			// Params[2] must name a TitleType member exactly, or Enum.Parse throws.
			script.SetName((HKUIFocusWindow.TitleType)Enum.Parse(typeof(HKUIFocusWindow.TitleType), Params[2]), Params[3]);
		});
      
        GameObject camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject();
        // Smooth follow is switched off so that it does not move the camera while the tween drives
        // it.
        camera.GetComponent<HKSmoothFollow>().enabled = false;

        TweenTransform tween = camera.AddComponent<TweenTransform>();
        tween.from = camera.transform;
        tween.to = targetTransform.transform;

		tween.style = UITweener.Style.Once;
		tween.duration = float.Parse(Params[0]);
		tween.steeperCurves = false;
		// The tween samples the curve over 0..1 whatever the duration, so it ends at 1.
		tween.animationCurve = new AnimationCurve();
		tween.animationCurve.AddKey(new Keyframe(0,0));
		tween.animationCurve.AddKey(new Keyframe(1,1));

        // On finish, the tween component is removed and the skip poll stops. After that, Skip no
        // longer touches the camera, but the final restore still reads the flag.
        EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(delegate()
        {
            currentFirstMonster = null;
            GameObject.Destroy(tween);
            timer.Cancel();
        }));
        tween.Play();
        HKAudio.Play("Sound_SceneFx_WindPass_1", 1);

        // Polls the skip flag at a 0.5 s interval starting at once. It stops only when the handle
        // is cancelled.
        vp_Timer.In( 0, delegate ()
        {
            if (isSkip)
            {
                currentFirstMonster = null;
                GameObject.Destroy(tween);
                camera.GetComponent<HKSmoothFollow>().enabled = true;
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel,false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton,false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CameraFocus);
                timer.Cancel();
            }
        }, -1, 0.5f, timer);

        // Restore fires after glide time plus hold time, e.g. Params[0]=2 and Params[1]=3 give 5
        // s; after a skip it only releases the pose holder, the mercenaries and the UI ban.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(float.Parse(Params[0])+ float.Parse(Params[1]), delegate()
        {
            if (isSkip)
            {
                foreach (HKMercenL item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Values)
                {
                    item.Behavior.Enable = true;
                }
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan = false;
                GameObject.Destroy(targetTransform);
                return;
            }
            camera.GetComponent<HKSmoothFollow>().enabled = true;
            // Needs an eighth parameter that parses as True or False. The padding at the start
            // supplies it only when exactly seven were given.
            bool keepFocus = bool.Parse(Params[7]);
            if ( keepFocus == false)
            {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel,false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CameraFocus);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton,false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow,false);

                foreach (HKMercenL item in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Values)
                {
                    item.Behavior.Enable = true;
                }
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().SpriteUIBan = false;
                HKCommondSetting.IsHideXueTiao = oldXueTiao;
                HKCommondSetting.IsHidePlayerName = oldXueTiao;
            }
            else
            {
                // Keeping focus reopens the focus window and clears its name. Controls stay
                // hidden, mercenaries stay frozen and the sprite UI ban stays on.
                GameObject camerafocus = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.CameraFocus, false);
                HKUIFocusWindow script = camerafocus.GetComponent<HKUIFocusWindow>();
                script.ClearName();
            }
            GameObject.Destroy(targetTransform);

        });
        // The base call runs right after scheduling, not when the shot ends.
        base.Executed(target, callback);
    }
    /// <summary>
    /// Only sets the flag. Its effects appear at the next poll or at the final restore.
    /// </summary>
    public void Skip()
    {
        isSkip = true;
    }
}
