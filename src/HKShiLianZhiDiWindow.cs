/*
 * Window for choosing a trial level and entering it: a set of level toggles, three mercenary
 * slots, the entry count and a skip cooldown countdown. It reads HKShiLianManager's Data through
 * two properties and forwards button actions to the manager. Opening registers with the guide
 * system, fills the view, selects the toggle for the enterable level, stops any running countdown
 * and requests the skip cooldown from the server.
 */
using UnityEngine;

public class HKShiLianZhiDiWindow : HKUIWindowBase, HKGuideCommpant
{
    public HKUILevelLimitsTips levelLimitsTips;
    public UILabel LvTitle;

    public UIToggle[] LvToggles;

    public MercenSimpleItem[] MercensInfo;
    public UIGrid MercensGrid;

    public UILabel RewardExp;
    public UILabel EnterTimesUILabel;
    public UIButton btnSetMercen;
    public UIButton btnGoFight;
    public UILabel label_Desc;

    //跳过PVE当前CD时间
    public UILabel label_SkipLastCDTime;
    private int lastTime = 0;

    HKShiLianDefine.ShiLianData data
    {
        get
        {
            return HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().Data;
        }
    }

    HKShiLianManager manager
    {
        get
        {
            return HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance();
        }
    }


    /// <summary>
    /// Slots are named "1" to "3" by position, and OnMercenItemClick parses that name as the slot
    /// number sent to the server.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < MercensInfo.Length; i++)
        {
            MercensInfo[i].OnItemClick = OnMercenItemClick;
            MercensInfo[i].name = (i + 1).ToString();
        }
    }

    public override void OnOpen()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
        label_Desc.text = HKSingletonMonoBehaviour<HKModelDescModelManager>.GetInstance().GetContent_i18nById(CommonTools.ModelDescEnum.ShiLianDesc);
        OnUpdateInfo();
        SetSelectedForOpenWin();
        StopTime();
        HKRequestManager.getInstance().sendGetSkipLastCDTime();
    }

    public override void OnClose()
    {
        StopTime();
        base.OnClose();
    }

    /// <summary>
    /// If no toggle carries the enterable level, nothing is selected and the title keeps its old
    /// text.
    /// </summary>
    void SetSelectedForOpenWin()
    {
        data.CurrentLv = manager.GetEnterLv();

        for (int i = 0; i < LvToggles.Length; i++)
        {
            if (LvToggles[i].GetComponent<HKUIShiLianToggle>().myLv == data.CurrentLv)
            {
                LvToggles[i].value = true;
                LvTitle.text = data.currentLvTitle;
                break;
            }
        }
    }

    /// <summary>
    /// An empty slot opens mercenary selection; a filled slot sends mercenary 0 for its number,
    /// removing the occupant.
    /// </summary>
    private void OnMercenItemClick(MercenSimpleItem _item)
    {
        if (_item.data == null)
        {
            OnChangeMercen();
        }
        else
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("移除了佣兵{0}", _item.data.model.m_name_i18n));
            HKRequestManager.getInstance().ShilianSetMercen(0, int.Parse(_item.name));
        }
    }

    public override void OnUpdateInfo()
    {
        // FightingMercens is keyed 1 to 3 with 0 meaning empty, and the loop is fixed at three, so
        // MercensInfo needs at least three items.
        for (int i = 0; i < 3; i++)
        {
            if (data.FightingMercens[i + 1] == 0)
            {
                MercensInfo[i].SetData(null);
            }
            else
            {
                MercensInfo[i].SetData(data.FightingMercens[i + 1]);
            }
        }

        RewardExp.text = "大量经验";
        EnterTimesUILabel.text = data.EnterTimes.ToString();

        btnSetMercen.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShilianSetMercenShowTips();
        btnGoFight.GetComponent<HKUIButton>().IsShowTips = HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ShilianFightShowTips();
    }

    public void OnChangeLv()
    {
        // NGUI also fires for the toggle turning off, so only the newly selected one is handled.
        if (!UIToggle.current.value) return;
        HKShiLianDefine.ShiLianLv lv = UIToggle.current.GetComponent<HKUIShiLianToggle>().myLv;
        // A level other than the enterable one shows its limits tip, and the selection snaps back
        // to the enterable level.
        if (lv != manager.GetEnterLv())
        {
            levelLimitsTips.SetData(HKSingletonMonoBehaviour<HKShiLianModelManager>.GetInstance().GetShiLianModelById((int)lv));
            SetSelectedForOpenWin();
        }
    }

    public void OnChangeMercen()
    {
        manager.ChangeMercen();
    }

    public void OnBuyEnterTimes()
    {
        manager.BuyEnterTimes();
    }

    public void OnReqEnterFuben()
    {
        manager.ReqEnterFuben();
    }

    public void OnReturnMainMenu()
    {
        // hasReOpen comes from the base window; without it, closing also opens JingJiChangWindow
        // on its PvE group with the shop.
        if (hasReOpen)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow);
        }
        else
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow);
            Table_ModuleOpenModel jigsawById = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.TanXian);
            JingJiChangWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow, false);
            window.ShowGroup(JingJiChangWindow.GroupStyle.Pve, jigsawById.model_name_i18n);
            window.SetShop(HKUIDefine.WindowType.ShopWindow);
        }
    }

    /// <summary>
    /// Restarts the countdown; InvokeRepeating calls UpdatePassTime at once and then every second.
    /// </summary>
    public void SetSkipLastCD(int _lastTime)
    {
        StopTime();
        if (_lastTime > 0)
        {
            lastTime = _lastTime;
            InvokeRepeating("UpdatePassTime", 0, 1f);
        }
        else
        {
            label_SkipLastCDTime.text = "可以使用";
        }
    }

    /// <summary>
    /// Shows the remaining time and then decrements: 3 shows 3, 2, 1, and then the ready text when
    /// it reaches 0 and stops.
    /// </summary>
    void UpdatePassTime()
    {
        label_SkipLastCDTime.text = CommonTools.GetMinTypeBySecond(lastTime);
        if (lastTime <= 0)
        {
            label_SkipLastCDTime.text = "可以使用";
            this.StopTime();
        }
        lastTime--;
    }

    /// <summary>
    /// Called on open and close, so no countdown outlives the window.
    /// </summary>
    public void StopTime()
    {
        lastTime = 0;
        CancelInvoke("UpdatePassTime");
    }

    public void closeWindow()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow);
    }

    public void GuideProgress(HKGuideBaseData _baseData)
    {

    }

    public void GuideClear()
    {

    }
}
