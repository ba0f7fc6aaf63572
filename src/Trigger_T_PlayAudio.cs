/*
 * Plays a sound effect or music. Params[0] chooses an effect when true and music when false,
 * Params[1] is the clip name, and the float in Params[2] is passed along. Effects use the
 * Params[3] position unless it converts to the zero vector.
 */
using System;
using UnityEngine;

public class Trigger_T_PlayAudio : NewTriggerBase
{
    private string Name = "播放音效";
    public Trigger_T_PlayAudio()
    {
    }
    public override string GetName()
    {
        return Name;
    }
    public override void Executed(GameObject target, Action<bool> callback)
    {
        if (bool.Parse(Params[0]))
        {
            // The zero vector is treated as "no position", so a sound placed exactly at the origin
            // also plays without a position.
            if (HKTranslateTools.StringToVector3(Params[3]) == default(Vector3))
            {
                HKAudio.Play(Params[1], float.Parse(Params[2]));
            }
            else
            {
                HKAudio.Play(Params[1], HKTranslateTools.StringToVector3(Params[3]), float.Parse(Params[2]));
            }
        }
        else
        {
            HKAudio.PlayMusic(Params[1], float.Parse(Params[2]));
        }
    }
}
