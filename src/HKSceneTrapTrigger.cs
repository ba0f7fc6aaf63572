/*
 * Plays the configured parameter units one after another, one per Play call, and wraps back to the
 * first. A unit with DelayDestory above zero also schedules this object's destruction.
 */
using UnityEngine;

public class HKSceneTrapTrigger : HKSceneTrapBase {
    int currentIndex = 0;

    public override void Play() {
        if (MSceneTrapParamUnits.Count == 0) {
            return;
        }
        // The index is wrapped here rather than after the increment. If the unit list shrinks
        // between calls, this keeps the next access in range.
        if (currentIndex >= MSceneTrapParamUnits.Count) {
            currentIndex = 0;
        }
        PlayUnit(MSceneTrapParamUnits[currentIndex]);
        if (MSceneTrapParamUnits[currentIndex].DelayDestory>0) {
            Delay(()=> {
                GameObject.Destroy(gameObject);
            },MSceneTrapParamUnits[currentIndex].DelayDestory);
        }
        currentIndex++;
        base.Play();
    }



}
