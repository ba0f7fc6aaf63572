// Stand-in for the Camera Path plugin: CameraPathAnimator, plays a camera path on an object (written from its callers in src/; the path has no points here, so Play only starts it).
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public delegate void AnimationStartedEventHandler();

    public event AnimationStartedEventHandler AnimationStartedEvent;

    public Transform animationObject;

    public void Play()
    {
        if (AnimationStartedEvent != null)
        {
            AnimationStartedEvent();
        }
    }
}
