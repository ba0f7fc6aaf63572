/*
 * Singleton that holds the mercenary recruit state: the current `recruitType` (0, 1 or 2), read
 * across the recruit screens, and the two free-recruit flags. It answers cost and tip queries from
 * that state. It turns "recruit again" clicks into server requests through the recruit window's
 * checks. When results come back, it routes them to the window's single, ten or clear view
 * according to how many results there are.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKMercenRecruitManager : HKSingletonMonoBehaviour<HKMercenRecruitManager>
{
    /// <summary>
    /// Called with the server's free-recruit counters. It recomputes both flags and then refreshes
    /// the city tip.
    /// </summary>
    public void SetFreeRecruitState(int _putongFreeRecruitNum, int _shenshengFreeLastTime)
    {
        // Example: with a maximum of 5 free normal recruits, 4 used leaves one free; 5 used means
        // none.
        this.isPuTongFreeRecruit = (_putongFreeRecruitNum < HKGameParam.mercen_putong_recruit_free_max_count);
        // Only a remaining time of exactly 0 counts as a free recruit being available.
        this.isShenShengFreeRecruit = (_shenshengFreeLastTime == 0);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().MercenRecruitShowTips();
    }

    /// <summary>
    /// True if the normal module is open and a free normal recruit is left, or if the free god
    /// recruit is available.
    /// </summary>
    public bool VerifyRecruitTips()
    {
        return (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.NormalZhaoMu) && this.isPuTongFreeRecruit) || this.VerifyShengFreeRecruit();
    }

    public bool VerifyShengFreeRecruit()
    {
        return HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.GodZhaoMu) && this.isShenShengFreeRecruit;
    }

    /// <summary>
    /// `_type` is Gold only for type 0 and Diamond otherwise. Types 1 and 2 return their single and
    /// ten-draw diamond costs, and any other type returns 0 with Diamond.
    /// </summary>
    public int GetAgainCoin(out HKTreaSureDefine.TreaSureType _type)
    {
        _type = ((this.recruitType == 0) ? HKTreaSureDefine.TreaSureType.Gold : HKTreaSureDefine.TreaSureType.Diamond);
        if (this.recruitType == 2)
        {
            return HKGameParam.mercen_shensheng10_recruit_diamond;
        }
        if (this.recruitType == 1)
        {
            return HKGameParam.mercen_shensheng_recruit_diamond;
        }
        if (this.recruitType == 0)
        {
            return HKGameParam.mercen_putong_recruit_gold;
        }
        return 0;
    }

    /// <summary>
    /// Returns true only when a request was sent, which callers use to start their watchdog. State
    /// 2 from the window's check keeps the again button visible and sends nothing. Any other state
    /// hides the button and sends the request. Returns false when the window is missing or the type
    /// is not 0, 1 or 2.
    /// </summary>
    public bool AgainRecruit(UIButton btnAgain)
    {
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenRecruitWindow, false);
        if (window != null)
        {
            HKMercenRecruitWindow component = window.GetComponent<HKMercenRecruitWindow>();
            if (this.recruitType == 0)
            {
                int state = component.VerifyRecruitPutong(true);
                btnAgain.gameObject.SetActive(state == 2);
                if (state != 2)
                {
                    this.RequetRecruit(this.recruitType);
                }
                return state != 2;
            }
            if (this.recruitType == 1)
            {
                int state = component.VerifyRecruitShenSheng(true);
                btnAgain.gameObject.SetActive(state == 2);
                if (state != 2)
                {
                    this.RequetRecruit(this.recruitType);
                }
                return state != 2;
            }
            if (this.recruitType == 2)
            {
                int state = component.VerifyRecruitShenShengTen(true);
                btnAgain.gameObject.SetActive(state == 2);
                if (state != 2)
                {
                    this.RequetRecruit(this.recruitType);
                }
                return state != 2;
            }
        }
        return false;
    }

    /// <summary>
    /// The window's recruit buttons are disabled before the request goes out. Types 0, 1 and 2 map
    /// to the normal, god and god-ten requests. Other values send nothing.
    /// </summary>
    public void RequetRecruit(int type)
    {
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenRecruitWindow, false);
        if (window != null)
        {
            HKMercenRecruitWindow component = window.GetComponent<HKMercenRecruitWindow>();
            component.BtnStateForRecruit(false);
        }
        switch (type)
        {
        case 0:
            HKRequestManager.getInstance().MercenEnlist();
            return;
        case 1:
            HKRequestManager.getInstance().MercenShenShengRecruit();
            return;
        case 2:
            HKRequestManager.getInstance().MercenShenShengTenRecruit();
            return;
        default:
            return;
        }
    }

    /// <summary>
    /// Builds a mercenary result entry.
    /// </summary>
    public static void AddList(List<HKMercenAndItemModel> _list, HKMercenAndItemModel.recruityType _type, HKMercenBaseData _data)
    {
        HKMercenAndItemModel item = new HKMercenAndItemModel
        {
            type = _type,
            mercenBaseData = _data
        };
        _list.Add(item);
    }

    /// <summary>
    /// Builds an item result entry from an id and a count.
    /// </summary>
    public static void AddList(List<HKMercenAndItemModel> _list, HKMercenAndItemModel.recruityType _type, int itemId, int itemNum)
    {
        HKMercenAndItemModel item = new HKMercenAndItemModel
        {
            type = _type,
            itemId = itemId,
            itemNum = itemNum
        };
        _list.Add(item);
    }

    /// <summary>
    /// Does nothing unless the recruit window exists and is active in the hierarchy. The item info
    /// window is closed first so it does not cover the results.
    /// </summary>
    public static void SetRecruitData(List<HKMercenAndItemModel> _list)
    {
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MercenRecruitWindow, false);
        if (window == null)
        {
            return;
        }
        HKMercenRecruitWindow component = window.GetComponent<HKMercenRecruitWindow>();
        if (component != null && component.gameObject.activeInHierarchy)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemInfomationWindow, true);
            // Result count picks the view: 0 clears the detail, 1 shows the single view, and more
            // than 1 shows the ten view.
            if (_list.Count == 0)
            {
                component.ClearDetailWin();
                return;
            }
            if (_list.Count == 1)
            {
                component.SetRecruitSingleData(_list[0]);
            }
            if (_list.Count > 1)
            {
                component.SetTenData(_list);
            }
        }
    }

    /// <summary>
    /// 0, 1 and 2 are the only values the methods here act on.
    /// </summary>
    public int recruitType;

    public bool isPuTongFreeRecruit;

    public bool isShenShengFreeRecruit;
}
