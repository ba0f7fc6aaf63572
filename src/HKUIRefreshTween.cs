/*
 * Each time the object is enabled, every UITweener on it restarts from its beginning and plays
 * forward.
 */
using UnityEngine;

public class HKUIRefreshTween : MonoBehaviour {

    void OnEnable () 
    {
        UITweener[] Tweeners = this.gameObject.GetComponents<UITweener>();
        foreach (UITweener Tweener in Tweeners)
        {
            Tweener.ResetToBeginning();
            Tweener.PlayForward();
        }
	}
	
}
