/*
 * Drives the hero HUD header: name, head icon, level, power, experience or HP bars, VIP level,
 * buffs, the scene title and a per-second clock or countdown. ChangeStyle takes the loaded scene
 * name and switches between the main-city layout and the instance layout. It picks the title and,
 * for some scenes, starts a local countdown with SetTimer then StartTimer, then schedules
 * UpdatePassTime every second. UpdatePassTime shows the clock in the city, the local countdown, or
 * stage time from HKGuanQiaPlay with stars and a timeout. Update refreshes stats through
 * PropertyUpdate every fifth frame, and the static _instance lets static helpers reach the live
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;



public class HKHeroInfoWindow:HKUIWindowBase, HKGuideCommpant {

    /// <summary>
    /// Set in Awake to the window that woke last; HeroBuffUpdate and GuideShowMask read it and do
    /// nothing or return false while it is null.
    /// </summary>
    private static HKHeroInfoWindow _instance;

    /// <summary>
    /// ChangeStyle sets this from the scene name, and UpdatePassTime and PropertyUpdate branch on
    /// it to choose the city or instance behaviour.
    /// </summary>
    public bool isCity { get { return _InCity; } set { _InCity = value; } }
    public bool isShilian { get { return _isShilian; } set { _isShilian = value; } }

    #region 成员变量

    public Transform Offset;
    /// <summary>
    /// Show places each entry 340 units up and tweens it back to zero; ChangeStyle also hides entry
    /// 0 in the ShiLianZhiDi scene, so the array needs at least one entry.
    /// </summary>
    public Transform[] offsetArr; //主界面部分偏移数组

    public Transform topOffset;//top边界控制偏移
    public Transform topRightOffset;
    public Transform topLeftOffset;
    public Transform m_rightOffset;
    /// <summary>
    /// ChangeStyle activates cityGoArr only in the main city and fubenGoArr only outside it.
    /// </summary>
    public GameObject[] cityGoArr;
    public GameObject[] fubenGoArr;

    public UISprite pauseIcoBtn;
    public UILabel sceneNameLabel;
    public UILabel m_timeLabel;
    public UISprite sceneNameBg;//界面顶部中间关卡信息背景(动态改变宽度)
    /// <summary>
    /// ChangeStyle disables it and resets the time label alpha to 1; SetSceneTime enables it when
    /// the remaining time enters the warning range.
    /// </summary>
    public TweenAlpha timeAlpha;

    public GameObject m_playerIconButton;
    //中间英雄信息(主城)
    public UISprite headIco_City;
    //中间英雄信息(副本)
    public UISprite headIco_Fuben;

    // tube粒子开启
    public ParticleSystem headRoundPar;

    //底部经验条
    public UILabel Exp_Label;

    public HKUIBuffGrid buffGrid; //Buff状态

    public HKHpAnimation exp_Bottom_City; //经验条，主城
    public HKHpAnimation exp_Head_City; //经验条，头像

    public UILabel Lv_City; //等级，主城
    public UILabel Lv_FuBen; //等级，副本
    public UILabel roleName_City; //名字,主城
    public UILabel roleName_Fuben; //名字,副本
    public UILabel power_City; //战斗力，主城
    public UILabel power_Fuben; //战斗力，副本

    public GameObject playerTreaSureGo; //主城显示的玩家财富

    public HKHpAnimation Hp_Fuben;
    public HKHpAnimation Hp_FubenBtn;

    //副本界面信息
    public GameObject Fuben_StarGo;
    /// <summary>
    /// ChangeStyle fills every star when star data exists, and UpdatePassTime then fills the first
    /// N stars and empties the rest.
    /// </summary>
    public List<UISprite> Fuben_Stars;
    public HKAnemiaLayer anemiaLayerSp;

    public HKUIKeyValueUnit VipLv;
    public ParticleSystem vipPar;
    private HKSpriteData heroData;

    //显示引导点击屏幕的遮罩
    public GameObject click_mask;

    private bool isPause = true;

    private bool _InCity = false;

    private bool _isGuild = false;

    private bool _isShilian = false;

    /// <summary>
    /// A value of -1 is a sentinel that no real ratio can equal, so the next PropertyUpdate after a
    /// reset always redraws the HP bars.
    /// </summary>
    private float lastHp = -1f;
    private float lastExp = -1f;
    private float lastLevel = -1f;

    private float testTime;

    #endregion

    #region 副本计时器计时

    // 显示剩余时间
    public UILabel delayTimeLabel;

    /// <summary>
    /// time_max is the countdown length, time_now the accumulated elapsed time, and time_last the
    /// Time.time of the previous tick.
    /// </summary>
    private float time_max;
    private float time_now;
    private float time_last;

    /// <summary>
    /// Only non-null for regular stages found in the instance config; the star and timeout logic in
    /// UpdatePassTime runs only then.
    /// </summary>
    private HKInstanceConfig tempInstanceConfig;
    private TableInstance_Starts instanceStarData;

    public delegate void OnStopShowGradeWinCountTimeDelegate();

    public static OnStopShowGradeWinCountTimeDelegate OnStopShowGradeWinCountTime;

    /// <summary>
    /// Holds the scene name from the last ChangeStyle; the parameterless SetLastTime compares
    /// against it.
    /// </summary>
    private string loadedLevelName = null;

    /// <summary>
    /// When true, UpdatePassTime runs the local countdown instead of reading the stage's PassTime.
    /// </summary>
    private bool isSimpleStyle = false;

    #endregion

    #region 生命周期

    /// <summary>
    /// Awake hooks the click handlers, hides the guide mask and head particle, and gives vipPar to
    /// the city main manager. It seeds the buff grid from the hero's server buffs, so the hero must
    /// already exist in HKSpriteManager.
    /// </summary>
    void Awake()
    {
        isTweening = false;
        _instance = this;
        click_mask.SetActive(false);
        UIEventListener.Get(m_playerIconButton).onClick += ClickPlayerIcon;
        UIEventListener.Get(pauseIcoBtn.gameObject).onClick += OnSceneNameClick;
        UIEventListener.Get(VipLv.gameObject).onClick += go => HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.VipRechargeWindow);
        headRoundPar.gameObject.SetActive(false);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().AddCityMainPar(vipPar);
        HeroBuffUpDate(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.spriteServerBackBuff.buffList);
    }

    /// <summary>
    /// Reads the hero data, fills the name and the occupation head icon for both layouts, refreshes
    /// stats, then plays the drop-in tween and the right-side slide-in.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();

        heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        roleName_City.text = heroData.m_name_i18n;
        roleName_Fuben.text = heroData.m_name_i18n;
        var headIco = HKIconDefine.getHeadIconByOcc(heroData.occupation);
        HKIconManager.SetImage(headIco_City, HKAtlasDefine.COMMON_ICON, headIco, false);
        HKIconManager.SetImage(headIco_Fuben, HKAtlasDefine.COMMON_ICON, headIco, false);
        PropertyUpdate();

        // Show sets positions and starts its tweens before its first yield, so this call applies
        // them in the current frame.
        StartCoroutine(Show(true));
        ShowOrHideRightObject(true);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    void Start()
    {
        // The registration key is the full type name, the same string GetInstanceName returns.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
    }

    public void ChangeStyle(string _sceneName)
    {
        // Cancelling first keeps a single repeating UpdatePassTime, because every non-PvP path
        // below starts a new one.
        CancelInvoke("UpdatePassTime");
        isSimpleStyle = false;
        tempInstanceConfig = null;
        loadedLevelName = _sceneName;
        // For example "HKScene_MainCity" makes isCity true, turns the city objects on and puts the
        // buff grid at y -170 instead of -113.
        isCity = loadedLevelName == "HKScene_MainCity";
        isShilian = loadedLevelName == "HKScene_ShiLianZhiDi";
        Fuben_StarGo.SetActive(false);
        for (int i = 0; i < cityGoArr.Length; i++)
        {
            cityGoArr[i].SetActive(isCity);
        }
        for (int i = 0; i < fubenGoArr.Length; i++)
        {
            fubenGoArr[i].SetActive(!isCity);
        }
        offsetArr[0].gameObject.SetActive(!isShilian);
        if (isCity)
        {

            buffGrid.transform.parent.transform.localPosition = new Vector3(226f, -170f, 0f);
            anemiaLayerSp.gameObject.SetActive(false);

        }
        else
        {
            buffGrid.transform.parent.transform.localPosition = new Vector3(226f, -113f, 0f);

        }

        // Reloads the hero data and resets lastHp so the next PropertyUpdate redraws the HP bars
        // for the new scene.
        heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        lastHp = -1;

        if (!topRightOffset.gameObject.activeInHierarchy)
        {
            topRightOffset.gameObject.SetActive(true);
        }
        if (isCity)
        {
            SetSceneName("新迦德城");
            playerTreaSureGo.SetActive(true);
            HKIconManager.SetImage(pauseIcoBtn, HKAtlasDefine.COMMON_ICON, "Set_Icon", false);
            pauseIcoBtn.width = 56;
            pauseIcoBtn.height = 56;
        }
        else
        {
            playerTreaSureGo.SetActive(false);
            // PvP scenes return here with no title and no timer; UpdatePassTime was cancelled
            // above and is not rescheduled.
            if (HKApplicationEvent.IsInPvpScene(loadedLevelName)) { return; }
            // The pause button is hidden while hunt-kill mode is active.
            pauseIcoBtn.gameObject.SetActive(!CommonTools.IsInHuntKill());
            HKIconManager.SetImage(pauseIcoBtn, HKAtlasDefine.COMMON_ICON, "UI_Fight_pause_button", false);
            pauseIcoBtn.width = 56;
            pauseIcoBtn.height = 56;

            // Picks the title, and in four scenes a local countdown. For WorldBoss01,
            // SetTimer(300) makes the first tick show 5:00, then one second less each tick.
            if (loadedLevelName == "HKScene_Experience")
            {
                topRightOffset.gameObject.SetActive(false);
                SetSceneName(string.Empty);
            }
            else if (loadedLevelName == "HKScene_ShiLianZhiDi")
            {
                SetSceneName("试炼之地");
            }
            else if (loadedLevelName == "HKScene_LieShaMiShi")//红点竞技场
            {
                isSimpleStyle = true;
                // The manager's value is used directly as time_max and counted down in seconds by
                // UpdatePassTime.
                SetTimer(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetLieShaMainTainMinute());
                StartTimer();
                SetSceneName(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetSceneLieShaMiShiName());
            }
            else if (loadedLevelName == "HKScene_XueXingZhiDi")//巅峰擂台
            {
                isSimpleStyle = true;
                SetTimer(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetXueXingMainTainMinute());
                StartTimer();
                SetSceneName("巅峰擂台");
            }
            else if (loadedLevelName == "HKScene_ShiKongLieXi")
            {
                SetSceneName("时空裂隙");
            }
            else if (loadedLevelName == "HKScene_QueRomit")
            {
                SetSceneName(string.Empty);
            }
            else if (loadedLevelName == "HKScene_Dungeon")
            {
                SetSceneName("暗影地牢");
            }
            else if (loadedLevelName == "HKScene_PveTianTi")
            {
                SetSceneName("天梯竞技场");
            }
            else if (loadedLevelName == "HKScene_WorldBoss01")
            {
                isSimpleStyle = true;
                SetTimer(300);
                StartTimer();
                SetSceneName("炼狱秘境");
            }
            else if (loadedLevelName == "HKScene_WorldBoss02")
            {
                isSimpleStyle = true;
                SetTimer(600);
                StartTimer();
                SetSceneName("泰坦远征");
            }
            else if (HKGuanQiaPlay.Instance.data != null)
            {
                // A regular stage: the config is looked up by guanQiaId and the star thresholds by
                // dituId. Stars are shown only when both exist and maintain_minute is not -1.
                tempInstanceConfig = HKSingletonMonoBehaviour<HKInstanceConfigManager>.GetInstance().GetDataById(HKGuanQiaPlay.Instance.data.guanQiaId);
                if (tempInstanceConfig != null)
                {
                    instanceStarData = HKSingletonMonoBehaviour<HKInstanceStartDataManager>.GetInstance().GetInstanceStar(HKGuanQiaPlay.Instance.data.dituId);
                    if (instanceStarData != null && tempInstanceConfig.maintain_minute != -1)
                    {
                        Fuben_StarGo.SetActive(true);
                        for (int i = 0; i < Fuben_Stars.Count; i++)
                        {
                            Fuben_Stars[i].enabled = true;
                            Fuben_Stars[i].fillAmount = 1;
                        }
                    }

                    SetSceneName(tempInstanceConfig.scene_name_i18n);
                }
            }
            else
            {
                // With no stage data only an error is logged, and the title keeps its previous
                // text.
                HKDebug.Error("加载不到关卡配置");
            }
        }

        // The first tick runs at once, then once per second until cancelled.
        InvokeRepeating("UpdatePassTime", 0f, 1f);
        if (timeAlpha != null)
        {
            m_timeLabel.alpha = 1;
            timeAlpha.enabled = false;
        }

        // The collider is sized to the label, and its center is moved by half of each size
        // negatively. A 120x30 label gives size (120,30) and center (-60,-15).
        BoxCollider2D sceneNameCollider = sceneNameLabel.GetComponent<BoxCollider2D>();
        if (sceneNameCollider != null)
        {
            sceneNameCollider.size = new Vector2(sceneNameLabel.width, sceneNameLabel.height);
            sceneNameCollider.center = new Vector2((sceneNameLabel.width * -0.5f), (sceneNameLabel.height * -0.5f));
        }
    }
    /// <summary>
    /// Restarts the countdown only when the current scene is XueXingZhiDi; other scenes are left as
    /// they are.
    /// </summary>
    public void SetLastTime()
    {
        if (loadedLevelName == "HKScene_XueXingZhiDi")//巅峰擂台
        {
            isSimpleStyle = true;
            SetTimer(HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().GetXueXingMainTainMinute());
            StartTimer();
            SetSceneName("巅峰擂台");
        }
    }
    /// <summary>
    /// Only for ShiKongLieXi, this sets the countdown to the given seconds and the title to the
    /// given name.
    /// </summary>
    public void SetLastTime(string _sceneName,string _name,int _lastTime)
    {
        if (_sceneName == "HKScene_ShiKongLieXi")//时空裂隙
        {
            isSimpleStyle = true;
            SetTimer(_lastTime);
            StartTimer();
            SetSceneName(_name);
        }
    }
    #endregion

    #region 副本计时器相关
    /// <summary>
    /// Clears the time text and widens the background by the label width. A 100-wide label gives
    /// 440 when stars are visible and 320 otherwise, since ChangeStyle shows the stars before
    /// calling this.
    /// </summary>
    public void SetSceneName(string _sceneName)
    {
        m_timeLabel.text = string.Empty;
        sceneNameLabel.text = _sceneName;
        if (CommonTools.IsInRift())
        {
            sceneNameLabel.color = Color.white;
        }
        else
        {
            sceneNameLabel.color = new Color(126 / 255f, 173 / 255f, 184 / 255f);
        }
        if (Fuben_StarGo.activeSelf)
        {
            sceneNameBg.width = 340 + sceneNameLabel.width;
        }
        else
        {
            sceneNameBg.width = 220 + sceneNameLabel.width;
        }
    }

    public void HideStars()
    {

    }

    /// <summary>
    /// Sets the length and resets the elapsed time without starting the countdown; StartTimer must
    /// follow so that time_last is current.
    /// </summary>
    public void SetTimer(float _timeMax)
    {
        time_max = _timeMax;
        time_now = 0f;
    }

    public void StartTimer()
    {
        isPause = false;
        time_last = Time.time;
    }

    public void PauseTimer()
    {
        isPause = true;
    }

    /// <summary>
    /// Restarts the countdown from the full time_max.
    /// </summary>
    public void ResetStartTimer()
    {
        time_now = 0f;
        StartTimer();
    }

    public void StopTimer()
    {
        isPause = true;
    }

    /// <summary>
    /// True only while the window exists, is active in the hierarchy and is not running its entry
    /// tween.
    /// </summary>
    public static bool GuideShowMask()
    {
        if (_instance!=null && _instance.gameObject.activeInHierarchy && !_instance.isTweening)
        {
            return true;
        }
        return false;
    }

    #endregion


    #region UI界面动画

    /// <summary>
    /// Only the last entry's tween gets the finish callback, because tween is overwritten on each
    /// pass. With showTween false or an empty array, no mask is shown and isTweening is unchanged.
    /// </summary>
    public IEnumerator Show(bool showTween)
    {
        TweenPosition tween = null;

        for (int i = 0; i < offsetArr.Length; i++)
        {
            var tempTs = offsetArr[i];
            if (showTween)
            {
                tempTs.localPosition = new Vector3(0f, 340f, 0);
                tween = TweenPosition.Begin(tempTs.gameObject, HKUIDefine.tweenDuration_CityMain, Vector3.zero);
                tween.from = new Vector3(0f, 340f, 0);
            }
            else
            {
                tempTs.localPosition = Vector3.zero;
            }
        }

        if (tween != null)
        {
            // The final true registers the callback as one-shot, so it is removed after the first
            // finish.
            EventDelegate.Add(tween.onFinished, OnTweenShowFinished, true);
            click_mask.SetActive(true);
            isTweening = true;
        }
        // All work happens before this yield; the coroutine ends one frame later.
        yield return 0;
    }

    public bool isTweening = false;

    /// <summary>
    /// Invalidates the panel and each offset widget so NGUI redraws them at their final positions.
    /// isTweening is cleared only when a current tweener exists, but the mask is always hidden.
    /// </summary>
    void OnTweenShowFinished()
    {
        UITweener tw = UITweener.current;

        if (_instance != null)
        {
            var panel = _instance.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.Invalidate(true);
            }
        }

        if (tw != null)
        {
            isTweening = false;
            for (int i = 0; i < offsetArr.Length; ++i)
            {
                var widget = offsetArr[i].GetComponent<UIWidget>();
                if (widget != null)
                {
                    widget.Invalidate(true);
                }
            }
        }
        click_mask.SetActive(false);
    }

    /// <summary>
    /// Slides the right panel from x 227 to x -203, or to x -273 in the main city; passing false
    /// does nothing.
    /// </summary>
    private void ShowOrHideRightObject(bool _showOrHide)
    {
        if (_showOrHide)
        {
            Vector3 fromPos = new Vector3(227, 200, 0);
            Vector3 toPos = new Vector3(-203, 200, 0);

            var sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
            if (CommonTools.IsInMainCity())
            {
                fromPos = new Vector3(227, 200, 0);
                toPos = new Vector3(-273, 200, 0);
            }
           
            var tween = TweenPosition.Begin(m_rightOffset.gameObject, HKUIDefine.tweenDuration_CityMain, toPos);
            tween.from = fromPos;
        }
    }

    #endregion

    #region 属性状态
    /// <summary>
    /// The static overload for HKBuffL lists forwards to the live instance and does nothing when
    /// there is none.
    /// </summary>
    public static void HeroBuffUpdate(List<HKBuffL> _buffls)
    {
        if (_instance != null)
        {
            _instance.buffGrid.UpdateBuff(_buffls);
        }
    }

    public void HeroBuffUpDate(List<ServerBackBaseBuff> _buffls)
    {
        buffGrid.UpdateBuff( _buffls);
    }

    /// <summary>
    /// 降低属性更新频率
    /// </summary>
    void Update()
    {
        // Throttles refreshes to every fifth frame, about twelve times a second at 60 fps.
        if (Time.frameCount % 5 == 0)
        {
            PropertyUpdate();
        }
    }

    private void UpdateRunTime()
    {
        if (CommonTools.IsInRift())
        {
            // Outside instances the label shows the current local time in short format, wrapped in
            // an NGUI colour tag.
            m_timeLabel.text = string.Format("{0}[2fdcd6]{1}[-]", "剩余时间 : ", DateTime.Now.ToShortTimeString());
        }
        else
        {
            m_timeLabel.text = string.Format("[2fdcd6]{0}[-]", DateTime.Now.ToShortTimeString());
        }
    }
    /// <summary>
    /// Seconds become m:ss, with no leading zero on minutes: 125 becomes "2:05" and 605 becomes
    /// "10:05". In warning mode the text gets an extra colour tag and the alpha blink is turned on,
    /// and it stays on until ChangeStyle turns it off.
    /// </summary>
    private void SetSceneTime(int tempPassTime, bool isWarning)
    {
        int min = tempPassTime / 60;
        int sec = tempPassTime % 60;
        string minStr = min >= 10 ? (min).ToString() : string.Empty + (min);
        string secStr = sec >= 10 ? (sec).ToString() : "0" + (sec);
        if (isWarning)
        {
            if (CommonTools.IsInRift())
            {
                m_timeLabel.text = string.Format("[77e8ef][b20606]{2}{0}:{1}[-][-]", minStr, secStr, "剩余时间 : ");
            }
            else
            {
                m_timeLabel.text = string.Format("[77e8ef][b20606]{0}:{1}[-][-]", minStr, secStr);
            }

            if (timeAlpha != null)
            {
                timeAlpha.enabled = true;
            }
        }      
        else
        {
            if (CommonTools.IsInRift())
            {
                m_timeLabel.text = string.Format("[77e8ef]{2}{0}:{1}[-]", minStr, secStr, "剩余时间 : ");
            }
            else
            {
                m_timeLabel.text = string.Format("[77e8ef]{0}:{1}[-]", minStr, secStr);
            }
            
        }
    }

    /// <summary>
    /// Marks the stage as not passable, opens the timeout window, moves the stage to Finish and
    /// stops the ticking.
    /// </summary>
    private void InstanceTimeOut()
    {
        HKDebug.Log("副本超时");
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.IsCanPass = false;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TimeOutWindow, false);
        HKGuanQiaPlay.Instance.ToState(GuanQiaState.Finish);
        CancelInvoke("UpdatePassTime");
    }

    /// <summary>
    /// 副本时间更新
    /// </summary>
    void UpdatePassTime()
    {
        if (isCity)
        {
            UpdateRunTime();
            return;
        }
        int passTime = 0;
        

        if (isSimpleStyle)
        {
            // Adds the real time since the last tick instead of a fixed second, so late invokes do
            // not drift. Because Time.time is scaled, a timeScale of 0 holds the countdown.
            float _deltaTime = Time.time - time_last;
            time_now = time_now + _deltaTime;


            // The display is clamped at 0:00, and this path takes no timeout action.
            passTime = Mathf.FloorToInt(time_max - time_now);
            if (passTime <= 0)
            {
                passTime = 0;
               
            }
            SetSceneTime(passTime,false);
            time_last = Time.time;
            return;
        }

        if (HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data == null)
        {
            HKDebug.Log("关卡数据为空");
            return;
        }

        // PassTime is truncated to whole units and shown as m:ss.
        passTime = (int)HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().data.PassTime;

        // Outside the Procing state the label keeps its last text.
        if (HKGuanQiaPlay.Instance.data.currentState != GuanQiaState.Procing)
        {
            return;
        }

        bool _timeOutSet = false;
        if (tempInstanceConfig != null)
        {
            if (tempInstanceConfig.maintain_minute != -1)
            {
                if (instanceStarData != null)
                {
                    int star = 0;
                    // Thresholds are checked from 3 stars down. With time_3=60, time_2=120 and
                    // time_1=180, a passTime of 90 gives 2 stars.
                    if (passTime <= instanceStarData.time_3)
                    {
                        star = 3;
                    }
                    else if (passTime <= instanceStarData.time_2)
                    {
                        star = 2;
                    }
                    else if (passTime <= instanceStarData.time_1)
                    {
                        star = 1;
                    }
                    else
                    {
                        star = 0;
                    }
                    for (int i = 0; i < Fuben_Stars.Count; i++)
                    {
                        var sp = Fuben_Stars[i];
                        if (i < star)
                        {
                            sp.fillAmount = 1;
                        }
                        else
                        {
                            sp.fillAmount =0;
                        }
                    }                  
                }

                // maintain_minute is compared directly with passTime. If maintain is 300 and pass
                // is 295, the display shows 5 left and enters warning mode at 10 or less.
                if (passTime >= tempInstanceConfig.maintain_minute)
                {
                    CancelInvoke("UpdatePassTime");
                    InstanceTimeOut();
                    return;
                }
                else
                {
                    passTime = tempInstanceConfig.maintain_minute - passTime;
                    if (passTime <= 10)
                    {
                        _timeOutSet = true;
                    }

                }
            }
        }
        // Stages without config, or with maintain_minute -1, show elapsed time counting up and
        // never warn.
        SetSceneTime(passTime,_timeOutSet);
    }
    /// <summary>
    /// 暂时属性刷新
    /// </summary>
    public void PropertyUpdate()
    {
        // heroData comes from OnOpen or ChangeStyle; until one of them runs, only Reposition
        // happens.
        if (heroData != null)
        {
            float expValue = 0;

            float hpBase = 0.9f;
            float hpStart = 0.34f;
            float tempPerFloat = 0;
            //主城状态
            if (isCity)
            {
                power_City.text = heroData.power.ToString();
                Lv_City.text = heroData.level.ToString();
                // Multiplying by 1.0f forces float division; for example 50 of 200 experience
                // gives 0.25 on the bottom bar.
                expValue = heroData.curr_exp * 1.0f / heroData.next_level_exp * 1.0f;
                Exp_Label.text = "[c7e8ef]" + heroData.curr_exp + "[2fdcd6] / [-]" + heroData.next_level_exp + "[-]";
                exp_Bottom_City.setValue(expValue);
                expValue = (float)(int)heroData.hp / (int)heroData.hp_max;

                // The head bar is always shown full in the city.
                tempPerFloat = 1;
                exp_Head_City.setValue(tempPerFloat);

                VipLv.gameObject.SetActive(true);
                // VIP level 0 shows empty text.
                VipLv.SetValue(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel == 0 ? string.Empty : HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.VipLevel.ToString());
            }
            else//副本状态
            {
                power_Fuben.text = heroData.power.ToString();
                Lv_FuBen.text = heroData.level.ToString();

                // Casting one side to float keeps the division fractional; for example an HP of
                // 450 out of 1000 gives 0.45.
                expValue = (float)(int)heroData.hp / (int)heroData.hp_max;
                if (expValue!=lastHp)
                {
                    // Maps the ratio into the bar's 0.34 to 0.9 fill range: full HP gives 0.9, and
                    // 0.45 gives 0.34 + 0.56 × 0.45 = 0.592.
                    tempPerFloat = hpStart + (hpBase - hpStart) * expValue;


                    // On a drop, Hp_Fuben gets the plain call and Hp_FubenBtn gets the call with
                    // 0.1 and 1; on a rise the two swap. After a reset, any ratio counts as a
                    // rise.
                    if (expValue < lastHp)
                    {
                        Hp_Fuben.setValue(tempPerFloat);
                        Hp_FubenBtn.setValue(tempPerFloat, 0.1f, 1f);
                    }
                    else
                    {
                        Hp_Fuben.setValue(tempPerFloat, 0.1f, 1f);
                        Hp_FubenBtn.setValue(tempPerFloat);
                    }

                    lastHp = expValue;

                    // The anemia layer is visible and pulsing at 50% HP or below, and it is only
                    // re-evaluated when the ratio changes.
                    if (expValue >  0.5f)
                    {                    
                        anemiaLayerSp.gameObject.SetActive(false);
                    }
                    else
                    {                     
                        anemiaLayerSp.gameObject.SetActive(true);
                        anemiaLayerSp.ShowPingPongEffect();
                    }
                }            
            }
        }
        Reposition();
    }

    public void HideAnemial()
    {
        anemiaLayerSp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds the head particle to, or removes it from, the city main manager; Awake starts it
    /// inactive.
    /// </summary>
    public void ShowTipPlayerIcon(bool _isShow)
    {
        if (_isShow)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().AddCityMainPar(headRoundPar);
        }
        else
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().RemoveCityMainPar(headRoundPar);
        }
    }
    #endregion

    /// <summary>
    /// Places the time label left of the scene label by that label's width plus 20, and the stars
    /// left of the time label by its width plus 130. A scene label at x 0 with width 120 puts the
    /// time label at x -140.
    /// </summary>
    public void Reposition()
    {
        m_timeLabel.transform.localPosition = new Vector3(sceneNameLabel.transform.localPosition.x - sceneNameLabel.width - 20f, m_timeLabel.transform.localPosition.y, m_timeLabel.transform.localPosition.z);
        Fuben_StarGo.transform.localPosition = new Vector3(m_timeLabel.transform.localPosition.x - m_timeLabel.width - 130f, Fuben_StarGo.transform.localPosition.y, 0);

    }

    public void ResetTime()
    {
        m_timeLabel.text = "[77e8ef]00:00[-]";
    }
    /// <summary>
    /// 点击玩家头像
    /// </summary>
    /// <param name="_gameObject"></param>
    void ClickPlayerIcon(GameObject _gameObject)
    {
        // When the module is closed, nothing is broadcast.
        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.cityHeadIco, true))
        { return; }
        
        // Event 1019 carries the module type; a scene-name click sends the same code with
        // sceneName.
        HKEventSystem.getInstance().broadcastEvent(1019, HKModuleDefine.moduleType.cityHeadIco);
    }

    void OnSceneNameClick(GameObject go)
    {
        HKEventSystem.getInstance().broadcastEvent(1019, HKModuleDefine.moduleType.sceneName);
    }

    /// <summary>
    /// A null argument is ignored, and only step 1 is acted on, by logging.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        if (_baseData == null)
            return;
        //第一步引导
        if (_baseData.sequence == 1)
        {
            HKDebug.LogOrange("引导第一步。。。。");
        }
    }

    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件");
    }

    public string GetInstanceName()
    {
        // Returns the same key used for guide registration in Start.
        return GetType().FullName;
    }
}
