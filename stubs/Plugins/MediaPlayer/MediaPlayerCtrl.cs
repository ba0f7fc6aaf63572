// Stand-in for the Easy Movie Texture plugin: MediaPlayerCtrl, the video player component (written from its callers in src/; no video is decoded,
// so a video is over on the first frame that it runs with someone listening, and OnEnd is called then).
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void VideoEnd();

    public VideoEnd OnEnd;
    bool ended;

    void Update()
    {
        if (!ended && OnEnd != null)
        {
            ended = true;
            OnEnd();
        }
    }

    public void UnLoad()
    {
        ended = true;
    }
}
