/*
 * Match lobby: fills hero slots from server data and runs a one-second tick until the match
 * starts. Slot numbers start at 1 and follow the array order. UpdatePassTime counts up while the
 * manager state is Matching and counts down after MatchSuccess, entering the scene at zero. In any
 * other state the counter stays put. SetData and MatchSuccess cancel the repeating call before
 * starting it again, so only one runs at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUIHuntKillMatchWindow:MonoBehaviour
{
    public GameObject leftContainer;
    public UILabel labelTime;
    public UIButton btnCancelMatch;
    public HKHuntKillMatchItem[] itemList;
    private int time = 0;
    private void Awake()
    {
        for (int i=0;i<itemList.Length;i++)
        {
            HKHuntKillMatchItem item = itemList[i];
            // Slot n maps to dictionary key n or list element n-1 in the SetData overloads.
            item.index = i + 1;
            item.OnAddHeroClick += OnAddHeroClick;
        }
        EventDelegate.Add(this.btnCancelMatch.onClick, OnBtnClick);
    }

    private void OnBtnClick()
    {
        UIButton current = UIButton.current;
        if (current==this.btnCancelMatch)
        {
            HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().RequestHuntKillCancelMatch();
        }
    }

    private void OnAddHeroClick()
    {
		
    }

    public void SetData(Dictionary<int, HKHuntKillRoleModel> dic,int _time)
    {
        // Cancelling first stops repeated SetData calls from stacking InvokeRepeating timers.
        this.OnCloseWin();
        this.time = _time;
        // The first tick runs at once, so the label shows _time straight away.
        this.InvokeRepeating("UpdatePassTime", 0, 1);
        foreach(HKHuntKillMatchItem item in itemList)
        {
            if(dic.ContainsKey(item.index))
            {
                item.SetData(dic[item.index]);
            }
            else
            {
                item.SetData(null);
            }
        }
    }

    public void SetData(List<HKHuntKillRoleModel> _list, int _time)
    {
        // Only this overload shows the cancel button; the dictionary overload leaves it as it was.
        this.btnCancelMatch.gameObject.SetActive(true);
        this.time = _time;
        this.OnCloseWin();
        this.InvokeRepeating("UpdatePassTime", 0, 1);
        foreach (HKHuntKillMatchItem item in itemList)
        {
            // For example, a 3-element list fills slots 1 to 3, while slot 4 needs Count > 3 and
            // is emptied.
            if (_list.Count > item.index - 1)
            {
                item.SetData(_list[item.index-1]);
            }
            else
            {
                item.SetData(null);
            }
        }
    }

    /// <summary>
    /// Sets every slot whose index matches.
    /// </summary>
    public void SetDataByIndex(HKHuntKillRoleModel _model, int _index)
    {
        foreach (HKHuntKillMatchItem item in itemList)
        {
            if (item.index == _index)
            {
                item.SetData(_model);
            }
        }
    }

    /// <summary>
    /// Empties every slot holding that hero id. A roleId of 0 matches the already-empty slots,
    /// which stay empty.
    /// </summary>
    public void DelHeroItem(int roleId)
    {
        foreach (HKHuntKillMatchItem item in itemList)
        {
            if (item.heroId == roleId)
            {
                item.SetData(null);
            }
        }
    }

    /// <summary>
    /// Fills the first empty slot in array order; if every slot is taken, the model is dropped.
    /// </summary>
    public void AddHeroItem(HKHuntKillRoleModel model)
    {
        foreach (HKHuntKillMatchItem item in itemList)
        {
            if (item.heroId == 0)
            {
                item.SetData(model);
                return;
            }
        }
    }

    public void MatchSuccess()
    {
        this.labelTime.text = string.Empty;
        this.btnCancelMatch.gameObject.SetActive(false);
        // Restarts the counter at 6. In the MatchSuccess state the ticks show 6, 5 … 0, and the
        // scene is entered on the tick that shows 0, about six seconds after this call.
        this.time = 6;
        this.OnCloseWin();
        this.InvokeRepeating("UpdatePassTime", 0, 1);
    }

    public void MatcheSuccessForRandom()
    {
        this.btnCancelMatch.gameObject.SetActive(false);
    }

    private void UpdatePassTime()
    {
        labelTime.text = time.ToString();
        if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().huntKillMatchState == global::HKHuntKillDefine.HuntKillMatchState.Matching)
        {
            time++;
        }
        else if (HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().huntKillMatchState ==global::HKHuntKillDefine.HuntKillMatchState.MatchSuccess)
        {
            // The repeat is cancelled before entering the scene, so the scene call fires only
            // once.
            if (time==0)
            {
                this.OnCloseWin();
                HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().EnterLeiShaScene();
            }
            else
            {
                time--;
            }
        }
    }

    public void OnCloseWin()
    {
        this.CancelInvoke("UpdatePassTime");
    }
}
