/*
 * Resets the object's world Euler angles to Original_point, which is zero unless set, on every
 * frame they differ.
 */
using UnityEngine;

public class HKBuffSetWordPostion : MonoBehaviour 
{
    public Vector3 Original_point = Vector3.zero;

	void Update ()
	{
        if (gameObject.transform.eulerAngles != Original_point)
            gameObject.transform.eulerAngles = Original_point;
	}
}
