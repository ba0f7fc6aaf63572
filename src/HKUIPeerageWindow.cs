/*
 * Runs the peerage screen. On open it sets the viewed level to the one after the held peerage, or
 * -1 at max level. It builds the peerage list once, then fills the current card, the view card and
 * the list highlight. The buttons call HKPeerageManager (OnReceive, OnUpgrade, OnSelected), and
 * the _back methods refresh the screen after those calls. GetRightUnit returns a list entry's
 * object by peerage key. ClearData resets the build flag so the next open rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUIPeerageWindow : HKUIWindowBase, HKGuideCommpant
{
    public HKUIPeerageCard currentCard;
    public HKUIPeerageCard nextCard;

    public UIGrid PeerageListRoot;
    public HKUIPeerageUnit PeerageUnitPre;

    public UIScrollView RightScroll;

    public UILabel ViewTitle;

    /// <summary>
    /// Set once the list is built; only ClearData clears it.
    /// </summary>
    bool hasInit = false;
    /// <summary>
    /// Maps each key of HKPeerageDataManager.Datas to its list unit. It is used for the highlight
    /// refresh and for GetRightUnit.
    /// </summary>
    Dictionary<int, HKUIPeerageUnit> rightDict = new Dictionary<int, HKUIPeerageUnit>();

    HKPeerageManager manager { get { return HKSingletonMonoBehaviour<HKPeerageManager>.GetInstance(); } }

    public void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }
    public void ClearData()
    {
        hasInit = false;
    }
    public override void OnOpen()
    {
        if (manager.Data.isMax)//当前爵位，已经是最高了， -1让data分配第一个
        {
            manager.Data.ViewLevel = -1;
        }
        else
        {
            // The default view is the next level; for example, holding level 3 views level 4.
            manager.Data.ViewLevel = manager.Data.currentLevel + 1;
        }
        InitRightList();
        OnUpdateInfo();
    }
    public override void OnUpdateInfo()
    {
        UpdateCurrentModel();
        UpdateViewModel();
    }
    public void UpdateCurrentModel()
    {
        currentCard.ToInfo(manager.Data.currentModel);
        // The claim button is disabled once today's reward has been received.
        if (manager.Data.hasReceive)
        {
            currentCard.SetButton("已领取", false);
        }
        else
        {
            currentCard.SetButton("领取", true);
        }
        foreach (var item in rightDict.Values)
        {
            item.WhoIsCurrent();
        }

        // Scrolls so the held peerage is in view, deferred by 0.1 seconds. For example, level 5 of
        // 10 gives (5-1)/10 = 0.4. Level 9 gives 0.8, which is above 0.7 and so snaps to 1, the
        // end of the list.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, () =>
        {
            float percent = (float)(manager.Data.currentLevel - 1) / (float)HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().GetMaxLevel();
            if (percent > 0.7f)
            {
                percent = 1f;
            }
            RightScroll.SetDragAmount(0f, percent, false);
        });
    }
    public void UpdateViewModel()
    {
        nextCard.ToInfo(manager.Data.ViewModel);
        // With no view model, the card shows its empty panel and the heading is cleared.
        if (manager.Data.ViewModel == null)
        {
            ViewTitle.text = string.Empty;
            return;
        }
        // The upgrade button works only when viewing the level right after the held one and
        // HeroInteral reaches that model's need_integral. Any other viewed level gets a disabled
        // button.
        if (manager.Data.ViewLevel == manager.Data.currentLevel + 1)
        {
            nextCard.SetButton("爵位升级", manager.HeroInteral >= manager.Data.ViewModel.need_integral);
            ViewTitle.text = "下一爵位";
        }
        else
        {
            ViewTitle.text = "查看爵位";
            nextCard.SetButton("爵位升级", false);
        }
    }

    public void InitRightList()
    {
        if (hasInit)
        {
            return;
        }
        hasInit = true;
        // Old units are removed, then one unit is created per peerage model.
        HKFindTools.DestoryAllChildren(PeerageListRoot.transform);
        rightDict.Clear();
        HKUIPeerageUnit unit = null;
        GameObject unitObject = null;
        foreach (var item in HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().Datas)
        {
            unitObject = NGUITools.AddChild(PeerageListRoot.gameObject, PeerageUnitPre.gameObject);
            unitObject.SetActive(true);
            unit = unitObject.GetComponent<HKUIPeerageUnit>();
            unit.Init(item.Value);

            rightDict.Add(item.Key, unit);
        }
        PeerageListRoot.repositionNow = true;
    }

    public GameObject GetRightUnit(int _id)
    {
        if (rightDict.ContainsKey(_id))
        {
            var unitObject = rightDict[_id].gameObject;
            // The unit's GameObject is renamed to GuideItemObj before it is returned, and it keeps
            // that name afterwards.
            unitObject.name = "GuideItemObj";
            return unitObject;
        }
        // For an unknown key the error is logged and null is returned.
        HKDebug.Error("新手引导尝试获取找不到的爵位列表对象，查找的ID：" + _id);
        return null;
    }

    public void OnReceive()
    {
        manager.OnReceive();
    }
    public void OnReceive_back()
    {
        UpdateCurrentModel();
    }
    public void OnUpgrade()
    {
        manager.OnUpgrade();
    }

    public void OnUpgrade_Back()
    {
        UpdateCurrentModel();
        UpdateViewModel();
        // Uses the same scroll rule as UpdateCurrentModel, but applies it immediately instead of
        // after a delay.
        float percent = (float)(manager.Data.currentLevel - 1) / (float)HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().GetMaxLevel();
        if (percent > 0.7f)
        {
            percent = 1f;
        }
        RightScroll.SetDragAmount(0f, percent, false);
    }

    public void OnSelected(HKUIPeerageUnit _unit)
    {
        // Clicking the already selected unit does nothing. Otherwise the highlight moves and the
        // manager is told which model to view.
        if (HKUIPeerageUnit.current != _unit)
        {
            if (HKUIPeerageUnit.current != null)
            {
                HKUIPeerageUnit.current.ToNormal();
            }
            HKUIPeerageUnit.current = _unit;
            _unit.ToSelected();
            manager.OnSelected(_unit.data);
        }
    }

    public void OnReturn()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PeerageWindow);
    }

    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }
}
