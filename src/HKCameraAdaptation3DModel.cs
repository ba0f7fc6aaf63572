/*
 * Adjusts a model camera's field of view once, based on how far the screen aspect is from 16:9.
 */
using UnityEngine;

public class HKCameraAdaptation3DModel : MonoBehaviour {
    /// <summary>
    /// 1920-1080 尺寸里 相机的参数
    /// </summary>
    public float cameraFieldofView;
    private float newFiledofView = 0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    private Camera modelCamera;
    private Camera ModelCamera
    {
        get
        {
            if (modelCamera == null)
            {
                modelCamera = gameObject.GetComponent<Camera>();
            }
            return modelCamera;
        }
    }
    void OnEnable()
    {
        if (this.cameraFieldofView <= 0)
        {
            return;
        }
        if (this.newFiledofView != 0)
        {
            return;
        }
        if (Screen.width == 1920)
        {
            return;
        }
        // A 1440x1080 screen has an aspect of 1.333, giving 0.444, so a base of 30 becomes 43.3.
        // Wider screens give a negative term and a narrower view. The result is cached, so later
        // enables return early.
        float xImageSpace = 1.777777778f - (float)Screen.width / (float)Screen.height;
        this.newFiledofView = cameraFieldofView * xImageSpace + cameraFieldofView;
        camera.fieldOfView = this.newFiledofView;
    }

    
}
