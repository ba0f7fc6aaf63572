/*
 * Drives a trap's look and sound: Init fills in a missing animator from the same object, InitTrap
 * switches the object to the highlight shader, PlayTrap plays the play animation, restores the
 * default shader and plays audio, and StopTrap plays the stop animation and audio. An empty
 * animation or audio name skips that step.
 */
using UnityEngine;
using static HKShaderDefine;

public class Trap_Com_Controller : HKTrapBase
{
    public Animator animator;

    public string PlayAnimation;
    public string PlayAudio;
    public string StopAnimation;
    public string StopAdio;

    public ParticleSystem InitParticleSystem;
    public ParticleSystem PlayParticleSystem;

    public override void Init(TrapConfig _config)
    {
        // base.Init runs first, so an auto-play Excuted starts before the animator lookup below.
        base.Init(_config);
        if (animator == null)
            animator = GetComponent<Animator>();
    }

    public override void InitTrap()
    {
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(gameObject, HKShaderType.Hightlight, -1);
        base.InitTrap();
    }

    public override void PlayTrap()
    {
        if (animator != null && !string.IsNullOrEmpty(PlayAnimation))
        {
            animator.Play(PlayAnimation);
        }

        // The shader is restored whatever the animation name is, which undoes the highlight set in
        // InitTrap.
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(gameObject);

        if (!string.IsNullOrEmpty(PlayAudio))
        {
            HKAudio.Play(PlayAudio);
        }

        base.PlayTrap();
    }
    public override void StopTrap()
    {
        if (animator != null && !string.IsNullOrEmpty(StopAnimation))
        {
            animator.Play(StopAnimation);
        }

        if (!string.IsNullOrEmpty(StopAdio))
        {
            HKAudio.Play(StopAdio);
        }

        base.StopTrap();
    }
}
