/*
 * On click, closes every window in CloseWindows and then opens every one in OpenWindows; because
 * closing comes first, a type listed in both ends up open.
 */
using UnityEngine;

public class HKUIOpenCloseWindow : MonoBehaviour {

    public HKUIDefine.WindowType[] OpenWindows;
    public HKUIDefine.WindowType[] CloseWindows;

    void OnClick()
    {
        foreach (HKUIDefine.WindowType win in CloseWindows)
        {
            HKUIManager.GetInstance().CloseWindow(win, true);
        }
        foreach (HKUIDefine.WindowType win in OpenWindows)
        {
            HKUIManager.GetInstance().OpenWindow(win, false);
        }
    }

}
