using System;
using UnityEngine;

/// <summary>
/// In-stage switch bar with up to three mercenary slots. OnUpdateInfo fills the slots in ascending
/// order of the index keys. It highlights the mercenary the hero currently has out and swaps in a
/// dead card for dead ones. SelectedMercen asks HKGuanQiaPlay to switch and starts a 30-second
/// cooldown. Update counts the cooldown down only while the stage is in Procing and writes the
/// remaining whole seconds on the other slots. When opened, the bar is moved under the hero info
/// window.
/// </summary>
public class HKUIMercenSwitchWindow : HKUIWindowBase
{
    public HKUIKeyValueUnit[] Mercenls;
    
    [HideInInspector]
    public HKUIKeyValueUnit current;

    public GameObject window;

    public UISprite[] DeadCards;

    /// <summary>
    /// Remaining cooldown in seconds. currentCd holds the whole-second value shown on the slots.
    /// </summary>
    private float Cd;
    private int currentCd;

    private bool hasInit;

    public void SelectedMercen()
    {
        // Selection is refused while the shown countdown is above zero.
        if (currentCd > 0)
        {
            return;
        }

        if (current == null)
        {
            return;
        }


        HKUIButton currButton = HKUIButton.current;
        // Button ids are objects, so a non-int id is ignored. OnUpdateInfo marks empty slots with
        // -1.
        if (currButton.id.GetType() != typeof(int))
        {
            return;
        }
        var id = (int)currButton.id;
        if (id == -1)//表示为添加佣兵
        {
            return;
        }
        // 开始拖动的猎人和场上相应位置的猎人不是同一个人
        if (HKGuanQiaPlay.Instance.SwitchMercen(id))
        {
            //更换丑数ui里的猎人id为当前猎人
            HKUIKeyValueUnit thisMercen = currButton.GetComponent<HKUIKeyValueUnit>();

            // The chosen slot turns white and becomes current. Every other slot turns grey.
            for (int i = 0; i < Mercenls.Length; i++)
            {
                if(Mercenls[i]==thisMercen)
                {
                    Mercenls[i].SetIconColor(Color.white);
                    current = Mercenls[i];
                }
                else
                {
                    Mercenls[i].SetIconColor(HKUIFontColor.GreyPic);
                }
            }
            
            Cd = 30;

            OnUpdateInfo();
        }
    }

    private void Update()
    {
        if (Cd <= 0)
        {
            return;
        }

        // The countdown is paused whenever the stage is not in the Procing state.
        if(HKGuanQiaPlay.Instance.data.currentState != GuanQiaState.Procing)
        {
            return;
        }
        Cd -= Time.deltaTime;
        // Whole-second display value. For example, Cd 29.4 gives 30 and Cd 0.2 gives 1.
        var t = (int)Cd + 1;
        // Labels are rewritten only when the whole-second value changes, not every frame.
        if (Cd > 0 && t == currentCd)
        {
            return;
        }
        currentCd = t;
        // On expiry, currentCd goes back to 0, which allows selection again, and every slot label
        // is cleared.
        if (Cd <= 0)
        {
            currentCd = 0;
            for (int i = 0; i < Mercenls.Length; i++)
            {
                Mercenls[i].SetValue(string.Empty);
            }
        }
        else
        {
            for (int i = 0; i < Mercenls.Length;i++)
            {
                // The current slot shows no number.
                if(Mercenls[i] != current)
                {
                    Mercenls[i].SetValue(currentCd.ToString());
                }
            }
        }
    }

    public override void OnOpen()
    {
        // The window closes itself when the config flag is off or CommonTools says the bar should
        // not be shown.
        if (!HKDevSystemConfig.MercenSwitch)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenSwitchWindow);
            return;
        }
        if (!CommonTools.IsShowMercenSwitchWin())
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenSwitchWindow);
            return;
        }
        SetWindowParant();
        OnUpdateInfo();
    }
    
    public override void OnUpdateInfo()
    {
        // i is the slot index, and whileCount is the 1-based key into m_indexDic.
        int i = 0;
        int whileCount = 1;
        int maxLength = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.Count;
        
        HKDebug.Log("刷新佣兵：队列大小：" + maxLength, "g", "HKDEBUG");
        
        for (i = 0;  i< maxLength; i++)
        {
            // A missing key advances whileCount, and i-- keeps the same slot for the next key.
            // With keys {1,3}, slot 0 gets key 1, key 2 is skipped, and slot 1 gets key 3.
            if (!HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic.ContainsKey(whileCount))
            {
                whileCount++;
                
                i--;
            }
            else
            {
                var id = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic[whileCount];

                whileCount++;

                Mercenls[i].gameObject.SetActive(true);

                HKMercenBaseData data = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(id);
                Mercenls[i].SetData(string.Empty, string.Empty, data.model.icon);

                Mercenls[i].SetIconColor(HKUIFontColor.GreyPic);
                var btn = Mercenls[i].GetComponent<HKUIButton>();
                btn.SetId(data.id);

                // The slot becomes current when an active follower of the hero has the same id as
                // this mercenary's model.
                foreach (var val in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Values)
                {
                    if (val != null && val.Data.id == data.model.id && val.gameObject.activeSelf)
                    {
                        Mercenls[i].SetIconColor(Color.white);
                        current = Mercenls[i];
                    }
                }
                HKDebug.Log("刷新佣兵:" + id, "g", "HKDEBUG");

                // Dead mercenaries show the dead card in place of the icon. Both are set either
                // way, so a reused slot is never left stale.
                if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().DeadMercenIds.Contains(id))
                {
                    Mercenls[i].Icon.enabled = false;
                    DeadCards[i].enabled = true;
                }
                else
                {
                    Mercenls[i].Icon.enabled = true;
                    DeadCards[i].enabled = false;
                }
            }
        }

        // Slots after the filled ones, up to three, are hidden and given id -1, which
        // SelectedMercen ignores.
        for (; i < 3; i++)
        {
            Mercenls[i].gameObject.SetActive(false);
            var btn = Mercenls[i].GetComponent<HKUIButton>();
            btn.SetId(-1);
        }
    }

    public void UpdateCurrentHp()
    {
        if(current == null)
        {
            return;
        }

        if(window == null)
        {
            return;
        }

        if(!window.activeInHierarchy)
        {
            return;
        }

        // Only the first active follower is used. Its hp is cut to an int and then divided by
        // hp_max, so hp 50 of 200 gives 0.25.
        foreach (var mercen in HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.mercenLs.Values)
        {
            if (mercen != null && mercen.gameObject.activeSelf)
            {  
                current.SetProc((int)mercen.Data.hp/(float)mercen.Data.hp_max);
                break;
            }
        }
    }

    /// <summary>
    /// /设置窗口父类
    /// </summary>
    private void SetWindowParant()
    {
        GameObject obj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        if (obj != null && window != null)
        {
            // Placed under the hero info window's top-left anchor at unit scale with a fixed
            // offset. An HKLifeWithTarget is added if missing and pointed at this window's
            // transform.
            window.transform.parent = obj.GetComponent<HKHeroInfoWindow>().topLeftOffset;
            window.transform.localScale = Vector3.one;
            window.transform.localPosition = new Vector3(18f, 15, 0);
            HKLifeWithTarget lifeTar = window.GetComponent<HKLifeWithTarget>();
            if (lifeTar == null)
            {
                lifeTar = window.AddComponent<HKLifeWithTarget>();
            }
            lifeTar.SetTarget(this.transform, 0, -1, false);
            lifeTar.SetActiveWithTarget(true);
        }
    }
}
