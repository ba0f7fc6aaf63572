/*
 * Plays animationClip once on the object's legacy Animation component after delayTime seconds,
 * through a coroutine started in Start; nothing plays if either is missing.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HKRandomPlayAnim : MonoBehaviour
{
	public AnimationClip animationClip = null;
	public float delayTime = 0;

	void Start ()
	{
		StartCoroutine(playAnimation());
	}
	
	void Update ()
	{

	}
	
	 public IEnumerator playAnimation(){
        yield return new WaitForSeconds(delayTime);
		if(null != animation && null != animationClip)
		  {
			 animation.Play(animationClip.name);  
		  }
    }
	
}
