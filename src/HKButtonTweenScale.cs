/*
 * Plays scale tweens as press feedback, starting them from whatever scale the object has when it
 * is enabled.
 */
using UnityEngine;


public class HKButtonTweenScale : MonoBehaviour {
    public bool enable = true;
    public TweenScale[] tweens;
	void OnEnable(){
        foreach (TweenScale tween in tweens)
        {
            tween.from = this.transform.localScale; 
        }
	}
	void OnPress(bool isPress){
        if (isPress)
        {
            if (!enable)
            {
                return;
            }
            foreach (TweenScale tween in tweens)
            {
          
                tween.ResetToBeginning();
                ///正向播放
                tween.PlayForward();
            }
        }
        else
        {
            // Release always plays in reverse, even when enable is false, so tweens started
            // earlier still shrink back.
            foreach (TweenScale tween in tweens)
            {
                tween.PlayReverse();

            }
        }
        
	}
}
