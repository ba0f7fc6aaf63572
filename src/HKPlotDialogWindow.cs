/*
 * Runs a scripted dialogue panel that steps through lines with consecutive ids, fetched from
 * HKPlotDialogManager, from a start id to an end id. PlayPlot records how the run ends (a trap id
 * or a callback), reparents the window under a UI root and calls PlayOne. PlayOne may first wait
 * for a camera move, then fills the name, portrait, text and audio for the line. NextLine is
 * driven by clicks, or by Update in auto mode. It completes text whose shown length differs from
 * the source, calls PlayEnd at EndId, and otherwise plays id + 1. OnOpen and OnClose ban and
 * restore other HUD windows, and Skiping stops OnClose from reopening JoyPanel while a skip closes
 * the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class HKPlotDialogWindow :HKUIWindowBase
{
    /// <summary>
    /// Selects the UI root that PlayPlot reparents to: Normal goes through ToNormalLevel and Hight
    /// goes through ToHighLevel.
    /// </summary>
    public enum PlayLayer
    {
        Normal,
        Hight
    }

    /// <summary>
    /// Idle is set on open and after PlayEnd; Playing waits for NextLine calls; AutoPlaying lets
    /// Update advance lines and lets NextLine run even when CanOnClick is false.
    /// </summary>
    enum MyState
    {
        Idle,
        Playing,
        AutoPlaying
    }

    /// <summary>
    /// When there are exactly two entries, index 0 is shown and index 1 hidden at start; PlayOne
    /// then indexes both directly, showing index 1 only for non-empty text.
    /// </summary>
    public GameObject[] Background;
    public UILabel NameUiLabel;
    public UILabel TextUiLabel;
    public UILabel DreamUiLabel;
    public UITexture IconTexture;
	/// <summary>
	/// Entries 0 and 1 are the title tweens chosen by SetFoCus; entry 2 carries the UILabel for the
	/// name.
	/// </summary>
	public TweenScale[] TeXieTweenScales;
	public TweenPosition[] TweenPositions;
	public GameObject NextButton;
	public UIPanel backPanel;
    public GameObject DreamEffect;
    public GameObject SkipButton;

    private HKPlotDialogData currentData;

    private int textIndex = 0;
    private float textShowTime = 1.0f;

    private float currentSpanTime;

    /// <summary>
    /// Time.time when the current line was shown; NextLine compares it with m_stayTime, and Update
    /// compares it with AutoPlaySpan.
    /// </summary>
    private float LastShowTime;

    private int EndId;

    /// <summary>
    /// Static, so the voice clip of the last line is shared by every instance and can be stopped
    /// when any later line starts audio.
    /// </summary>
    private static string LastAudio;
    
    /// <summary>
    /// -1 means no end trap; PlayEnd loads it only when it is greater than -1.
    /// </summary>
    private int EndTrap;

    /// <summary>
    /// -1 means no skip is available: OnSkipButtonClick returns at once and OpenSkipButton keeps
    /// the button hidden.
    /// </summary>
    private int SkipTrap=-1;

    private System.Action EndAction;

    /// <summary>
    /// PlayOne sets it true; OnOpen and each accepted NextLine clear it. Update mirrors it onto
    /// NextButton.
    /// </summary>
    bool CanOnClick = false;
    /// <summary>
    /// Records whether JoyPanel was already banned before OnOpen, so OnClose removes only a ban
    /// this window added.
    /// </summary>
    bool joyhasBan = false;

    /// <summary>
    /// Seconds between automatic advances, or -1 for manual play; dream mode also reverses the text
    /// fade at this value minus 1.
    /// </summary>
    float AutoPlaySpan = -1;
    
    bool isDreamModel = false;

    MyState myState = MyState.Idle;

    /// <summary>
    /// True while a CameraLookAt callback is pending, so Update does not auto-advance before the
    /// line is shown.
    /// </summary>
    bool waitingCamera = false;

    /// <summary>
    /// Boss activates and replays entry 1, Monster entry 0, and any other type activates neither;
    /// the name entry 2 is always replayed from the start.
    /// </summary>
    public void SetFoCus(HKUIFocusWindow.TitleType _type, string _name)
	{
		TweenScale tweenScale = null;
		switch(_type)
		{
		case HKUIFocusWindow.TitleType.Boss:
			tweenScale = TeXieTweenScales[1] ;
			TeXieTweenScales[1].gameObject.SetActive(true);
			break;
		case HKUIFocusWindow.TitleType.Monster:
			tweenScale = TeXieTweenScales[0];
			TeXieTweenScales[0].gameObject.SetActive(true);
			break;
		}

		UILabel txtLabel = TeXieTweenScales[2].GetComponent<UILabel>();
		if(txtLabel != null)
		{
			txtLabel.text = _name;
			txtLabel.gameObject.SetActive(true);
		}

		if(tweenScale != null)
		{
			tweenScale.ResetToBeginning();
			tweenScale.PlayForward();
		}

		TeXieTweenScales[2].ResetToBeginning();
		TeXieTweenScales[2].PlayForward();
	}

	/// <summary>
	/// Hides every non-null title entry; PlayPlot and OnOpen call it so titles from a previous run
	/// do not remain.
	/// </summary>
	public void ClearFoCus()
	{
		foreach(TweenScale tweenScale in TeXieTweenScales)
		{
            if (tweenScale != null)
            {
                tweenScale.gameObject.SetActive(false);
            }
		}
	}
    public void SetSkipButton(int _TrapId)
    {
        SkipTrap = _TrapId;
        SkipButton.SetActive(true);
    }

    /// <summary>
    /// Loads the skip trap and clears SkipTrap, so a second click does nothing, then fades to black
    /// and closes this window with Skiping set. JoyPanel is reopened later through DelayExecute
    /// rather than by OnClose.
    /// </summary>
    public void OnSkipButtonClick()
    {
        if(SkipTrap == -1)
        {
            return;
        }
        HKGuanQiaPlay.LordTrap(SkipTrap);
        SkipTrap = -1;
        HKUIBlackWindow.SetBlackWindow(2, true, true);
        // In dream mode the close itself is deferred with DelayExecute(1, ...), so Skiping is set
        // only around that deferred close.
        if (isDreamModel)
        {
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1, ()=> {
                Skiping = true;
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow, true);
                Skiping = false;
            });
        }
        else
        {
            Skiping = true;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow, true);
            Skiping = false;
        }
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2, () => {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        });
    }


    public void OpenSkipButton()
    {
        if(SkipTrap != -1)
            SkipButton.SetActive(true);
    }


    public void CloseSkipButton()
    {
        SkipButton.SetActive(false);
    }

    /// <summary>
    /// Any _isAuto other than -1 selects AutoPlaying with that span. _skipTrap is stored, but the
    /// button stays hidden until OpenSkipButton or SetSkipButton shows it.
    /// </summary>
    public void PlayPlot(int _startId,int _endId,int _endTrap, PlayLayer _layer = PlayLayer.Hight,float _isAuto = -1,bool _isDreamModel = false,int _skipTrap=-1)
    {
        EndId = _endId;
        EndTrap = _endTrap;
        EndAction = null;
        if (Background.Length == 2)
        {
            Background[0].SetActive(true);
            Background[1].SetActive(false);
        }
        ClearFoCus();
        switch(_layer)
        {
            case PlayLayer.Normal:
                ToNormalLevel();
                break;
            case PlayLayer.Hight:
                ToHighLevel();
                break;
        }
        // Deactivating and reactivating the GameObject re-runs OnDisable/OnEnable on its
        // components even when the window is already active.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        if (_isAuto != -1)
        {
            myState = MyState.AutoPlaying;
        }
        else
        {
            myState = MyState.Playing;
            
        }
        AutoPlaySpan = _isAuto;
        isDreamModel = _isDreamModel;
        DreamEffect.SetActive(_isDreamModel);
        if (isDreamModel)
        {
            // Dream mode opens the black window here; PlayEnd closes it when the run finishes.
            HKUIBlackWindow.OpenBlackWindow();
        }
        SkipTrap = _skipTrap;
        SkipButton.SetActive(false);
        PlayOne(_startId);
        
    }




    /// <summary>
    /// Variant that ends by invoking _action instead of loading a trap. It turns dream mode off,
    /// but it does not set myState, AutoPlaySpan or SkipTrap, which keep their previous values.
    /// </summary>
    public void PlayPlot(int _startId, int _endId, System.Action _action, PlayLayer _layer = PlayLayer.Hight)
    {
        EndId = _endId;
        EndTrap = -1;
        EndAction = _action;
        if (Background.Length == 2)
        {
            Background[0].SetActive(true);
            Background[1].SetActive(false);
        }
        ClearFoCus();
        switch (_layer)
        {
            case PlayLayer.Normal:
                ToNormalLevel();
                break;
            case PlayLayer.Hight:
                ToHighLevel();
                break;
        }
        isDreamModel = false;
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        PlayOne(_startId);
    }


    /// <summary>
    /// Acts only when the current parent is not the named root. It reparents the window if that
    /// root is found, then sets the "UI" layer on every child returned by GetAllChildren, even when
    /// the root was not found.
    /// </summary>
    void ToNormalLevel()
    {
        if (transform.parent.name != "HKUI Root(2D)")
        {
            GameObject uiRoot2D = GameObject.Find("HKUI Root(2D)");
            if(uiRoot2D != null)
            {
                transform.parent = uiRoot2D.transform;
            }
           
            List<Transform> allChildren = HKFindTools.GetAllChildren(this.transform);
            foreach (Transform child in allChildren)
            {
				child.gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }
    }

    /// <summary>
    /// Same as ToNormalLevel, but it targets the front root and the "UIFront" layer.
    /// </summary>
    void ToHighLevel()
    {
        if (transform.parent.name != "HKUI Root_Front(2D)")
        {
            GameObject uiRoot2D = GameObject.Find("HKUI Root_Front(2D)");
            if (uiRoot2D != null)
            {
                transform.parent = uiRoot2D.transform;
            }

            List<Transform> allChildren = HKFindTools.GetAllChildren(this.transform);
            foreach (Transform child in allChildren)
            {
				child.gameObject.layer = LayerMask.NameToLayer("UIFront");
            }
        }
    }




    /// <summary>
    /// Refreshes and invalidates backPanel so that its widgets are rebuilt.
    /// </summary>
    public void TweenFinish()
    {
		backPanel.Refresh ();
		backPanel.Invalidate (true);
    }
    /// <summary>
    /// Resets labels, backgrounds, titles and state, and replays every TweenPosition from its start
    /// before any line is played.
    /// </summary>
    public override void OnOpen()
    {
        if (TextUiLabel != null)
        {
            TextUiLabel.text = string.Empty;
        }

        if (NameUiLabel != null)
        {
            NameUiLabel.text = string.Empty;
        }
          
        if (Background.Length == 2)
        {
            Background[0].SetActive(true);
            Background[1].SetActive(false);
        }
        ClearFoCus();
        foreach (TweenPosition tweenPosition in TweenPositions)
        {
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();
        }
        CanOnClick = false;
        DreamUiLabel.text = string.Empty;
        DreamEffect.SetActive(false);
        myState = MyState.Idle;

        // Captured before banning, so that OnClose can tell whether it must lift the JoyPanel ban.
        joyhasBan = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsBan(HKUIDefine.WindowType.JoyPanel);
        if (joyhasBan == false)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.BossNameHPWinow);
        HKSpriteUI.AllHide(true);

        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().closeBuySpConfirmUI();
        SkipButton.SetActive(false);

    }

    /// <summary>
    /// Does nothing unless HKUIManager.IsAutoOpenCloseWindow is set. Otherwise it lifts the bans
    /// and reopens the HUD for the context: the city set in the city, only MainHeroInfo in the
    /// named scene, and the dungeon set elsewhere.
    /// </summary>
    public override void OnClose()
    {

        if (!HKUIManager.IsAutoOpenCloseWindow)
        {
            return;
        }
        if (joyhasBan == false)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.BossNameHPWinow);
        if (HKApplicationEvent.InCity())
        {
            OpenCityUi();
        }
        else if(HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi")
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
        }else
        {
            OpenFubenUi();
        }

        HKSpriteUI.AllHide(false);
        SkipButton.SetActive(false);
    }

    /// <summary>
    /// True only around the CloseWindow calls in OnSkipButtonClick; OpenFubenUi and OpenCityUi skip
    /// opening JoyPanel while it is set.
    /// </summary>
    private bool Skiping = false;
    void OpenFubenUi()
    {
        if(!Skiping)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.BianShenControlWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKEventSystem.getInstance().broadcastEvent(1132, null);
    }


    void OpenCityUi()
    {
        if (!Skiping)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow);
    }
    /// <summary>
    /// Ignores input unless a line is clickable or auto play is on, and until m_stayTime has
    /// passed. It then completes the text if the shown length differs from the source, ends at
    /// EndId, or plays the next id.
    /// </summary>
    public void NextLine()
    {
        HKDebug.Log("下一句", "g", "HKDEBUG");
        if (!CanOnClick && myState != MyState.AutoPlaying)
        {
            return;
        }
        if (TextUiLabel != null && currentData != null)
        {
            // Example: a line shown at t=10 with m_stayTime 2 ignores a call at t=11 and accepts
            // one at t=12.
            if (Time.time - LastShowTime < currentData.m_stayTime)
            {
                return;
            }
            
            CanOnClick = false;
            if ((isDreamModel == false && TextUiLabel.text.Length != currentData.m_text_i18n.Length)
                || (isDreamModel && DreamUiLabel.text.Length != currentData.m_text_i18n.Length) 
                )
            {
                if (!isDreamModel)
                {
                    TextUiLabel.text = currentData.m_text_i18n;
                }
                else
                {
                    DreamUiLabel.text = currentData.m_text_i18n;
                }
                
            }
            else if (currentData.id == EndId)
            {
                PlayEnd();
            }
            else
            {

                int nextId = currentData.id + 1;

                PlayOne(nextId);
            }
            // In auto mode every accepted advance also plays a UI sound.
            if (AutoPlaySpan != -1)
            {
                HKAudio.Play("Sound_UI_Fx_NextMap");
            }
        }
        
    }

    /// <summary>
    /// A line with m_FocusPlotId other than -1 is shown only after CameraLookAt calls back; the
    /// callback's bool argument is ignored.
    /// </summary>
    void PlayOne(int id)
    {

        HKPlotDialogData data =  HKSingletonMonoBehaviour<HKPlotDialogManager>.GetInstance().getLineByID(id);
        if (data.m_FocusPlotId != -1)
        {

            waitingCamera = true;
            HKGuanQiaPlay.CameraLookAt(data.m_FocusPlotId, (b) =>
            {
                PlayOne(data);
            });
        }
        else
        {
            PlayOne(data);
        }
    }

    /// <summary>
    /// Restarts the stay-time clock and makes _data the current line that NextLine and Update act
    /// on.
    /// </summary>
    void PlayOne(HKPlotDialogData _data)
    {
        CanOnClick = true;
        waitingCamera = false;
        LastShowTime = Time.time;
        currentData = _data;
        currentSpanTime = textShowTime / _data.m_text_i18n.Length;
        textIndex = -1;
        if (TextUiLabel != null)
        {
            TextUiLabel.text = string.Empty;
            DreamUiLabel.text = string.Empty;
        }
        string path = "HKAtlas/UITexture_RoleIcon/";
        
        TextUiLabel.pivot = UIWidget.Pivot.TopLeft;
        // Dream mode shows no portrait and hides background 0 until the text is set below.
        if (isDreamModel)
        {
            Background[0].SetActive(false);
            IconTexture.enabled = false;
        }
        else if (_data.m_icon.Contains("[#Hero]"))
        {

            NameUiLabel.text = HKTranslateTools.StringToDisplay(_data.m_name_i18n);
            if (IconTexture != null)
            {
                HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
                // Occupations 0, 100 and 101 pick a hero portrait; any other value loads the bare
                // folder path.
                switch (hero.Data.occupation)
                {
                    case 0:

                        path += "CH_H001_Pic_512x512";
                        break;

                    case 100:

                        path += "CH_H002_Pic_512x512";
                        break;

                    case 101:

                        path += "CH_H003_Pic_512x512";
                        break;

                }
                IconTexture.enabled = true;
                IconTexture.mainTexture = Resources.Load<Texture2D>(path);

            }
        }
        else
        {
            NameUiLabel.text = HKTranslateTools.StringToDisplay(_data.m_name_i18n);
            if (!string.IsNullOrEmpty (_data.m_icon)) {
                path += _data.m_icon;
                Texture2D tex = Resources.Load<Texture2D> (path); 
                // If the load fails, the icon keeps whatever texture and enabled state the
                // previous line left.
                if (tex != null) 
                {
                    IconTexture.enabled = true;
                    IconTexture.mainTexture = tex;
                } 
            } else {
                IconTexture.enabled = false;
            }

        }

        if (!isDreamModel)
        {
            // Each '@' in the source text becomes a line break; the panel background shows only
            // when the text is non-empty.
            TextUiLabel.text = currentData.m_text_i18n.Replace('@', '\n');
            if (string.IsNullOrEmpty(TextUiLabel.text))
            {
                Background[1].SetActive(false);
            }
            else
            {
                Background[1].SetActive(true);
            }
        }
        else
        {
        
            DreamUiLabel.text = currentData.m_text_i18n.Replace('@', '\n');
            TweenAlpha tween = DreamUiLabel.GetComponent<TweenAlpha>();
            tween.PlayForward();
            // The fade-in is reversed one unit before the auto span; with a span of 4 the reverse
            // is scheduled at 3.
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(AutoPlaySpan - 1, () =>
             {
                 if (tween != null)
                 {

                     tween.PlayReverse();

                 }
             });
            Background[1].SetActive(false);
            Background[0].SetActive(true);
        }

       


        if (string.IsNullOrEmpty(_data.m_audio) == false)
        {
            // The previous line's voice is stopped only when this line has its own audio, so a
            // silent line lets earlier audio keep playing.
            if (string.IsNullOrEmpty(LastAudio) == false && HKAudio.IsPlaying(LastAudio))
            {
                HKAudio.Stop(LastAudio);
            }
            HKAudio.Play(_data.m_audio);
            LastAudio = _data.m_audio;
        }

        // A trap id of 0 or more fires as soon as the line is shown, before any click.
        if (_data.m_eventTrapID > -1)
        {
            HKGuanQiaPlay.LordTrap(_data.m_eventTrapID);
        }
        
    }

    /// <summary>
    /// The end action has a priority: EndTrap first, else EndAction, else the window is closed, but
    /// only outside auto play. Dream effects, labels and state are then reset, and
    /// Role3DModelWindow is closed in every case.
    /// </summary>
    void PlayEnd()
    {
        if (EndTrap > -1)
        {
            HKGuanQiaPlay.LordTrap(EndTrap);
        }
        else if (EndAction != null)
        {
            EndAction();
        }else if (myState != MyState.AutoPlaying)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.PlotDialogWindow, true);
        }

        if (isDreamModel)
        {
            HKUIBlackWindow.CloseBlackWindow();
            DreamEffect.SetActive(false);
            
        }
        myState = MyState.Idle;
        TextUiLabel.text = string.Empty;
        NameUiLabel.text = string.Empty;
        DreamUiLabel.text = string.Empty;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow, true);

    }
    void Update()
    {
        if(NextButton != null)
        {
            NextButton.SetActive(CanOnClick);
        }
        // Example: with a span of 3 and a line shown at t=20, NextLine is called on the first
        // frame at or after t=23, unless the camera is still pending.
        if (myState == MyState.AutoPlaying && !waitingCamera)
        {
            if (Time.time - LastShowTime >= AutoPlaySpan)
            {
                NextLine();
            
            }
        }
    }
	
}
