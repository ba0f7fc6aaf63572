/*
 * Sets a UISlider either instantly or by tweening from its current value with iTween, which calls
 * updateValue on each step.
 */
using UnityEngine;

public class HKHpAnimation : MonoBehaviour {

	public UISlider hp;

	public void setValue(float _value ,float delay,float playTime)
	{
		iTween.ValueTo(gameObject, iTween.Hash
		               ("from",hp.value,"time",playTime,"delay",delay,"to",_value
		                ,"onupdate","updateValue"
		                ));	

	}
	public void updateValue(float _value)
	{
		hp.value = _value;

	}
	public void setValue(float _value)
	{
		hp.value = _value ;
		
	}
	public float getValue()
	{
		return hp.value;
	}

	public void StopTween()
	{
		// iTween.Stop() with no arguments stops every running iTween in the scene, not just this
		// slider's tween.
		iTween.Stop ();
	}
}
