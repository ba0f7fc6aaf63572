/*
 * Registers the Camera on this GameObject with the HKCameraManager singleton on Start.
 */
using UnityEngine;

/// <summary>
/// 用于识别HK的摄像机
/// </summary>
public class HKCamera : MonoBehaviour {

	void Start()
	{
		HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().RegistCamera(GetComponent<Camera>());
	}
}
