/*
 * Fixed UI sounds, each passing a set audio ID to HKAudio.Play; all play at volume 1 except the
 * dialog sound, which defaults to 0.3.
 */
using UnityEngine;

/**
* 类名: HKAudioCommon.cs
* 描述: 音频管理类
*/
public class HKAudioCommon 
{
    public static void playSelected()
    {
        HKAudio.Play("Sound_UI_Item_Selected", 1);
    }

    public static void playOk()
    {
        HKAudio.Play("Sound_UI_Button_Confirm", 1);
    }

    public static void playCancel()
    {
        HKAudio.Play("Sound_UI_Button_Cancel", 1);
    }

    public static void playSysMsg( float _volume = 0.3f)
    {
        HKAudio.Play("Sound_UI_DialogIn", _volume);
    }
}
