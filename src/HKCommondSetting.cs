/*
 * Holds player options in PlayerPrefs as static properties, and several setters also push the new
 * value into live game objects when it is set. Boolean options are stored as their ToString text
 * and read back with Boolean.Parse, float options use PlayerPrefs floats, and the quality level is
 * stored as its enum name. Each getter returns a fixed default while its key is absent. Setters
 * differ in order: some apply the value to the game before saving it, others save first.
 */
using System;
using UnityEngine;

public class HKCommondSetting
{
    public static bool FightDebug = false;






    /// <summary>
    /// 隐藏血条
    /// </summary>
    public static bool IsHideXueTiao
    {
        get {
            // Boolean.Parse throws on text other than "True" or "False" in any case; the setter
            // writes bool.ToString, so its own values round-trip.
            return PlayerPrefs.HasKey("isHideXueTiao") ? Boolean.Parse(PlayerPrefs.GetString( "isHideXueTiao")) : false; 
        }
        set {
            PlayerPrefs.SetString("isHideXueTiao", value.ToString());
            // FindObjectsOfType returns only monsters that exist now, so monsters created after
            // this call are not touched by this setter.
            HKSpriteMonsterL[] monster = UnityEngine.Object.FindObjectsOfType<HKSpriteMonsterL>();
            foreach (HKSpriteMonsterL child in monster)
            {
                // A monster with no UI object is skipped.
                if (child.ui == null)
                    continue;
                if (value)
                {
                    child.ui.HideXueTiao(true);
                    // The name is hidden together with the health bar.
                    child.ui.HideName(true, false);
                }
                else
                {
                    child.ui.HideXueTiao(false);
                    child.ui.HideName(false, false);
                }
            }
        }
    }

    /// <summary>
    /// 隐藏血量
    /// </summary>
    public static bool IsHideBloodNum
    {
        get { return PlayerPrefs.HasKey("isHideBloodNum") ? Boolean.Parse(PlayerPrefs.GetString("isHideBloodNum")) : false; }
        set { PlayerPrefs.SetString("isHideBloodNum", value.ToString()); }
    }


    /// <summary>
    /// 主角战斗挂机
    /// </summary>
    public static bool IsHeroAutoInstance
    {
        get {
            return PlayerPrefs.HasKey("IsHeroAutoInstance") ? Boolean.Parse(PlayerPrefs.GetString("IsHeroAutoInstance")) : false; 
        }
        set {
            if (value)
            {
                // The hero is switched over before the value is saved, so if this call throws, the
                // preference is not written.
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ToAutoFightInInstance();
            }
            else
            {           
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ClearAi();
            }
            PlayerPrefs.SetString("IsHeroAutoInstance", value.ToString());
        }
    }


    
    /// <summary>
    /// 是否自动连击
    /// </summary>
    public static bool IsAutoPlaySpell
    {
        // Unlike the other boolean options, this one defaults to true when no key is stored.
        get { return PlayerPrefs.HasKey("IsAutoPlaySpell") ? Boolean.Parse(PlayerPrefs.GetString("IsAutoPlaySpell")) : true; }
        set
        {
            PlayerPrefs.SetString("IsAutoPlaySpell", value.ToString());
            // The value is also copied into a static field. The getter still reads PlayerPrefs, so
            // the two agree only once this setter has run.
            HKApplicationEvent.isAutoPlaySpell = value;

            HKDebug.LogBlue("设置二段是否连击：" + value, "HKDEBUG");

        }
    }



    /// <summary>
    /// 隐藏人物名称
    /// </summary>
    public static bool IsHidePlayerName
    {
        get { return PlayerPrefs.HasKey("isHidePlayerName") ? Boolean.Parse(PlayerPrefs.GetString("isHidePlayerName")) : false; }
        set { PlayerPrefs.SetString("isHidePlayerName", value.ToString()); }
    }
    /// <summary>
    /// 视野距离偏移
    /// </summary>
    public static float CameraDistanceOffset
    {
        // The default of 0.5 is the value at which the setter below yields a zero offset.
        get { return PlayerPrefs.HasKey("CameraDistanceOffset") ? PlayerPrefs.GetFloat("CameraDistanceOffset") : 0.5f; }
        set {
            // The slider value is centred on 0.5 and scaled by 3.2. For example, 1.0 gives 0.5 ×
            // 3.2 = 1.6, 0 gives -1.6, and 0.5 gives 0.
            float tempOffset = value - 0.5f;
            float tempDistanceOffset = tempOffset * 3.2f;
            // The same offset goes to both height and distance, so the camera moves along one
            // diagonal.
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().heightOffset = tempDistanceOffset;
            HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().distanceOffset = tempDistanceOffset;
          
            PlayerPrefs.SetFloat("CameraDistanceOffset", value);

        }
    }
    /// <summary>
    /// 忽略玩家
    /// </summary>
    public static bool BanOtherPlayer
    {
        get { return PlayerPrefs.HasKey("BanOtherPlayer") ? Boolean.Parse(PlayerPrefs.GetString("BanOtherPlayer")) : false; }
        set { PlayerPrefs.SetString("BanOtherPlayer", value.ToString()); }
    }
    /// <summary>
    /// 背景音乐
    /// </summary>
    public static float BgmVolume
    {
        // Volume defaults to full (1) until it is first set.
        get { return PlayerPrefs.HasKey("BgmVolume") ? PlayerPrefs.GetFloat("BgmVolume") : 1f; }
        set
        {
            PlayerPrefs.SetFloat("BgmVolume", value);

            HKAudio.SetBgmVolum(value);
        }
    }
    /// <summary>
    /// 游戏质量
    /// </summary>
    public static GameQualityLevel GameQuality
    {
        get
        {
            if (PlayerPrefs.HasKey("GameQuality"))
            {
                string tempString = PlayerPrefs.GetString("GameQuality");

                // An empty stored string falls through to Low; a name that is not a
                // GameQualityLevel member makes Enum.Parse throw.
                if (!string.IsNullOrEmpty(tempString))
                {
                    return (GameQualityLevel)Enum.Parse(typeof(GameQualityLevel), tempString);
                }
            }
            
            return GameQualityLevel.Low;
        }
        set
        {
            HKDebug.Log("游戏质量被设置成了：" + value.ToString(), "g", "HKDEBUG");
            // The level is applied before it is saved, so a throw here leaves the old stored
            // value.
            HKSingletonMonoBehaviour<HKGameQualitySetting>.GetInstance().SetGameQualityLevel(value);
            PlayerPrefs.SetString("GameQuality", value.ToString());
        }
    }

    /// <summary>
    /// 音效
    /// </summary>
    public static float AduioVolum
    {
        get { return PlayerPrefs.HasKey("AduioVolum") ? PlayerPrefs.GetFloat("AduioVolum") : 1f; }
        set
        {
            PlayerPrefs.SetFloat("AduioVolum", value);

            HKAudio.SetAudioEffectVolum(value);
        }
    }

   
}
