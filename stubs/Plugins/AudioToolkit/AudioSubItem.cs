// Stand-in for the audio toolkit: AudioSubItem, one clip of an audio item (written from its callers in src/).
using UnityEngine;

public class AudioSubItem
{
    public AudioClip Clip;

    public AudioSubItem(AudioClip clip)
    {
        Clip = clip;
    }
}
