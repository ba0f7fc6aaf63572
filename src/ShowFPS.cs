/*
 * Shows an averaged frame rate in the top-right corner, colored by range, with the current scene
 * name beside it.
 */
using UnityEngine;
/// <summary>
/// 查看帧率
/// </summary>
public class ShowFPS : MonoBehaviour
{
    public float updateInterval = 1.0f;

    private float accum = 0;
    private int frames = 0;
    private float timeleft = 0;
    private string str;

    GUIStyle thisGUIStyle;

    void Start()
    {
        timeleft = updateInterval;
        thisGUIStyle = new GUIStyle();
        thisGUIStyle.normal.textColor = Color.white;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds its instant rate scaled by timeScale, and the average is taken over the
        // interval. Example: 60 frames of 1/60 second at timeScale 1 average 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0f)
        {
            float fps = accum / frames;
            string format = string.Format("{0:F2}fps", fps);
            str = format;

            // The color changes only when a new average is computed, once per interval.
            if (fps > 30)
            {
                thisGUIStyle.normal.textColor = Color.green;
            }
            else if (fps < 10)
            {
                thisGUIStyle.normal.textColor = Color.red;
            }
            else
            {
                thisGUIStyle.normal.textColor = Color.white;
            }
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    void OnGUI()
    {
        GUI.Box(new Rect(Screen.width - 65, 0, 60, 30), "");
        // str stays empty until the first interval ends. The scene name is looked up again on
        // every GUI pass.
        GUI.Label(new Rect(Screen.width - 60, 5, 60, 30), str, thisGUIStyle);
        GUI.color = Color.cyan;
        GUI.Label(new Rect(Screen.width - 200, 2, 150, 30),HKToolsUtil.GetCurrentSceneNameByRuntime());
        GUI.color = Color.white;
    }
}
