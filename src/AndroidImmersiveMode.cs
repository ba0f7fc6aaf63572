/*
 * Puts the Android app into sticky immersive full-screen mode. Start fetches the activity's window
 * decor view through the Java bridge, caches it in decorView and applies the flags. The cached
 * reference must exist before either toggle method is called, and it is released when the
 * component is destroyed.
 */
using UnityEngine;

public class AndroidImmersiveMode : MonoBehaviour {
    const int SYSTEM_UI_FLAG_IMMERSIVE = 0x00000800;
    const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY = 0x00001000;
    const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 0x00000002;
    const int SYSTEM_UI_FLAG_FULLSCREEN = 0x00000004;
    const int SYSTEM_UI_FLAG_LAYOUT_STABLE = 0x00000100;
    const int SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION = 0x00000200;
    const int SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN = 0x00000400;

    /// <summary>
    /// Java-side root view of the activity window. Start sets it, the immersive toggles use it and
    /// OnDestroy disposes it.
    /// </summary>
    AndroidJavaObject decorView;

    public void Start() {
        // Get View object and root view decorView
        var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // getWindow returns the activity's Window, despite the variable name; the decor view is
        // then fetched from that Window.
        var view = activity.Call<AndroidJavaObject>("getWindow");
        decorView = view.Call<AndroidJavaObject>("getDecorView");

        TurnImmersiveModeOn();
    }

    public void TurnImmersiveModeOn() {
        // Combines hide-navigation, fullscreen and sticky immersive. In sticky mode Android shows
        // the bars briefly after a swipe, then hides them again on its own.
        decorView.Call("setSystemUiVisibility",
            SYSTEM_UI_FLAG_HIDE_NAVIGATION |
            SYSTEM_UI_FLAG_FULLSCREEN |
            SYSTEM_UI_FLAG_IMMERSIVE_STICKY);
    }

    void TurnImmersiveModeOff() {
        // Sets only the layout flags, which keep content laid out as if full screen while the bars
        // become visible again.
        decorView.Call("setSystemUiVisibility",
            SYSTEM_UI_FLAG_LAYOUT_STABLE |
            SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION |
            SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN);
    }

    void OnDestroy() {
        // Releases the Java object reference held by the bridge.
        decorView.Dispose();
    }
}
