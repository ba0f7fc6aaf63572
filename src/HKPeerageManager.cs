/// <summary>
/// Keeps the hero's peerage level and gift-receipt flag, and keeps the peerage window and the city
/// tip in step with them. OnReceive and OnUpgrade only send requests. The server's answer arrives
/// in OnInfoBack, which compares the incoming level with the stored one to pick an upgrade,
/// downgrade, receive or plain refresh path, and in every case then rechecks the city peerage tip.
/// The window is looked up afresh on each use and may be absent, so most paths test it for null.
/// ViewLevel picks the level the window previews, and -1 means none.
/// </summary>
public class HKPeerageManager : HKSingletonMonoBehaviour<HKPeerageManager>
{
    public HKPeerageDefine.PeerageData Data = new HKPeerageDefine.PeerageData();

    public void ClearData()
    {
        this.Data = new HKPeerageDefine.PeerageData();
        if (null != this.window)
            this.window.ClearData();
    }

    private HKUIPeerageWindow window
    {
        get
        {
            return HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKUIPeerageWindow>(HKUIDefine.WindowType.PeerageWindow, false);
        }
    }

    public int HeroInteral
    {
        get
        {
            return (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currTitleIntegral;
        }
    }

    /// <summary>
    /// True when the module is open and either the gift is unclaimed or the hero's integral reaches
    /// the next level's need_integral. For example, integral 120 against a need of 100 gives true,
    /// and 80 gives false unless the gift is unclaimed.
    /// </summary>
    public bool HasBlueTips
    {
        get
        {
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.cityHeadIco))
                return false;
            if (!this.Data.hasReceive)
                return true;
            if (this.Data.NextModel != null && this.HeroInteral >= this.Data.NextModel.need_integral)
                return true;
            return false;
        }
    }

    public void OnInfoBack(int _lv, bool _hasReceive)
    {
        HKDebug.Log((object)("爵位等级：" + (object)_lv + "。 礼包：" + (object)_hasReceive), "g", "HKDEBUG");
        // Upgrade path: ViewLevel moves to the next level, so lv 5 previews 6, or to -1 at max
        // level. OnUpgrade_Back sets it to currentLevel + 1 again when the window exists.
        if (_lv > this.Data.currentLevel)
        {
            this.Data.currentLevel = _lv;
            this.Data.hasReceive = _hasReceive;
            if (!this.Data.isMax)
                this.Data.ViewLevel = _lv + 1;
            else
                this.Data.ViewLevel = -1;
            this.OnUpgrade_Back();
        }
        else if (_lv < this.Data.currentLevel)
        {
            this.Data.currentLevel = _lv;
            this.Data.hasReceive = _hasReceive;
            if (null != this.window)
                this.window.OnUpdateInfo();
        }
        else if (_hasReceive != this.Data.hasReceive)
        {
            this.Data.currentLevel = _lv;
            this.Data.hasReceive = _hasReceive;
            this.OnReceive_back();
        }
        else
        {
            this.Data.currentLevel = _lv;
            this.Data.hasReceive = _hasReceive;
            if (null != this.window)
                this.window.OnUpdateInfo();
        }
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckPeerage();
    }

    public void OnReceive()
    {
        HKRequestManager.getInstance().reqPeerageRewardReceive();
    }

    /// <summary>
    /// Refreshes the current model only when the peerage window exists, then rechecks the city tip.
    /// </summary>
    public void OnReceive_back()
    {
        if (null != this.window)
            this.window.UpdateCurrentModel();
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckPeerage();
    }

    public void OnUpgrade()
    {
        HKRequestManager.getInstance().reqPeerageUpgrade();
    }

    public void OnUpgrade_Back()
    {
        if (null == this.window)
            return;
        this.Data.ViewLevel = this.Data.currentLevel + 1;
        this.window.UpdateCurrentModel();
        this.window.UpdateViewModel();
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckPeerage();
    }

    public void OnSelected(PeerageModel _model)
    {
        if (_model.level == this.Data.currentLevel)
            _model = this.Data.NextModel;
        if (_model != null)
            this.Data.ViewLevel = _model.level;
        else
            this.Data.ViewLevel = -1;
        this.window.UpdateViewModel();
    }
}
