/*
 * Holds a scene item's progress bar and optional icon: SetProc writes the value to the bar when it
 * is assigned, and Init shows the icon with the given sprite name or hides it when the name is
 * null or empty.
 */
using UnityEngine;

public class HKSceneItemJinDuTiao : MonoBehaviour
{
    // 进度条
    public UIProgressBar ProcBar;
    // 头像
    public UISprite Icon;
    
    private void Init(string _iconName = "")
    {
        if (!string.IsNullOrEmpty(_iconName))
        {
            if (Icon != null)
            {
                Icon.enabled = true;
                Icon.spriteName = _iconName;
            }
        }
        else
        {
            if (Icon != null)
            {
                Icon.enabled = false;
            }
        }
    }

    public void SetProc(float _proc)
    {
        if (ProcBar != null)
        {
            ProcBar.value = _proc;
        }
    }

}
