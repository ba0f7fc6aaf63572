// Stand-in for the audio toolkit: AudioItem, an audio ID with its clips and loop mode (written from its callers in src/).
using System.Collections.Generic;

public class AudioItem
{
    public enum LoopMode
    {
        DoNotLoop,
        LoopSubitem,
        LoopSequence
    }

    public string Name;
    public LoopMode Loop = LoopMode.DoNotLoop;
    internal List<AudioSubItem> subItems = new List<AudioSubItem>();
    internal readonly AudioCategory category;

    public AudioItem(string name, AudioCategory category)
    {
        Name = name;
        this.category = category;
    }
}
