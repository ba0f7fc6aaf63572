// Stand-in for the EasyTouch plugin: EasyTouch, the touch gesture events (written from its callers in src/; no touch input comes, so they are not raised).
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void DoubleTapHandler(Gesture gesture);

    public static event SwipeHandler On_Swipe;
    public static event DoubleTapHandler On_DoubleTap;

    public static EasyTouch instance;

    void Awake()
    {
        instance = this;
    }
}
