/*
 * When a single touch begins, the particle effect moves to the touch's world position and
 * restarts. Start takes the UICamera on this object and moves all of the effect's children onto
 * the UIDiaLog layer.
 */
using UnityEngine;
using System.Collections.Generic;


public class HKTouchEffect : MonoBehaviour
{
	public ParticleSystem effectPar;
	public UICamera myCamera;

	float camHalfHeight;
	float camHalfWidth;
	public float offSetValue = 1;
	// Use this for initialization
	void Start ()
	{
		HKDebug.Log("game obj name ="+this.gameObject.name);
		myCamera = this.GetComponent<UICamera>();
		// For example, an orthographic size of 2 gives 0.5.
		offSetValue = 1f / myCamera.camera.orthographicSize;
		List<Transform> trans = HKFindTools.GetAllChildren (effectPar.transform);
		
		for( int i=0;i<trans.Count ;i++ )
		{
			trans[i].gameObject.layer = LayerMask.NameToLayer("UIDiaLog");
		}
		
		camHalfHeight = myCamera.camera.orthographicSize;
		// Half-extents of the orthographic view. For example, size 1 with aspect 1.5 gives
		// half-width 1.5.
		camHalfWidth = myCamera.camera.aspect * camHalfHeight;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Multi-touch is ignored, and so are moved or held touches.
		if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				
				if (effectPar == null) {
					HKDebug.Error ("Touch 特效不见了。。。");
					return;
				}
				Vector3 worldPoint = myCamera.camera.ScreenToWorldPoint (Input.GetTouch (0).position);
				effectPar.transform.position = worldPoint;
				
				// Turning the object off and back on restarts it, even when the previous effect is
				// still playing.
				effectPar.gameObject.SetActive (false);
				effectPar.gameObject.SetActive(true);
			}
		}
	}
}
