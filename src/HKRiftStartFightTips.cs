/*
 * Runs a short countdown popup before a rift fight. SetData shows the panel, closes the joystick
 * panel, fills the defender and attacker slots, and starts a one-second repeating tick from 4.
 * Each UpdatePassTime tick writes the count to the label. When the count reaches zero, Close stops
 * the tick, hides the panel, reopens the joystick and starts the automatic AI through
 * HKRiftNetData.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKRiftStartFightTips : MonoBehaviour
{
    public GameObject closeBGObj;
    public HKPlayerItem[] defensePlayers;
    public HKPlayerItem[] dekaronPlayers;
    public UILabel labelLastTime;
    private int lastTime;

    void Start()
    {
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
    }

    void OnCloseClick(GameObject go)
    {
    }
    void Close()
    {
        StopTime();
        gameObject.SetActive(false);
        //打开摇杆
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().StartAutoAi();   
    }
    public void SetData(List<PlayerItemModel> _defensePlayers,List<PlayerItemModel> _dekaronPlayers)
    {
        gameObject.SetActive(true);
        //关闭摇杆
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel, true);
        SetPlayers(_defensePlayers, _dekaronPlayers);
        // StopTime cancels any tick that is still running so two countdowns never overlap. It also
        // zeroes lastTime, so the start value must be set after it.
        StopTime();
        lastTime = 4;
        // With zero delay the first tick runs at once, so the label shows 4, 3, 2, 1, 0 and Close
        // runs on the fifth tick.
        InvokeRepeating("UpdatePassTime", 0, 1f);
    }
    public void SetPlayers(List<PlayerItemModel> _defensePlayers, List<PlayerItemModel> _dekaronPlayers)
    {
        int defenseCount = 0;
        // defenseCount stays 0 when there are no defenders, and then every attacker slot is hidden as well.
        if(_defensePlayers!=null&&_defensePlayers.Count>0)
        {
            defenseCount = _defensePlayers.Count;
        }
		// Each defender slot with a matching list entry is filled and shown. Slots beyond the list
		// length, or all slots when the list is null, are hidden.
		for (int i = 0; i < defensePlayers.Length; i++)
		{
            if (_defensePlayers != null && _defensePlayers.Count > i)
            {
                defensePlayers[i].SetData(_defensePlayers[i]);
                defensePlayers[i].gameObject.SetActive(true);
            }
            else
            {
                defensePlayers[i].gameObject.SetActive(false);
            }
		}
        for (int i = 0; i < dekaronPlayers.Length; i++)
        {
            // Attacker slots follow the same index rule but also require at least one defender.
            if (defenseCount>0 && _dekaronPlayers != null && _dekaronPlayers.Count > i)
            { 
                dekaronPlayers[i].SetData(_dekaronPlayers[i]); 
                dekaronPlayers[i].gameObject.SetActive(true);
            }
            else
            {
                dekaronPlayers[i].gameObject.SetActive(false);
            }
        }
    }
    private void UpdatePassTime()
    {
        labelLastTime.text = lastTime.ToString();
        if(lastTime<=0)
        {
            Close();
        }
        // After Close, the decrement leaves lastTime at -1, but CancelInvoke has already stopped
        // further ticks.
        lastTime--;
    }
    public void StopTime()
    {
        lastTime = 0;
        CancelInvoke("UpdatePassTime"); 
    }
}
