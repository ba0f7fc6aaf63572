/*
 * Only when the screen aspect ratio is within 0.1 of 4:3 does Start move and shrink this object to
 * fixed values; any other ratio leaves it untouched.
 */
using UnityEngine;


public class HKEquipWindowUI3DModelSizeAdjust : MonoBehaviour
{
	public const float screen_width = 4;
	public const float screen_height = 3;
	// Use this for initialization
	void Start ()
	{
		//宽*高
		//= 1.3333334
		float fixScale = screen_width / screen_height;
		float screenScale = Screen.width  * 1.0f/ Screen.height;
		float cha = fixScale - screenScale;
		// This is the same as |cha| < 0.1. For example, 1024x768 gives a difference of 0 and is
		// adjusted, while 1920x1080 gives -0.444 and is skipped.
		if(cha == 0 || ( cha > 0f && cha < 0.1f) || (cha <0f && cha > -0.1f))
		{
			gameObject.transform.localPosition = new Vector3(335.1f,500,1230); 
			gameObject.transform.localScale = new Vector3(0.8f,0.76f,1);
		}
	}
}
