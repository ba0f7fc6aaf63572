/*
 * Holds two door-style triggers. HKSceneTrap_BoorTrigger switches between open and close audio,
 * effect and animation on each Play, starting with open. Neither class calls base.Play.
 */
using UnityEngine;


public class HKSceneTrap_BoorTrigger : HKSceneTrapTrigger
{
    public AudioUnit OpenAudioUnits;
    public EffectUnit OpenEffectUnit;
    public AnimationUnit OpenAnimationUnit;
    public AudioUnit CloseAudioUnit;
    public EffectUnit CloseEffectUnit;
    public AnimationUnit CloseAnimationUnit;
    
    bool isOpen;
    public override void Play() {
        if (isOpen )
        {
            PlayAudio(CloseAudioUnit);
            PlayEffect(CloseEffectUnit);
            PlayAnimation(CloseAnimationUnit);
        }
        else
        {
            PlayAudio(OpenAudioUnits);
            PlayEffect(OpenEffectUnit);
            PlayAnimation(OpenAnimationUnit);
        }
        // The state flips after playing, so calls go open, close, open and so on.
        isOpen = !isOpen;
    }



}

public class HKSceneTrap_C1S3_Door : HKSceneTrapTrigger
{
    int currentIndex = 0;
    public override void Play() {
        // Units 0 to 3 play on the first four calls. From the fifth call on, units 4 and 5 play
        // together and child particle objects are destroyed. The counter no longer advances after
        // that, so this branch repeats on each later call, and at least six units are required.
        if (currentIndex == 4) {
            PlayUnit(MSceneTrapParamUnits[4]);
            PlayUnit(MSceneTrapParamUnits[5]);
            // Only direct children are checked, and each child with a ParticleSystem is destroyed.
            foreach (Transform child in transform) {
                if (child == null) {
                    continue;
                }
                if (child.GetComponent<ParticleSystem>() != null) {
                    GameObject.Destroy(child.gameObject);
                }
            }

            return;
        }
        else if (currentIndex == 0) {
            PlayUnit(MSceneTrapParamUnits[0]);
        } else {
            PlayUnit(MSceneTrapParamUnits[currentIndex]);
        }
        currentIndex++;
    }
}
