/*
 * Lets the user choose a guild join limit made of a type and a grade, each picked from a list of
 * strings by stepping up or down with a pair of buttons, and sends the chosen pair of indices when
 * confirmed. OpenWin must run before the step buttons are used: it fills both lists from
 * HKGuildNetData and selects the stored indices. Stepping reads the label's current text and looks
 * up its position, so SetType and SetGrade keep each label and its index in step. The confirm
 * button sends currTypeIndex and currGradeIndex through HKRequestManager and hides the popup; the
 * cancel button and closeWin only hide it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKGuildCheckLimitTips : MonoBehaviour
{
    public UIButton btnTypeJian;
    public UIButton btnTypeAdd;
    public UILabel labelType;
    public UIButton btnGradeJian;
    public UIButton btnGradeAdd;
    public UILabel labelGrade;
    public UIButton btnYes;
    public UIButton btnNo;
    public GameObject closeWin;
    /// <summary>
    /// Positions in the two lists below; only SetType and SetGrade write them, and confirm sends
    /// them unchanged.
    /// </summary>
    private int currTypeIndex;
    private int currGradeIndex;
    /// <summary>
    /// Filled on the first OpenWin only, so later changes to the option lists in HKGuildNetData do
    /// not reach this popup.
    /// </summary>
    private List<string> guildLimitTypeList = new List<string>();
    private List<string> guildLimitGradeList = new List<string>();

    void Start()
    {
        // All six buttons share one handler, which tells them apart through UIButton.current.
        EventDelegate.Add(btnYes.onClick, OnBtnClick);
        EventDelegate.Add(btnNo.onClick, OnBtnClick);
        EventDelegate.Add(btnTypeJian.onClick, OnBtnClick);
        EventDelegate.Add(btnTypeAdd.onClick, OnBtnClick);
        EventDelegate.Add(btnGradeJian.onClick, OnBtnClick);
        EventDelegate.Add(btnGradeAdd.onClick, OnBtnClick);

        UIEventListener.Get(closeWin).onClick += OnCloseWin;
    }

    public void OpenWin()
    {
        AddLimitList();
    }
    private void OnBtnClick()
    {
        UIButton curBtn = UIButton.current;
        if(curBtn == btnYes)
        {
            // The server receives list positions, not the label strings.
            HKRequestManager.getInstance().GuildSetLimit(currTypeIndex,currGradeIndex);
            gameObject.SetActive(false);
        }
        else if(curBtn == btnNo)
        {
            gameObject.SetActive(false);
        }
        else if(curBtn == btnTypeJian)
        {
            ChangeType(labelType.text, false);
        }
        else if(curBtn == btnTypeAdd)
        {
            ChangeType(labelType.text);
        }
        else if(curBtn == btnGradeJian)
        {
            ChangeGrade(labelGrade.text, false);
        }
        else if(curBtn == btnGradeAdd)
        {
            ChangeGrade(labelGrade.text);
        }
    }
    private void AddLimitList()
    {
        if(guildLimitTypeList.Count == 0)
        {
            guildLimitTypeList = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLimitType.ToList();
            guildLimitGradeList = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLimitGrade.ToList();
        }
        // Every open restores the stored indices, dropping any stepping that was never confirmed.
        SetType(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLimitTypeIndex);
        SetGrade(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildLimitGradeIndex);
    }
    private void OnCloseWin(GameObject go)
    {
        if(go == closeWin)
        {
            gameObject.SetActive(false);
        }
    }
    private void ChangeType(string _type,bool add = true)
    {
        // The position comes from the shown text, so if two entries have the same text the first
        // one wins.
        int index = guildLimitTypeList.IndexOf(_type);
        if(add)
        {
            // Stepping up stops at the last entry: with 3 entries, index 1 becomes 2 and index 2
            // stays 2.
            if(index >= guildLimitTypeList.Count - 1)
            {
                index = guildLimitTypeList.Count - 1;
            }
            else
            {
                index = index + 1;
            }
        }
        else
        {
            // Stepping down stops at 0.
            index = index == 0 ? 0 : index - 1;
        }
        SetType(index);
    }
    private void SetType(int index)
    {
        currTypeIndex = index;
        labelType.text = guildLimitTypeList[index];
        // The step buttons are hidden at the ends: with 3 entries, index 0 hides the down button
        // and index 2 hides the up button.
        btnTypeAdd.gameObject.SetActive(currTypeIndex < guildLimitTypeList.Count - 1);
        btnTypeJian.gameObject.SetActive(currTypeIndex > 0);
    }
    private void ChangeGrade(string _Grade, bool add = true)
    {
        int index = guildLimitGradeList.IndexOf(_Grade);
        if(add)
        {
            if(index >= guildLimitGradeList.Count - 1)
            {
                index = guildLimitGradeList.Count - 1;
            }
            else
            {
                index = index + 1;
            }
        }
        else
        {
            index = index == 0 ? 0 : index - 1;
        }
        SetGrade(index);
    }
    private void SetGrade(int index)
    {
        currGradeIndex = index;
        labelGrade.text = guildLimitGradeList[index];
        btnGradeAdd.gameObject.SetActive(currGradeIndex < guildLimitGradeList.Count - 1);
        btnGradeJian.gameObject.SetActive(currGradeIndex > 0);
    }
}
