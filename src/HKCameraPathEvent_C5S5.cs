/*
 * In Awake, finds the CameraPathAnimator and CameraPath on the same object. When the path
 * animation starts, it clears the smooth follow target so the path alone moves the camera, and
 * logs the number of points. If either component is missing, an error is logged and no handler is
 * added.
 */
using UnityEngine;


public class HKCameraPathEvent_C5S5 : MonoBehaviour {

    private CameraPathAnimator cameraPathAnimator;

    private CameraPath cameraPath;
	// Use this for initialization
	void Awake () {
        // These fields are set only here, so the components are always looked up.
        if (null == cameraPathAnimator)
        {
            cameraPathAnimator = GetComponent<CameraPathAnimator>();
        }

        if (null == cameraPath)
        {
            cameraPath = GetComponent<CameraPath>();
        }

        if (null == cameraPathAnimator || null == cameraPath)
        {
            HKDebug.Error("无法获取到漫游摄像机");
            return;
        }

        cameraPathAnimator.AnimationStartedEvent += delegate()
        {
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = null;

            int length = cameraPath.numberOfPoints;

            HKDebug.Log("摄像机路径一共有 = " + length + "个点");
        };
        
	}

    void Start()
    {
        
    }


    void Update()
    {

    }
}
