/*
 * A debug panel drawn with IMGUI. Each row is a slider bound to a field of the main camera or of
 * HKSmoothFollow, followed by a label with the current value. While the component is enabled it
 * also listens for EasyTouch double taps, which are only logged.
 */
using UnityEngine;


/// <summary>
/// 游戏运行时调整摄像机吧
/// </summary>
public class HKCameraParamsRuntime : MonoBehaviour
{
    private bool isShow;

    private float fovValue;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// OnGUI can run several times per frame. Each pass reads the current value, shows it and
    /// writes the slider result back, so dragging changes the camera at once.
    /// </summary>
    void OnGUI()
    {
        //begin group layout1
        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        // Field of view slider, ranging from 0 to 200.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView = GUILayout.HorizontalSlider(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView, 0f, 200f, GUILayout.Width(300), GUILayout.Height(25));
        GUILayout.Label("fov =" + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        // Follow distance, ranging from 0 to 50.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().distance = GUILayout.HorizontalSlider(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().distance, 0f, 50f, GUILayout.Width(300), GUILayout.Height(25));
        GUILayout.Label("distance =" + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().distance);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        // Follow height, ranging from 0 to 90.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().height = GUILayout.HorizontalSlider(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().height, 0f, 90f, GUILayout.Width(300), GUILayout.Height(25));
        GUILayout.Label("height =" + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().height);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        // Follow yaw in degrees from 0 to 360; HKBossFollow writes this same field.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation = GUILayout.HorizontalSlider(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation, 0f, 360f, GUILayout.Width(300), GUILayout.Height(25));
        GUILayout.Label("rotation =" + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation);
        GUILayout.EndHorizontal();


        GUILayout.BeginHorizontal();
        // Both center offsets use the range -20 to 20.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().centerOffsetX = GUILayout.HorizontalSlider(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().centerOffsetX, -20f, 20f, GUILayout.Width(300), GUILayout.Height(25));
        GUILayout.Label("centerOffsetX =" + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().centerOffsetX);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().centerOffsetY = GUILayout.HorizontalSlider(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().centerOffsetY, -20f, 20f, GUILayout.Width(300), GUILayout.Height(25));
        GUILayout.Label("centerOffsetY =" + HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().centerOffsetY);
        GUILayout.EndHorizontal();


        //end
        GUILayout.EndVertical();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        // A new delegate built from the same method compares equal, so this removes the handler;
        // removing it again after OnDisable has no effect.
        EasyTouch.On_DoubleTap -= new EasyTouch.DoubleTapHandler(EasyTouch_On_DoubleTap);
    }


    void OnDisable()
    {
        EasyTouch.On_DoubleTap -= new EasyTouch.DoubleTapHandler(EasyTouch_On_DoubleTap);
    }

    void OnEnable()
    {
        // Subscribed once per enable, paired with the removal in OnDisable.
        EasyTouch.On_DoubleTap += new EasyTouch.DoubleTapHandler(EasyTouch_On_DoubleTap);
    }

    void EasyTouch_On_DoubleTap(Gesture gesture)
    {
        HKDebug.Log("double tap!!!");
    }
}
