/*
 * Rotates the object each frame by rotateVect3 degrees per second.
 */
using UnityEngine;

public class HKRotateThis : MonoBehaviour
{
	public Vector3 rotateVect3 = new Vector3(0,0,0);
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		this.transform.Rotate(rotateVect3 * Time.deltaTime);
	}
}
