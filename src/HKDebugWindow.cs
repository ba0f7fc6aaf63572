/*
 * Debug panel that slides in and out with a position tween, quits the application, and shows an
 * exit prompt when Escape is pressed.
 */
using UnityEngine;

public class HKDebugWindow : HKUIWindowBase
{
    public TweenPosition Window;
    public GameObject ExitWindow;
    // Use this for initialization
    void Start()
    {
        
    }

    public void OpenCloseWindow()
    {
        if(Window!=null)
        {
            // Any position but the from point, even mid-slide, plays back toward from.
            if (Window.transform.localPosition != Window.from)
                Window.PlayReverse();
            else
                Window.PlayForward();
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ExitWindow.SetActive(true);
        }
    }
}
