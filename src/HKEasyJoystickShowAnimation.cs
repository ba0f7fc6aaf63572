/*
 * Slides an EasyJoystick's position offset from form_offset to to_offset using iTween, after a
 * fixed 0.5 s delay and over AnimationTime seconds. When the component is disabled, the joystick
 * snaps to the end offset and any iTween component on this object is removed.
 */
using UnityEngine;

public class HKEasyJoystickShowAnimation : MonoBehaviour {	

	public EasyJoystick joyStick;
	public Vector2 form_offset;
	public Vector2 to_offset;
	public float AnimationTime = 0.5f;
	void Start () {
		
	}

	public void show()
	{
		// Sets the start offset immediately, so the joystick sits there during the delay.
		joyStick.JoystickPositionOffset = form_offset;
		// The tween is created on the joystick's object, and iTween sends the onupdate message to
		// that object. updateValue is only reached if this component lives there too.
		iTween.ValueTo(joyStick.gameObject, iTween.Hash
		                 ("from",form_offset,"time",AnimationTime,"delay",0.5f,"to",to_offset
		                 ,"onupdate","updateValue"
		                 ));		
	}

	public void updateValue(Vector2 _value)
	{
		joyStick.JoystickPositionOffset = _value;
	}
	public void OnDisable()
	{
		joyStick.JoystickPositionOffset = to_offset;
		iTween itween = GetComponent<iTween> ();
		if (itween != null) {
			Destroy (itween);
		}
	}
}
