/*
 * Static front end over AudioController for sound effects and music. Each play path first checks
 * the audio ID. If it is unknown, the path looks the name up in HKAudioLocalDataManager, loads the
 * clip from an audio asset bundle and registers it in the "DynaSFX" or "BGM" category. It then
 * checks again, and if the ID is still missing it logs an error and returns null. The first call
 * through a path that runs CheckInit applies the saved volumes. Positional overloads place sounds
 * around the main camera using their offset from the hero.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class HKAudio
{
    /// <summary>
    /// Lets CheckInit apply the saved volumes once per run; it is set before the volume calls.
    /// </summary>
    private static bool isInit = false;
    /// <summary>
    /// Categories that receive clips loaded at runtime. Index 1 is where DynamicAddSFX puts
    /// effects, and UnloadDynamicAudio clears every entry.
    /// </summary>
    public static string[] dynmamicAudioCat = new string[] { "BGM" , "DynaSFX"};

    private static void CheckInit()
    {
        if (isInit == false) //初始化配置
        {
            isInit = true;

            //调整BGM 音量
            SetBgmVolum(HKCommondSetting.BgmVolume);
            SetAudioEffectVolum(HKCommondSetting.AduioVolum);
        }
    }

    public static AudioObject Play(string _audioName, float _volum = 1)
    {
		// An empty name is rejected with an error before any lookup.
		if(string.IsNullOrEmpty(_audioName))
		{
			HKDebug.Error("音效名字为空");
			return null;
		}

        // An unknown ID gets one load attempt; the second check decides whether that load
        // registered it.
        if (!AudioController.IsValidAudioID(_audioName))
        {
            DynamicAddSFX(_audioName);
        }

        if (!AudioController.IsValidAudioID(_audioName))
        {
            HKDebug.Error("找不到音频：" + _audioName);
            return null;
        }
        // Volumes are applied only after the ID is known to be valid, right before the first play.
        CheckInit();
        return AudioController.Play(_audioName, _volum);
    }

    public static AudioObject PlayLoopAudio(string _audioName)
    {
        if (!AudioController.IsValidAudioID(_audioName))
        {
            DynamicAddSFX(_audioName);
        }

        if (!AudioController.IsValidAudioID(_audioName))
        {
            HKDebug.Error("找不到音频：" + _audioName);
            return null;
        }
        AudioObject auObj = AudioController.Play(_audioName);
        if (auObj == null || auObj.audioItem == null)
        {
            return null;
        }
        // Loop mode is set on the item the playback object uses, after playback has begun. Without
        // a playback object or item the method returns null, and unlike Play this path does not
        // run CheckInit.
        auObj.audioItem.Loop = AudioItem.LoopMode.LoopSequence;
        return auObj;
    }

    public static void Play(HKAudioDataBase _audioDataBase)
    {
        CheckInit();
        // The lookup, dynamic load and play all run after the configured delay, so a missing sound
        // is reported only once the delay has passed. Nothing is returned to the caller.
        HKToolsUtil.GetInstance().DelayExecute(_audioDataBase.delay, ()=>{
            if (!AudioController.IsValidAudioID(_audioDataBase.name))
            {
                DynamicAddSFX(_audioDataBase.name);
            }

            if (!AudioController.IsValidAudioID(_audioDataBase.name))
            {
                HKDebug.Error("找不到音频：" + _audioDataBase.name);
                return;
            }

            AudioController.Play(_audioDataBase.name, _audioDataBase.vol);
        });
    }

    /** 播放音频，三维位置声音 */
    public static AudioObject Play(string _audioName, Transform _from, float _volum = 1)
    {
        if (!AudioController.IsValidAudioID(_audioName))
        {
            DynamicAddSFX(_audioName);
        }

        if (!AudioController.IsValidAudioID(_audioName))
        {
            HKDebug.Error("找不到音频：" + _audioName);
            return null;
        }
        CheckInit();
        // Any exception while positioning, such as no hero, no Rig_Point_Top child or no main
        // camera, makes the call return null without logging.
        try
        {
            HKHeroL hero = HKSpriteManager.GetInstance().Hero;

            // The source's offset from the hero's top point is reapplied at the camera. For
            // example, source (10,0,5), hero top (8,2,5) and camera (0,10,-10) play at (2,8,-10).
            Vector3 from = _from.position - hero.transform.FindChild("Rig_Point_Top").transform.position;

            Transform to = HKCameraManager.GetInstance().GetMainCameraGameObject().transform;

            Vector3 worldSpacePosition = to.position + from;

            return AudioController.Play(_audioName, worldSpacePosition, null, _volum);
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    public static string GetCurrentBGM()
    {
        AudioObject[] bmgArray = AudioController.GetPlayingAudioObjectsInCategory("BGM");
        if (bmgArray != null && bmgArray.Length > 0)
        {
            // Only the first playing BGM object is reported; with none playing, the result is
            // null.
            return bmgArray[0].audioItem.Name;
        }
        return null;
    }

    /// <summary>
    /// 播放音频，三维位置声音
    /// </summary>
    /// <param name="_audioName">音频名</param>
    public static AudioObject Play(string _audioName, Vector3 _from, float _volum = 1)
    {
        if (!AudioController.IsValidAudioID(_audioName))
        {
            DynamicAddSFX(_audioName);
        }

        if (!AudioController.IsValidAudioID(_audioName))
        {
            HKDebug.Error("找不到音频：" + _audioName);
            return null;
        }
        CheckInit();
        try
        {
           HKHeroL hero = HKSpriteManager.GetInstance().Hero;

            // Uses the same offset-to-camera mapping as the Transform overload, starting from a
            // world position.
            Vector3 from = _from - hero.transform.FindChild("Rig_Point_Top").transform.position;

            Transform to = HKCameraManager.GetInstance().GetMainCameraGameObject().transform;

            Vector3 worldSpacePosition = to.position + from;

            return AudioController.Play(_audioName, worldSpacePosition, null,_volum);
        }
        catch (System.Exception)
        {
            return null;
        }
   
    }

    public static bool Stop(string _audioName)
    {
        return AudioController.Stop(_audioName);
    }

    /** 播放背景音乐 */
    public static AudioObject PlayMusic(string _audioName,float _volum = 1)
    {
        if (!AudioController.IsValidAudioID(_audioName))
        {
            HKDebug.Log("动态加入音频","g");
            // Unknown music IDs go through DynamicAddBMG rather than the effect loader.
            DynamicAddBMG(_audioName);
        }


        if (!AudioController.IsValidAudioID(_audioName))
        {
            HKDebug.Error("找不到音频：" + _audioName);
            return null;
        }
        HKDebug.Log("播放了BGM：" + _audioName,"w");
        CheckInit();
        AudioCategory category = AudioController.GetCategory("BGM");
        // The BGM category volume is held at 0.1 while PlayMusic starts the track, then set to the
        // saved BgmVolume.
        category.Volume = 0.1f;
        AudioObject result = AudioController.PlayMusic(_audioName,_volum);
        category.Volume = HKCommondSetting.BgmVolume;
        HKDebug.Log("播放音乐文件" + _audioName, "g");
        return result;
    }


    /** 停止所有音频 */
    public static void StopAll()
    {
        AudioController.StopAll();
    }

    private static void DynamicAddBMG(string _bmgName)
    {
        // The config entry is found by the requested name, but the clip is registered under
        // clip.name. The caller's second ID check passes only when the two match.
        HKAudioLocalItem audioLocal = HKAudioLocalDataManager.GetInstance().GetAudioLocalData(_bmgName);

        if (null == audioLocal)
        {
            HKDebug.Error("音频对象为空 = " + _bmgName);
            return;
        }

        if (string.IsNullOrEmpty(audioLocal.audioPath))
        {
            return;
        }

        AudioClip clip = HKResLoad.GetInstance().Load(audioLocal.auidoName, false, AssetBundleType.Audio, audioLocal.audioPath, false) as AudioClip;

        if (null == clip)
        {
            HKDebug.Error("无效的音效文件：" + _bmgName);
            return;
        }

        AudioCategory category = AudioController.GetCategory("BGM");

        if (null == category)
        {
            // A missing BGM category is created, and its volume is then set to the saved music
            // volume.
            category = AudioController.NewCategory("BGM");
        }

        if (null == category)
        {
            HKDebug.Log("AudioController中没有预制BGM分类","g");
            return;
        }
        
        category.Volume = HKCommondSetting.BgmVolume;

        AudioItem item = AudioController.AddToCategory(category, clip, clip.name);
        // Music items loop over their subitems.
        item.Loop = AudioItem.LoopMode.LoopSubitem;
    }

    private static void DynamicAddSFX(string _sfxName)
    {
        if (string.IsNullOrEmpty( _sfxName))
        {
            return;
        }

       HKAudioLocalItem audioLocal = HKAudioLocalDataManager.GetInstance().GetAudioLocalData(_sfxName);

       if (null == audioLocal)
       {
           HKDebug.Log("音频对象为空 = " + _sfxName, "g");
           return;
       }

       HKDebug.Log("audio local path = " + audioLocal.audioPath, "g");

        if (string.IsNullOrEmpty(audioLocal.audioPath))
        {
            return;
        }

        // Effects go to the second dynamic category; a newly created category starts at the saved
        // effect volume.
        string bmgName = dynmamicAudioCat[1];
        AudioClip clip = HKResLoad.GetInstance().Load(audioLocal.auidoName, false, AssetBundleType.Audio, audioLocal.audioPath, false) as AudioClip;
        if (null == clip)
        {
            return;
        }
        AudioCategory category = AudioController.GetCategory(bmgName);    
        if (null == category)
        {
            category = AudioController.NewCategory(bmgName);
            HKDebug.Log("创建了声效组：" + category.Name, "g");
            AudioController.SetCategoryVolume(category.Name, HKCommondSetting.AduioVolum);
        }

        if (null == category)
        {
            HKDebug.Log("AudioController中没有预制BGM分类","g");
            return;
        }
        // Effects are added without setting a loop mode.
        AudioController.AddToCategory(category, clip, clip.name);
    }

    public static void UnloadDynamicAudio()
    {
        // Unloads the clips of each dynamic category that exists and removes that category from
        // AudioController.
        for (int i = 0; i < dynmamicAudioCat.Length; i++)
        {
            string bgmName = dynmamicAudioCat[i];
            AudioCategory category = AudioController.GetCategory(bgmName);
            if (category != null)
            {
                category.UnloadAllAudioClips();
                AudioController.RemoveCategory(bgmName);
            }
        }
    }

    public static bool IsPlaying(string _name)
    {
        return AudioController.IsPlaying(_name);
    }


    /// <summary>
    /// 随机播放音乐
    /// </summary>
    /// <param name="_maxNumber">随机的最大值</param>
    /// <param name="_musicName">音乐名字</param>
    /// <param name="_vol">音量</param>
    public static void PlayMusicRandom( int _maxNumber, string _musicName, float _vol)
    {
        // CheckInit runs before the guard, so it runs even for a non-positive maximum.
        CheckInit();
        if (_maxNumber <= 0)
        {
            return;
        }

        HKDebug.Log("随机播放了BGM", "g");
        // Random.Range with int bounds excludes the maximum, so music plays with chance
        // 1/_maxNumber. A maximum of 4 gives 25%, and a maximum of 1 always plays.
        int result = UnityEngine.Random.Range(0, _maxNumber);

        if (0 == result)
        {
            PlayMusic(_musicName, _vol);
        }
    }

    /// <summary>
    /// 调整BGM音量
    /// </summary>
    /// <param name="_volum"></param>
    public static void SetBgmVolum(float _volum)
    {
        AudioCategory category = AudioController.GetCategory("BGM");
        // Only an existing BGM category is changed; without one, the call does nothing.
        if (category != null)
        {
            category.Volume = _volum;
        }
    }

    /// <summary>
    /// 调整音效
    /// </summary>
    /// <param name="_volum"></param>
    public static void SetAudioEffectVolum(float _volum)
    {
        // Walks every AudioController in the scene and sets each non-BGM category, including
        // DynaSFX, by name.
        AudioController[] controllers = GameObject.FindObjectsOfType<AudioController>();
        for (int i = 0; i < controllers.Length; i++)
        {
            AudioController controller = controllers[i];
            foreach (AudioCategory cat in controller.AudioCategories)
            {
                if (cat.Name != "BGM")
                {
                    AudioController.SetCategoryVolume(cat.Name, _volum);
                }
            }
        }
    }
}
