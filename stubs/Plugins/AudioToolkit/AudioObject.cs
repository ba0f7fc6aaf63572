// Stand-in for the audio toolkit: AudioObject, one playing audio item (written from its callers in src/; no sound is decoded, so a clip lasts no time: only a looping item plays on, until stopped).
public class AudioObject
{
    public AudioItem audioItem;
    public AudioSubItem subItem;
    internal bool isMusic;
    bool stopped;

    internal AudioObject(AudioItem item, AudioSubItem subItem)
    {
        audioItem = item;
        this.subItem = subItem;
    }

    public bool IsPlaying()
    {
        return !stopped && subItem.Clip != null && audioItem.Loop != AudioItem.LoopMode.DoNotLoop;
    }

    public void Stop()
    {
        stopped = true;
    }
}
