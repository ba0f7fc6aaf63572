// Stand-in for the audio toolkit: AudioCategory, a named group of audio items with one volume (written from its callers in src/).
using System.Collections.Generic;

public class AudioCategory
{
    public string Name;
    public float Volume = 1;
    internal List<AudioItem> AudioItems = new List<AudioItem>();

    public AudioCategory(string name)
    {
        Name = name;
    }

    /// <summary>Lets go of every clip in the category; its items then play nothing until clips are added again.</summary>
    public void UnloadAllAudioClips()
    {
        foreach (AudioItem item in AudioItems)
        {
            item.subItems.ForEach(s => s.Clip = null);
        }
    }
}
