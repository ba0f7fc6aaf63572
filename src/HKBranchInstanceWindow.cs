/*
 * Branch instance selection screen that splits instances into pages of four cards. RefreshPages
 * groups instances by unlock level, orders them, and fills Pages while registering missing
 * BranchInstanceData in the manager. OnUpdateInfo renders the CurrentPage entry. CurrentPage is
 * not reset on open, so the last viewed page carries over unless JumpPageByInstanceId moves it.
 */
using UnityEngine;
using System.Collections.Generic;
using HKBranchInstanceDefine;

public class HKBranchInstanceWindow : HKUIWindowBase,HKGuideCommpant
{
    public List<UICardPage> Pages = new List<UICardPage>();
    public HKUIBranchCard[] Cards;
    private int CurrentPage;
    public HKUIBranchQuiackAttackAward branchQuiackAttackAward;
    public UIGrid CardRoot;
    public HKUIButton[] Buttons;
    private void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, GetType().FullName);
    }
   private HKBranchInstanceManager manager{get{return HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance();}}
    /// <summary>
    /// Closes this window and returns to the arena window, showing its PVE group titled with the
    /// adventure module's name and its shop.
    /// </summary>
    public void OnReturn()
    {
        Table_ModuleOpenModel doomModel = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.TanXian);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BranchInstanceWindow);
        JingJiChangWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow);
        window.ShowGroup(JingJiChangWindow.GroupStyle.Pve, doomModel.model_name_i18n);
        window.SetShop(HKUIDefine.WindowType.ShopWindow);
    }

    public void NextPage()
    {
        if (CurrentPage < Pages.Count - 1)
        {
            CurrentPage++;
            OnUpdateInfo();
        }
    }

    public void LastPage()
    {
        if (CurrentPage > 0)
        {
            CurrentPage--;
            OnUpdateInfo();
        }
    }

    public override void OnOpen()
    {
        RefreshPages();
        OnUpdateInfo();
    }

    public void RefreshPages()
    {
        Pages.Clear();
        int pageIndex = 0;
        var list = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().instanceModels;
        // Groups instances by unlock level. Each level holds one id with difficulty 1 as NormalId,
        // and any other difficulty as HardId; a later instance of the same kind overwrites the
        // earlier one.
        Dictionary<int/*lv*/, UISortUnit> Dic = new Dictionary<int, UISortUnit>();
        BranchInstanceData data = null;
        foreach (var item in list)
        {
            if (item.Value.instance_type != (int)HKInstanceModelManager.InstanceType.BranchInstance)
                continue;

            if (!manager.Datas.ContainsKey(item.Key))
            {
               // Existing entries are kept, so their entry counters survive a refresh.
               data = new BranchInstanceData(item.Key, item.Value.defence_instance_config_id);
                manager.Datas.Add(item.Key, data);
            }

            if (!Dic.ContainsKey(item.Value.doom_open_level))
            {
                Dic.Add(item.Value.doom_open_level, new UISortUnit() { lv = item.Value.doom_open_level});
            }

            if (item.Value.difficulty == 1)
            {
                Dic[item.Value.doom_open_level].NormalId = item.Key;
            }
            else
            {
                Dic[item.Value.doom_open_level].HardId = item.Key;
            }
        }

        List<UISortUnit> sortList = new List<UISortUnit>();
        foreach (var item in Dic.Values)
        {
            sortList.Add(item);
        }

        // Sorting by unlock level lets each level's normal and hard instances sit next to each
        // other in ascending level order.
        sortList.Sort((UISortUnit a, UISortUnit b) =>
        {
            return a.lv.CompareTo(b.lv);
        });
        foreach (var item in sortList)
        {
            data = manager.Datas[item.NormalId];
            SetPage(ref pageIndex, data);

            data = manager.Datas[item.HardId];
            SetPage(ref pageIndex, data);
        }
    }
    /// <summary>
    /// Appends one instance to the page at pageIndex, creating pages as needed, so no page holds
    /// more than four ids. For example, three levels give six entries: page 0 holds four and page 1
    /// holds two.
    /// </summary>
    void SetPage(ref int pageIndex, BranchInstanceData _data)
    {
        // The very first call starts with pageIndex 0 and an empty list, so it creates page 0.
        if (Pages.Count == pageIndex)
        {
            Pages.Add(new UICardPage());
        }
        if (Pages[pageIndex].Ids.Count == 4)
        {
            Pages.Add(new UICardPage());
            pageIndex++;
        }

        UICardPage page = Pages[pageIndex];

        page.Ids.Add(_data.InstanceModel.id);
        // A new page starts with MaxLevel 0, so the first entry sets MaxLevel whenever its level
        // is positive. MinLevel is taken from the first entry and lowered by later ones.
        if (page.Ids.Count == 1 || _data.InstanceModel.grade_limit_low < page.MinLevel)
        {
            page.MinLevel = _data.InstanceModel.grade_limit_low;
        }
        if (_data.InstanceModel.grade_limit_low > page.MaxLevel)
        {
            page.MaxLevel = _data.InstanceModel.grade_limit_low;
        }
    }

    /// <summary>
    /// Switches to the first page listing the instance id. Nothing changes if no page contains it.
    /// </summary>
    public void JumpPageByInstanceId(int _instanceId)
    {
        foreach (var item in Pages)
        {
            if (item.Ids.IndexOf(_instanceId) != -1)
            {
                CurrentPage = Pages.IndexOf(item);
                OnUpdateInfo();
                return;
            }
        }
    }

    /// <summary>
    /// Fills up to four cards from the current page and hides the unused ones. The card grid is
    /// then flagged for repositioning because its visible children changed.
    /// </summary>
    public override void OnUpdateInfo()
    {
        UICardPage currentPage = Pages[CurrentPage];
        for (int i = 0; i < 4; i++)
        {
            if (i < currentPage.Ids.Count)
            {
                Cards[i].SetData(HKSingletonMonoBehaviour<HKBranchInstanceManager>.GetInstance().Datas[currentPage.Ids[i]]);
                Cards[i].gameObject.SetActive(true);
            }
            else
            {
                Cards[i].gameObject.SetActive(false);
            }
        }
        CardRoot.repositionNow = true;
        // A single page counts as the last page, so Buttons[0] is shown and Buttons[1] hidden. On
        // the first of several pages the reverse holds, and middle pages show both.
        if (CurrentPage == Pages.Count - 1)
        {
            Buttons[0].gameObject.SetActive(true);
            Buttons[1].gameObject.SetActive(false);
        }
        else if (CurrentPage == 0)
        {
            Buttons[0].gameObject.SetActive(false);
            Buttons[1].gameObject.SetActive(true);
        }
        else
        {
            Buttons[0].gameObject.SetActive(true);
            Buttons[1].gameObject.SetActive(true);
        }
    }

    #region 事件
    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }
    public void GuideClear()
    {

    }
    #endregion 事件
}
