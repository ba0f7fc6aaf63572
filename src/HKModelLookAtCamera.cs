/*
 * Each frame turns the object to face the target camera, then replaces its local Y angle with a
 * random value picked once.
 */
using System;
using UnityEngine;

public class HKModelLookAtCamera : MonoBehaviour
{
	public Camera targetCamera = null;
	private Transform transformBuff = null;
	private Transform cameraTransformBuff = null;
	private float randomY = 0;

	void Start ()
	{
		transformBuff = this.transform;
		// If no camera is set at Start, Update does nothing.
		if(null != targetCamera)
		  {
			  cameraTransformBuff = targetCamera.transform;
		  }
			
		randomY = UnityEngine.Random.Range(0,360);
	}
	
	void Update ()
	{
		if(null != cameraTransformBuff)
		  {
			transformBuff.LookAt(cameraTransformBuff);	
			
			Vector3 vlua = transformBuff.localEulerAngles;
			vlua.y = randomY;
			
			transform.localEulerAngles = vlua;
		  }
	}
}
