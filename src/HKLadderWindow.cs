/*
 * Drives the ladder ranking screen. When opened, it asks the request manager for ladder and layout
 * data. RefreshData later fills the fixed row list in rank order and resets the selection and the
 * fight button. The local hero gets a row of its own and a 3D model chosen by occupation, dressed
 * from the role item manager. The reward, battle log and fight info panels are parked at x=6000
 * and shown by moving them to the origin. Two static flags, IsRefresh and needOpenRewardUI, carry
 * state from one opening of the window to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKLadderWindow : HKUIWindowBase, HKGuideCommpant
{
  /// <summary>
  /// Equip slot views keyed by slot position; SetMySelfAvatar fills each one from the item at that
  /// position.
  /// </summary>
  public Dictionary<short, HKEquipViewL> equips = new Dictionary<short, HKEquipViewL>();

  public HKLadderFightInfoUI fightInfo;
  public HKLadderBattleLogUI battleLog;
  public HKLadderRewardUI rewardUI;
  public GameObject mainUI;

  public UIPanel buttonPanel;

  //buttons
  public UIButton backBtn;
  public UIButton rewardBtn;
  public UIButton logBtn;
  public UIButton configBtn;
  public UIButton refreshBtn;
  public UIButton top20Btn;
  public UILabel top20Label;

  public UIButton fightBtn;
  public UISprite selectSp;

  public HKLadderItem myLadderItem;
  public List<HKLadderItem> rankingList;

  /// <summary>
  /// The one of the three hero models picked for the player's occupation; the other two stay at
  /// x=10.
  /// </summary>
  private GameObject model_3d;
  public Camera HeroCamera;
  public GameObject hero_model_1;
  public GameObject hero_model_2;
  public GameObject hero_model_3;
  public EquipWindow3DModelTextureListener modelMoveListener;

  public UIToggle isTestToggle;
  public UILabel marqueeLabel;

  /// <summary>
  /// Static, so it outlives the window: it starts true so the first RefreshData shows the reward
  /// panel, is cleared after every RefreshData, and is set again by OnOpen at one guide step.
  /// </summary>
  private static bool needOpenRewardUI = true;

  /// <summary>
  /// The config button sets this false before opening the layout window. The next OnOpen then skips
  /// the data requests and panel resets and sets it back to true, and OnClose leaves the panels
  /// where they are while it is false.
  /// </summary>
  public static bool IsRefresh = true;

  [HideInInspector]
  public HKLadderItem currItem;

  /// <summary>
  /// Passed to each row's SetData in RefreshData.
  /// </summary>
  private bool showEffect;
  /// <summary>
  /// Latest marquee tween, kept so OnClose can disable it.
  /// </summary>
  private TweenPosition tween;

  private void Awake()
  {
    // All three models wait at x=10 until SetMySelfAvatar moves the chosen one to the origin.
    hero_model_1.transform.localPosition = new Vector3(10, 0, 0);
    hero_model_2.transform.localPosition = new Vector3(10, 0, 0);
    hero_model_3.transform.localPosition = new Vector3(10, 0, 0);
    modelMoveListener.model_3d = hero_model_1;

    selectSp.enabled = false;

    EventDelegate.Add(backBtn.onClick, OnWinClose);
    EventDelegate.Add(refreshBtn.onClick, OnBtnClick);
    EventDelegate.Add(top20Btn.onClick, OnBtnClick);
    EventDelegate.Add(fightBtn.onClick, OnBtnClick);
    EventDelegate.Add(rewardBtn.onClick, OnBtnClick);
    EventDelegate.Add(logBtn.onClick, OnBtnClick);
    EventDelegate.Add(configBtn.onClick, OnBtnClick);

    // Every row forwards its click, look and fight events to this window; the rows are subscribed
    // once, here in Awake.
    for (int i=0; i<rankingList.Count; i++)
    {
      rankingList[i].OnItemClick += OnItemClick;
      rankingList[i].OnLookBtnClick += OnLookBtnClick;
      rankingList[i].OnFightBtnClick += OnFightBtnClick;
    }

    battleLog.transform.localPosition = new Vector3(6000, 0, 0);
    rewardUI.transform.localPosition = new Vector3(6000, 0, 0);
    fightInfo.transform.localPosition = new Vector3(6000, 0, 0);

    
    //竞技场英雄镜头过近，微调摄像机
    Camera cameraUI = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
    if (cameraUI != null)
    {
        // Scales the hero camera by how far the UI camera's size is above 1. With a UI size of 1.2
        // and a hero size of 2, offset is 0.2 and the hero size becomes 2 + 2 × 0.2 = 2.4; a UI
        // size below 1 shrinks it.
        float offset = cameraUI.orthographicSize - 1;
        HeroCamera.orthographicSize += HeroCamera.orthographicSize * offset;
    }
  }

  private void Start()
  {
    // Registers with the guide manager under the class's full name; GuideProgress and GuideClear
    // are the callbacks it expects.
    HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(
        this, gameObject, this.GetType().FullName);
  }

  private void Update()
  {
    
  }

  public override void OnOpen()
  {
    base.OnOpen();

    // Skipped once after the config button, so coming back from the layout window keeps the
    // current panels and data.
    if (IsRefresh)
    {
      HKRequestManager.getInstance().ReqLadderData();
      HKRequestManager.getInstance().ReqEmployeeLayoutData();
      battleLog.transform.localPosition = new Vector3(6000, 0, 0);
      rewardUI.transform.localPosition = new Vector3(6000, 0, 0);
      fightInfo.transform.localPosition = new Vector3(6000, 0, 0);
    }
      
    IsRefresh = true;

    //自己
    HKLadderVo vo = new HKLadderVo();
    HKSpriteData heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
    vo.heroData = new HKOtherHeroInfoData();
    vo.heroData.heroId = heroData.id;
    vo.ranking = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().myRank;
    vo.heroData.heroName = heroData.m_name_i18n;
    vo.heroData.occupation = heroData.occupation;
    vo.heroData.level = (int)heroData.level;
    vo.heroData.power = (int)heroData.power;
    myLadderItem.SetData(vo);

    SetMySelfAvatar();

    //Marquee
    showEffect = true;
    // Stops any earlier marquee loop before new coroutines start, so reopening does not run two
    // loops at once.
    StopAllCoroutines();
    StartCoroutine(ShowMarqueeEffect(3));

    // Starts the background music, after a one-second delay, only when that track is not already
    // playing.
    if(HKAudio.IsPlaying("Sound_BGM_Loding_2") == false)
    {
        StartCoroutine("DelayPlayBgMusic");
    }


    // At guide step 22, sub-step 3, the reward panel is forced open on the next RefreshData.
    if (HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq == 22 && HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_currentSubSeq == 3)
    {
        needOpenRewardUI = true;
    }

  }

    IEnumerator DelayPlayBgMusic()
    {
        yield return new WaitForSeconds(1);

        HKAudio.PlayMusic("Sound_BGM_Loding_2", 1);
    }


  public override void OnClose()
  {
    base.OnClose();

    // Ends the marquee loop and any pending music delay.
    StopAllCoroutines();

    if(IsRefresh)
    {
      battleLog.transform.localPosition = new Vector3(6000, 0, 0);
      rewardUI.transform.localPosition = new Vector3(6000, 0, 0);
    fightInfo.transform.localPosition = new Vector3(6000, 0, 0);
    }

    if(tween != null)
     tween.enabled = false;
  }

  /// <summary>
  /// Loops the marquee. After delayTime seconds the label jumps to x=-390, waits the tween's
  /// 3-second delay, then slides to x=-650 over 5 seconds. The one-shot finish handler starts this
  /// coroutine again with a 3-second wait, so each cycle lasts about 11 seconds.
  /// </summary>
  IEnumerator ShowMarqueeEffect(float delayTime)
  {
    yield return new WaitForSeconds(delayTime);

    marqueeLabel.transform.localPosition = new Vector3(-390, 0, 0);

    tween = TweenPosition.Begin
      (marqueeLabel.gameObject, 5, new Vector3(-650, 0, 0));
    tween.delay = 3;
    tween.from = new Vector3(-390, 0, 0);
    
    EventDelegate.Add(tween.onFinished, () =>
    {
      StartCoroutine(ShowMarqueeEffect(3));
    }, true);
  }

  public void RefreshData(List<HKLadderVo> dataList)
  {
    // Sorts by ranking ascending so row order matches rank; rows past the data count get null,
    // e.g. 3 entries in 5 rows leave rows 3 and 4 empty.
    dataList = dataList.OrderBy(l => l.ranking).ToList<HKLadderVo>();
    for (int i = 0; i < rankingList.Count; i++)
    {
      HKLadderItem item = rankingList[i];
      if (i < dataList.Count)
        item.SetData(dataList[i], showEffect);
      else
        item.SetData(null);
    }
    showEffect = true;

    // Any selection belonged to the old rows, so it is dropped, and the fight button stays
    // disabled and tinted black until a row is clicked again.
    if (currItem != null)
    {
      currItem = null;
      selectSp.enabled = false;
    }

    myLadderItem.rankLabel.text = HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().myRank.ToString();


    fightBtn.isEnabled = false;
    fightBtn.tweenTarget.GetComponent<UISprite>().color = Color.black;

    //top20 label
    if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 1)
      top20Label.text = "6-10";
    else if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 2)
      top20Label.text = "11-15";
    else if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 3)
      top20Label.text = "16-20";
    else if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 4)
      top20Label.text = "1-5";
    else
      top20Label.text = "1-5";


    // Shows the reward panel at most once each time needOpenRewardUI is set.
    if (needOpenRewardUI)
    {
      rewardUI.transform.localPosition = Vector3.zero;
      rewardUI.RefreshData();
    }

    needOpenRewardUI = false;
  }

  private void OnItemClick(HKLadderItem _item)
  {
    // Ignores empty rows and the player's own row.
    if (_item.data == null)
      return;
    if (_item.data.heroData.heroId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
      return;

    currItem = _item;

    // On pages 1 to 4 the row is still stored as currItem, but the fight button stays disabled.
    if (HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 1 || HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 2 || HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 3 || HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 4)
      return;

    fightBtn.isEnabled = true;
    fightBtn.tweenTarget.GetComponent<UISprite>().color = Color.white;

  }

  private void OnLookBtnClick(HKLadderItem _item)
  {
        // Opens the fight info panel for the row, then asks for layout data and a ladder fight
        // start at that row's ranking.
        if (_item.data.heroData.heroId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
            return;

        fightInfo.transform.localPosition = Vector3.zero;
    fightInfo.SetHeroInfo(_item.data);

    HKRequestManager.getInstance().ReqEmployeeLayoutData();
    HKRequestManager.getInstance().ReqLadderFightStart(_item.data.ranking);
  }

  private void SetMySelfAvatar()
  {
    hero_model_1.transform.localPosition = new Vector3(10, 0, 0);
    hero_model_2.transform.localPosition = new Vector3(10, 0, 0);
    hero_model_3.transform.localPosition = new Vector3(10, 0, 0);
    // Occupation 100 uses model 2, 101 uses model 3, and any other value uses model 1.
    if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 100)
    {
        model_3d = hero_model_2;
    }
    else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 101)
    {
        model_3d = hero_model_3;
    }
    else
    {
        model_3d = hero_model_1;
    }
    modelMoveListener.model_3d = model_3d;

    // Puts the button panel and the chosen model on their own layers; the model is also moved to
    // the origin and handed to the drag listener.
    buttonPanel.gameObject.layer = LayerMask.NameToLayer("UIFront");
    model_3d.transform.localPosition = Vector3.zero;
    model_3d.layer = LayerMask.NameToLayer("UI3DModel");

    HKItemDataL data;
    HKEquipViewL view;
    // Each equip view is filled with the item at its slot key.
    foreach (KeyValuePair<short, HKEquipViewL> entry in equips)
    {
        data = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(entry.Key);
        view = entry.Value;
        view.setData(data, entry.Key);
    }


    HKPlayerL.WingShowOrHide(model_3d.transform, -1, false, true);
    // Dresses the model in all visible body equipment, with the occupation cast to a player state.
    HKClothManager.ChangeCloth(model_3d,
      HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getAllViewBodyEquip()
      .ToArray(), (HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);

    // The change-outfit animation is skipped while automatic equipping is running.
    if (!HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng)
    {
      playChangeEquipAction();//播放换装动作
    }
    
    //穿装备特效
    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefershEquipmentFX(model_3d, null);
  }

  public void playChangeEquipAction()
  {
    // Plays the animator state only if the model has an Animator.
    if (model_3d.GetComponent<Animator>() != null)
      model_3d.GetComponent<Animator>().Play("STATE_OTHER.Siut");
  }

  private void OnWinClose()
  {
    // Leaving sets the PvP shop pay type to 3 and opens the arena window on its PvP group, titled
    // with the arena module's name and linked to its shop window.
    HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType = 3;

        Table_ModuleOpenModel dataByModuleId = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.JingJiChang);

        JingJiChangWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<JingJiChangWindow>(HKUIDefine.WindowType.JingJiChangWindow, false);
        window.ShowGroup(JingJiChangWindow.GroupStyle.Pvp, dataByModuleId.model_name_i18n);
        window.SetShop(HKUIDefine.WindowType.JingJiChangShopWindow);
  }

  private void OnFightBtnClick(HKLadderItem _item)
  {
    // Does nothing for a missing row, a top row or the player's own row.
    if (_item == null)
      return;
    if (_item.data.isTop)
      return;
    
    if (_item.data.heroData.heroId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
      return;

    // Needs at least 10 PVP vigor after truncating to int; below that a tip is shown and no
    // request is sent.
    if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currPVPVigor < 10)
    {
      HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("精力值不足无法挑战其他玩家", false);
      return;
    }

    HKDebug.Log("挑战玩家: " + _item.data.heroData.heroName, "g", "HKDEBUG");
    HKRequestManager.getInstance().ReqLadderFightStart(_item.data.ranking);
  }

  private void OnBtnClick()
  {
    // Every button but back shares this handler, and UIButton.current tells them apart; the fight
    // button branch does nothing.
    UIButton btn = UIButton.current;

    if (btn == fightBtn)
    {
    }
    else if (btn == rewardBtn)
    {
      rewardUI.transform.localPosition = Vector3.zero;
      rewardUI.RefreshData();
    }
    else if (btn == logBtn)
    {
      battleLog.transform.localPosition = Vector3.zero;
      HKRequestManager.getInstance().ReqLadderBattleLog();
    }
    else if (btn == configBtn)
    {
      // Clearing IsRefresh first keeps this window's data and panels for the next time it opens.
      IsRefresh = false;
      HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.EmployeeLayoutWindow, false);
    }
    else if (btn == refreshBtn)
    {
            
      // Refresh asks for page 0.
      HKRequestManager.getInstance().ReqLadderRefresh(0);
    }
    else if (btn == top20Btn)
    {
      // Steps through pages and wraps: page 4 requests 1, page 2 requests 3, and any other value
      // requests page + 1 as a byte.
      if(HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page == 4)
        HKRequestManager.getInstance().ReqLadderRefresh(1);
      else
        HKRequestManager.getInstance().ReqLadderRefresh((byte)(HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().page + 1));
    }
  }

  /// <summary>
  /// Guide callbacks required by HKGuideCommpant; neither one does anything here.
  /// </summary>
  public void GuideProgress(HKGuideBaseData _baseData)
  {
  }

  public void GuideClear()
  {
  }
}
