/*
 * A general row that shows a key, a value and, optionally, an icon, a progress slider and a burst
 * effect. Every setter skips widgets that are not assigned, so one prefab can use only some of
 * them. ShowIntoPar schedules the burst and a sound after a delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUIKeyValueUnit : MonoBehaviour
{
    ////炸开的特效
    public ParticleSystem intoPar;
    public UILabel Key;
    public UILabel Value;
    public UISprite Icon;
    public UISlider Proc;

    public void SetProc(float _proc)
    {
        if (Proc != null)
        {
            Proc.value = _proc;
        }
    }
    /// <summary>
    /// 设置
    /// </summary>
    public void SetData(string _key, string _value)
    {
        if (Key != null)
        {
            Key.text = _key;
        }
        if (Value != null)
        {
            Value.text = _value;
        }
    }

    public void SetValue(string _value)
    {
        if (Value != null)
        {
            Value.text = _value;
        }
    }
    public void SetData(string _key, string _value, string _icon)
    {
        if (Key != null)
        {
            Key.text = _key;
        }
        if (Value != null)
        {
            Value.text = _value;
        }
        if (Icon != null)
        {
            // The atlases to search are gathered in this order: all item atlases, only the first
            // mercenary atlas, all common atlases, then all skill atlases.
            List<string> atlasList = new List<string>();
            atlasList.AddRange(HKAtlasDefine.ITEM_ICON);
            atlasList.Add(HKAtlasDefine.MERCEN_ICON[0]);
            atlasList.AddRange(HKAtlasDefine.COMMON_ICON);
            atlasList.AddRange(HKAtlasDefine.SKILL_ICON);
            HKIconManager.SetImage(Icon, atlasList.ToArray(), _icon);
        }
    }

    public void SetIconColor(Color _color)
    {
        if (Icon != null)
        {
            Icon.color = _color;
        }
    }
    /// <summary>
    /// 播放炸开特效
    /// </summary>
    public void ShowIntoPar(float _delayTime)
    {
        if (intoPar != null)
        {
            // If intoPar is unassigned, nothing is scheduled, and that includes the sound.
            vp_Timer.In(_delayTime, delegate ()
            {
                //数字炸
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoPar, false);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoPar, true);
                HKAudio.Play("Sound_UI_Item_Punch");
            });
        }
    }
}
