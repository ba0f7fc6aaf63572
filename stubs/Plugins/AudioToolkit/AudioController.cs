// Stand-in for the audio toolkit: AudioController, the categories of audio items and what plays (written from its callers in src/; it renders no sound).
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    static AudioController instance;
    public List<AudioCategory> AudioCategories = new List<AudioCategory>();
    readonly List<AudioObject> playing = new List<AudioObject>();

    static AudioController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AudioController");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AudioController>();
            }
            return instance;
        }
    }

    static List<AudioObject> Playing()
    {
        Instance.playing.RemoveAll(o => !o.IsPlaying());
        return Instance.playing;
    }

    static AudioItem FindItem(string audioID)
    {
        foreach (AudioCategory category in Instance.AudioCategories)
        {
            AudioItem item = category.AudioItems.Find(i => i.Name == audioID);
            if (item != null)
            {
                return item;
            }
        }
        return null;
    }

    public static bool IsValidAudioID(string audioID)
    {
        return FindItem(audioID) != null;
    }

    public static AudioObject Play(string audioID, float volume = 1)
    {
        return Play(audioID, Vector3.zero, null, volume);
    }

    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null, float volume = 1)
    {
        // Here worldPosition, parentObj and volume are ignored and the first sub-item is always
        // taken, while the toolkit places the sound, scales its volume and picks a sub-item by the
        // item's pick mode.
        AudioItem item = FindItem(audioID);
        if (item == null)
        {
            return null;
        }
        AudioObject audio = new AudioObject(item, item.subItems[0]);
        Playing().Add(audio);
        return audio;
    }

    /// <summary>Music plays one at a time: the music playing before is stopped.</summary>
    public static AudioObject PlayMusic(string audioID, float volume = 1)
    {
        foreach (AudioObject audio in Playing())
        {
            if (audio.isMusic)
            {
                audio.Stop();
            }
        }
        AudioObject music = Play(audioID, volume);
        if (music != null)
        {
            music.isMusic = true;
        }
        return music;
    }

    public static bool Stop(string audioID)
    {
        bool found = false;
        foreach (AudioObject audio in Playing())
        {
            if (audio.audioItem.Name == audioID)
            {
                audio.Stop();
                found = true;
            }
        }
        return found;
    }

    public static void StopAll()
    {
        Playing().ForEach(o => o.Stop());
    }

    public static bool IsPlaying(string audioID)
    {
        return Playing().Exists(o => o.audioItem.Name == audioID);
    }

    public static AudioObject[] GetPlayingAudioObjectsInCategory(string categoryName)
    {
        return Playing().FindAll(o => o.audioItem.category.Name == categoryName).ToArray();
    }

    public static AudioCategory GetCategory(string name)
    {
        return Instance.AudioCategories.Find(c => c.Name == name);
    }

    public static AudioCategory NewCategory(string categoryName)
    {
        AudioCategory category = new AudioCategory(categoryName);
        Instance.AudioCategories.Add(category);
        return category;
    }

    public static void RemoveCategory(string categoryName)
    {
        foreach (AudioObject audio in GetPlayingAudioObjectsInCategory(categoryName))
        {
            audio.Stop();
        }
        Instance.AudioCategories.RemoveAll(c => c.Name == categoryName);
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        AudioCategory category = GetCategory(name);
        if (category != null)
        {
            // Here the volume is only stored, and nothing that plays is scaled by it.
            category.Volume = volume;
        }
    }

    public static AudioItem AddToCategory(AudioCategory category, AudioClip audioClip, string audioID)
    {
        AudioItem item = new AudioItem(audioID, category);
        item.subItems.Add(new AudioSubItem(audioClip));
        category.AudioItems.Add(item);
        return item;
    }
}
