/*
 * Runs the transformation-form panel, which has six slot toggles on the left, a right side that
 * swaps between a stats/skills view, a locked-form preview and an unlock-conditions view, and a
 * separate 3D model window that shows the selected form. Selecting a slot sets _windowState and
 * either loads the form's item into viewItem or routes to the lock or condition pages. UpdateInfo
 * then looks up static form data by the item's id and fills the attribute rows, four skill
 * buttons, stars and blessing bar, and reopens the model with its stage effect. The upgrade
 * buttons check level, gold and item counts locally before sending requests. The stat-upgrade
 * reply comes back through a callback stored on the hero's turned data, which sets playStar or
 * playExpProc so the following UpdateInfo animates. Timed DelayExecute callbacks and the
 * ExpProcIndex counter keep delayed effects and tweens from acting on stale state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class HKUITurnedWindow : HKUIWindowBase, HKGuideCommpant
{
    /// <summary>
    /// Maps each form to the model asset name passed to HKRoleModelWindow.Play. ToLockInfo and
    /// UpdateInfo check ContainsKey and show no model for a missing form, but the skill-unlock and
    /// element-window callbacks index it directly, so every form that can be viewed needs an entry.
    /// </summary>
    private static Dictionary<HKSpriteDefine.HKPlayerState, string> TurnedAvatar =
        new Dictionary<HKSpriteDefine.HKPlayerState, string>()
        {
	        {HKSpriteDefine.HKPlayerState.Fire,"CH_Evil_Fire_Suit01"},
	        {HKSpriteDefine.HKPlayerState.Light,"CH_Holy_Light_Siut03"},
	        {HKSpriteDefine.HKPlayerState.Poison,"CH_Evil_Du"},
	        {HKSpriteDefine.HKPlayerState.Wind,"CH_Holy_Wind"},
	        {HKSpriteDefine.HKPlayerState.Ice,"CH_Holy_Ice"},
	        {HKSpriteDefine.HKPlayerState.Thunder,"CH_Evil_Bolt"}
        };

    /// <summary>
    /// 右边角色名称
    /// </summary>
    public UILabel ModelName;

    /// <summary>
    /// 右边的窗口，信息，解锁，选择
    /// </summary>
    public GameObject[] Windows;

    /// <summary>
    /// 右下的技能选择按钮
    /// </summary>
    public HKTurnedSkillButton[] SkillButtons;

    /// <summary>
    /// 左下的属性信息
    /// </summary>
    public HKTurnedPropertyItem[] PropertyItems;

    /// <summary>
    /// 右边的灵魂祝福信息
    /// </summary>
    #region 灵魂祝福
    public HKUIKeyValueUnit GsAddNum;

    /// <summary>
    /// [0] shows the current form level; [1] shows the next level, or "Max" at level 30.
    /// </summary>
    public UILabel[] StateLv;
    public UIGrid levelListGrid;

    /// <summary>
    /// Holds ViewItem.exp / next_level_exp as a 0..1 fraction; UpdateInfo either sets it directly
    /// or tweens it upward.
    /// </summary>
    public UIProgressBar zhufuProgressBar;
    public UILabel zhufuLabel;
    /// <summary>
    /// Shows the exp gained since lastExp; UpdateInfo fades its alpha from 1 to 0 over one second.
    /// </summary>
    public UILabel addZhuFuLabel;
    #endregion

    /// <summary>
    /// Effect slots used here: 2 on upgrade success, 3 and 4 for upgrade reply types 1 and 2, and 5
    /// moved onto the star or skill button being revealed.
    /// </summary>
    public ParticleSystem[] PeiYangEffect;

    /// <summary>
    /// 0-技能锁，1-兑换锁
    /// </summary>
    public UILabel[] upgradeLabels;

    /// <summary>
    /// Index roles as filled by ToSkillInfo: 0–4 are the current name, level, description and
    /// effect; 5, 6 and 8 are the next level and its requirement; 7 is the owned item count; 9–12
    /// are the locked-skill view; 13 is the required item count; 14 is the max-level or requirement
    /// prefix text.
    /// </summary>
    public UILabel[] SkillUpgradelaLabels;
    /// <summary>
    /// Exactly one of the two is enabled: [0] for forms whose state value is above 3 (item 9414),
    /// [1] otherwise (item 9415).
    /// </summary>
    public UISprite[] SkillUpgradeUiSprite;

    public TweenPosition SkillInfoWindow;
    public HKUITrunedLockInfo LockWindow;
    public GameObject DownWindow;
    public HKUITurnedSpellUnLockWindow NewSkillWindow;
    /// <summary>
    /// Turned on for the length of the star-upgrade and skill-unlock sequences and turned off when
    /// they finish; both sequences share it, which is why the star sequence checks isSkillUnLocking
    /// first.
    /// </summary>
    public GameObject SafeShader;
    /// <summary>
    /// Visible only on the lock page, and only when ToLockInfo's three conditions hold; pressing it
    /// leads to OnSetState.
    /// </summary>
    public GameObject SetStateButton;
    public HKUITurnedCondistions CondistionWindow;

    /// <summary>
    /// OnOpen gives every entry the same tip text.
    /// </summary>
    public UILabel[] UnLockTips;

    #region 左边按钮组
    /// <summary>
    /// Six slot toggles; open forms are placed at their item Index, and empty slots become
    /// unlockable or locked in InitLeftMenu.
    /// </summary>
    public HKUITurnedWindowLeftToggle[] StateButtons;
    #endregion

    #region 技能详细信息
    /// <summary>
    /// [0] is the locked-skill panel, [1] the unlocked detail, and [2] the next-level cost part,
    /// which is hidden when the skill is at max level.
    /// </summary>
    public GameObject[] SkillUpgradeWindows;
    #endregion

    /// <summary>
    /// [0] is sent a synthetic OnPress(false) so it leaves its pressed look when an upgrade is
    /// rejected or finishes.
    /// </summary>
    public HKUIButton[] RedButtons;

    /// <summary>
    /// Label cycles through "预览"+next stage name and "取消" as Pre() advances; hidden when the form
    /// is already in its last stage band.
    /// </summary>
    public UIButton PreButton;

    /// <summary>
    /// Tween of the normal info panel; ToNormalInfo replays it when it is not at its end value.
    /// </summary>
    public TweenPosition InfoTween;

    /// <summary>
    /// Item of the selected open form. ChangeModel and the upgrade reply set it; it stays null
    /// while a lock page is shown with no open form picked.
    /// </summary>
    public HKTurnedDefine.HkTurnedItem viewItem;

    /// <summary>
    /// Falls back to the viewLock form's item when nothing is selected and the window is not in
    /// Normal state. That lets the lock and preview pages reuse code that reads ViewItem. In Normal
    /// state with no selection it returns null, and UpdateInfo stops early.
    /// </summary>
    public HKTurnedDefine.HkTurnedItem ViewItem
    {
        get
        {
            if (viewItem == null && _windowState != HKTurnedDefine.WindowState.Normal)
            {
                return manager.data.turnedItems[viewLock];
            }
            return viewItem;
        }
    }

    /// <summary>
    /// Shortcut to the singleton whose data holds turnedItems, UnLockColumn and UnLockState.
    /// </summary>
    private HKTurnManager manager
    {
        get
        {
            return HKSingletonMonoBehaviour<HKTurnManager>.GetInstance();
        }
    }

    private HKSpriteDefine.HKPlayerState viewModel = HKSpriteDefine.HKPlayerState.Light;

    /// <summary>
    /// Form currently shown on the lock page; set at the end of ToLockInfo, stepped by
    /// LastPage/NextPage, and committed by OnSetState.
    /// </summary>
    HKSpriteDefine.HKPlayerState viewLock = HKSpriteDefine.HKPlayerState.Fire;

    /// <summary>
    /// Skill shown in the detail panel. It is set by ToSkillInfo, kept in sync by UpdateInfo, and
    /// cleared by ToNormalInfo, so SkillUpgrade does nothing until a skill is opened again.
    /// </summary>
    private HKSkillUpgradeBaseData CurrentShowSpell;

    /// <summary>
    /// 是否开启了等级提升的动画效果
    /// </summary>
	private bool playStar = false;

    public static bool isFirstRedPoint = true;

    /// <summary>
    /// Set when an upgrade reply adds exp without leveling, so UpdateInfo tweens the bar instead of
    /// jumping it.
    /// </summary>
    private bool playExpProc = false;
    /// <summary>
    /// Generation counter. Each UpdateInfo pass bumps it, and tween callbacks compare it with the
    /// value they captured, so an older bar or gain-label tween stops writing once a newer refresh
    /// has happened.
    /// </summary>
    private int ExpProcIndex = 0;

    #region 预览相关变量

    /// <summary>
    /// Preview progress for the shown model; UpdateInfo replaces it whenever a different model
    /// object appears.
    /// </summary>
    private PreInfo mPreInfo = new PreInfo();

    enum PreState
    {
        None,//无预览
        Preing,//预览中
        Max,//已是满级
    }

    /// <summary>
    /// CurrentLv is a stage band, (turned_level - 1) / 10, so 0 covers levels 1–10, 1 covers 11–20
    /// and 2 covers 21–30.
    /// </summary>
    class PreInfo
    {
        public PreState State;
        public int CurrentLv = 0;
    }
    #endregion

    /// <summary>
    /// True while a stat-upgrade request is in flight; StateUpgrade ignores clicks until the reply
    /// callback clears it.
    /// </summary>
    private bool UpgradeButtonLock = false;

    /// <summary>
    /// True from SkillUnLock until its reveal animation completes; the star sequence leaves
    /// SafeShader on while this is set.
    /// </summary>
    private bool isSkillUnLocking;

    /// <summary>
    /// Only changes to items 9414, 9415 and 9401, the three counts this window compares against
    /// costs, trigger a refresh of the turned tips on the city main manager.
    /// </summary>
    public static void CheckItemChange(HKItemDataL _datal)
    {
        if (_datal.itemModelId == 9414 || _datal.itemModelId == 9415 ||_datal.itemModelId == 9401)
        {
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckTurnedTips();
        }
    }

    /// <summary>
    /// Registers with the guide manager under this type's full name, which is how the guide system
    /// finds this window as an HKGuideCommpant.
    /// </summary>
    void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }

    public void GuideProgress(HKGuideBaseData _baseData)
    {
    }

    public void GuideClear()
    {
    }

    //升阶成功
    public void UpgradeSuccessEffect()
    {
        // The slot may be unassigned in the scene, hence the null check before playing it.
        if (PeiYangEffect[2] != null)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(PeiYangEffect[2], true, false);
        }
    }

    /// <summary>
    /// Normal shows an open form; Pre and UnLock keep the lock page in front (see ToNormalInfo);
    /// Lock means the condition page. ViewItem's fallback and the set-state button both depend on
    /// it.
    /// </summary>
    [HideInInspector]
    public HKTurnedDefine.WindowState _windowState = HKTurnedDefine.WindowState.Normal;

    #region 打开技能详细信息
    /// <summary>
    /// Set when the detail panel is opened from a skill button click, and cleared when the panel's
    /// open tween finishes.
    /// </summary>
    bool showInfoProc = false;
    /// <summary>
    /// Opens the skill detail panel. A button click takes its data from the clicked
    /// HKTurnedSkillButton; a call made from code uses _data. The panel then fills current and next
    /// level text and the required versus owned item counts for the upgrade cost.
    /// </summary>
    public void ToSkillInfo(HKSkillUpgradeBaseData _data = null)
    {
        InfoTween.ResetToBeginning();
        InfoTween.gameObject.SetActive(false);
        LockWindow.MyTween.ResetToBeginning();
        LockWindow.gameObject.SetActive(false);
        SkillInfoWindow.PlayForward();
        SkillInfoWindow.gameObject.SetActive(true);

        // UIButton.current is non-null only inside an NGUI click callback, so this branch
        // separates a click from a direct call.
        if (UIButton.current != null)
        {
            HKTurnedSkillButton skillButton = UIButton.current.GetComponent<HKTurnedSkillButton>();

            if (skillButton == null)
            {
                HKDebug.Error("奇怪的错误", "HKDEBUG");
                return;
            }

            // All three sub-panels are turned on and then pruned: a locked skill keeps only [0],
            // an unlocked one keeps [1] and [2].
            SkillUpgradeWindows[0].gameObject.SetActive(true);
            SkillUpgradeWindows[1].gameObject.SetActive(true);
            SkillUpgradeWindows[2].gameObject.SetActive(true);
            
            CurrentShowSpell = skillButton.data;
            if (!skillButton.isUnlock)
            {
                SkillUpgradeWindows[1].SetActive(false);
                SkillUpgradeWindows[2].SetActive(false);
            }
            else
            {
                SkillUpgradeWindows[0].gameObject.SetActive(false);
            }
            showInfoProc = true;
        }
        else
        {
            CurrentShowSpell = _data;
        }

        // A direct call with null and no active button reaches this point with no data, and the
        // method stops before touching the labels.
        if (CurrentShowSpell == null)
        {
            HKDebug.Error("数据为空的错误", "HKDEBUG");
            return;
        }

        SkillUpgradelaLabels[0].text = CurrentShowSpell.skill_name_i18n;
        SkillUpgradelaLabels[1].text = "Lv." + CurrentShowSpell.level;
        SkillUpgradelaLabels[2].text = CurrentShowSpell.skill_des_i18n;

        SkillUpgradelaLabels[3].text = "Lv." + CurrentShowSpell.level;
        SkillUpgradelaLabels[4].text = CurrentShowSpell.effect_i18n;

		SkillUpgradelaLabels[9].text = CurrentShowSpell.skill_name_i18n;
		SkillUpgradelaLabels[10].text = CurrentShowSpell.skill_des_i18n;
		// Label 11 names the form stage whose star level unlocks the skill, using study_level.
		SkillUpgradelaLabels[11].text = string.Format("[7eadb8]（该技能在{0}解锁）",GetStateStrBySkillLevel(CurrentShowSpell.study_level));

        HKSpellDataBase spellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(CurrentShowSpell.id);
		SkillUpgradelaLabels[12].text = string.Format("[7eadb8]技能冷却[2fd2d6]{0}[7eadb8]秒",spellData.cool_time);
		
        // Stays -1 when the skill is at max level, so the owned-count colour test below passes for
        // any count and label 13 shows -1. It becomes 999 when the next level's row cannot be
        // found.
        int needStoneCount = -1;
        // At max level, the next-level labels are blanked and the cost panel [2] is hidden.
        if (CurrentShowSpell.level >= HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetSkillMaxLevel(CurrentShowSpell.id))
        {
            SkillUpgradelaLabels[5].text = string.Empty;
            SkillUpgradelaLabels[6].text = string.Empty;
            SkillUpgradelaLabels[8].text = string.Empty;
            SkillUpgradelaLabels[14].text = "(该技能已满级)";
            SkillUpgradeWindows[2].gameObject.SetActive(false);
        }
        else
        {
            HKSkillUpgradeBaseData nextData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(CurrentShowSpell.id, CurrentShowSpell.level + 1);
            if (nextData != null)
            {
                SkillUpgradelaLabels[5].text = "Lv." + nextData.level;
                SkillUpgradelaLabels[6].text = nextData.effect_i18n;

				SkillUpgradelaLabels[14].text = "(要求形态: ";
				SkillUpgradelaLabels[8].text = GetStateStrBySkillLevel(nextData.study_level) + ")";

                needStoneCount = nextData.study_turned_item_num;
            }
            else
            {
                SkillUpgradelaLabels[6].text = string.Empty;
                SkillUpgradelaLabels[8].text = string.Empty;
                needStoneCount = 999;
            }
        }

        // Forms with a state value above 3 pay with item 9414 and show sprite 0; the rest pay with
        // item 9415 and show sprite 1. SkillUpgrade uses the same split.
        if (((int)ViewItem.turnedType) > 3)
        {
            SkillUpgradeUiSprite[0].enabled = true;
            SkillUpgradeUiSprite[1].enabled = false;
            int count = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9414);

            if (count >= needStoneCount)
            {
                // The count turns red (aa1236) when the player owns fewer items than
                // needStoneCount; for example, owning 3 against a need of 5.
                SkillUpgradelaLabels[7].text = "[c7e8ef]" + count;
            }
            else
            {
                SkillUpgradelaLabels[7].text = "[aa1236]" + count;
            }
        }
        else
        {
            SkillUpgradeUiSprite[0].enabled = false;
            SkillUpgradeUiSprite[1].enabled = true;
            int count = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9415);

            if (count >= needStoneCount)
            {
                SkillUpgradelaLabels[7].text = "[c7e8ef]" + count;
            }
            else
            {
                SkillUpgradelaLabels[7].text = "[aa1236]" + count;
            }
        }
        SkillUpgradelaLabels[13].text = needStoneCount + "";

        // Replays the open tween and clears the onFinished handlers first, so repeated clicks do
        // not stack handlers that reset showInfoProc.
        if (showInfoProc)
        {
            SkillInfoWindow.gameObject.SetActive(true);
            SkillInfoWindow.PlayForward();
            SkillInfoWindow.onFinished.Clear();
            SkillInfoWindow.AddOnFinished(() =>
            {
                showInfoProc = false;
            });
        }
    }

	/// <summary>
	/// Builds "stage name + N星" for a form level. The stars are the level mod 10 with 0 mapped to
	/// 10, so level 20 gives 10 stars and level 13 gives 3. The stage row id keeps the hundreds of
	/// ViewItem.id and adds the level: id 215 and level 13 give row 213. A missing row returns an
	/// empty string.
	/// </summary>
	string GetStateStrBySkillLevel(int _lv)
	{
		int star = _lv % 10;
		if (star == 0)
		{
			star = 10;
		}

		HKTurnedDataBase stateData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(ViewItem.id / 100 * 100 + _lv);
        if (stateData == null)
        {
            return string.Empty;
        }
		// Only the first four characters of the stage name are shown; a shorter name is shown whole.
		return stateData.name_i18n.Substring(0, Mathf.Min(4, stateData.name_i18n.Length)) + string.Format("[2fd2d6]{0}[-]星", star);
	}
    #endregion

    /// <summary>
    /// Steps the lock page to the previous form, treating state values 1..6 as a ring: 1 wraps to
    /// 6, otherwise it goes down by one.
    /// </summary>
    public void LastPage()
    {
        int index = ((int)viewLock);

        if (index <= 1)
        {
            index = 6; 
        }
        else
        {
            index -= 1;
        }

        ToLockInfo((HKSpriteDefine.HKPlayerState)index);
    }

    /// <summary>
    /// Steps the lock page to the next form: 6 wraps to 1, otherwise it goes up by one. ToLockInfo
    /// does the redraw.
    /// </summary>
    public void NextPage()
    {
        int index = ((int)viewLock);

        if (index >= 6)
        {
            index = 1;
        }
        else
        {
            index += 1;
        }

        ToLockInfo((HKSpriteDefine.HKPlayerState)index);
    }

    /// <summary>
    /// 获取到技能升级的消息
    /// </summary>
    /// <param name="_data"></param>
    public void SkillUnLock(HKSpellItemData _data)
    {
        // Handles a server notice that a spell was unlocked. It updates the spell net data,
        // refreshes the skill buttons, and plays a timed reveal on the matching button.
        HKSpellDataBase baseData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(_data.id);
		bool canOpenColumn = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().UpdateSpellData(_data, true);

		isSkillUnLocking = true;
        // Buttons before the match are only refreshed. At the match the reveal is scheduled and
        // the loop breaks, so buttons after it are not refreshed here.
        foreach (var button in SkillButtons)
        {
            if (button.data.id == baseData.id)
            {
                // At 3 seconds SafeShader goes on and effect 5 plays at the button's position.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3f, delegate()
                {
                    SafeShader.gameObject.SetActive(true);
                    PeiYangEffect[5].transform.position = button.transform.position;
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(PeiYangEffect[5], true, false);
                });

                // At 4 seconds the button is marked unlocked and its icon hidden. The 3D model
                // window is closed so the item-show window can fly the icon back to the button.
                // When the flight completes, the model reopens and SafeShader and isSkillUnLocking
                // are cleared.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(4f, delegate()
                {
                    // The window may have been destroyed during the 4-second delay; a destroyed
                    // Unity object compares equal to null, and the reveal is skipped.
                    if (button == null)
                    {
                        return;
                    }

                    button.isUnlock = true;
                    button.UpdaeInfo();
                    button.IconUiSprite.gameObject.SetActive(false);

                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow, true);

                    HKUISomethingShowWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUISomethingShowWindow>(HKUIDefine.WindowType.SomethingShowWindow, false);
                    window.SetTo(new Vector3(-9, 62, 0), new Vector3(1.7f, 1.7f, 0),
                        delegate ()
                        {
                            button.IconUiSprite.gameObject.SetActive(true);
                            // Looked up when the flight finishes, so it uses whichever form is
                            // being viewed at that moment.
                            string avatar = TurnedAvatar[ViewItem.turnedType];

                            GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Role3DModelWindow, false);
                            var modelWindow = go.GetComponent<HKRoleModelWindow>();
                            modelWindow.Play(avatar, true, 4, HKRoleModelWindow.PlayType.Normal);
                            if (SafeShader != null)
                            {
                                SafeShader.gameObject.SetActive(false);
                            }
                            isSkillUnLocking = false;
                        }
                    );
                    window.SetInfo(button.data.skill_name_i18n, button.data.skill_des_i18n);
                    window.Fly(button.IconUiSprite.gameObject);

                });
                break;
            }
            else
            {
                button.UpdaeInfo();
            }
        }
    }

    #region 选中具体的某个兑换

    /// <summary>
    /// Shows the lock page for a form. It hides the skill and condition panels, uses layout
    /// [0]+[2], names the form after its first stage, replays the lock tween, shows the form's
    /// model, and records the form in viewLock.
    /// </summary>
    public void ToLockInfo(HKSpriteDefine.HKPlayerState _state)
    {
        SkillInfoWindow.ResetToBeginning();
        SkillInfoWindow.gameObject.SetActive(false);
        CondistionWindow.MyTween.ResetToBeginning();
        CondistionWindow.gameObject.SetActive(false);
        Windows[0].SetActive(true);
        Windows[1].SetActive(false);
        Windows[2].SetActive(true);
        Windows[3].SetActive(false);
        // The first stage of a form has row id state*100+1; for example, state 4 gives row 401.
        var modelData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData((int)_state * 100 + 1);
        ModelName.text = modelData.name_i18n;
        InfoTween.ResetToBeginning();
        InfoTween.gameObject.SetActive(false);
        LockWindow.gameObject.SetActive(true);
        LockWindow.MyTween.ResetToBeginning();
        LockWindow.MyTween.PlayForward();

        LockWindow.UpdateInfo(_state);
        string avatar = string.Empty;
        if (TurnedAvatar.ContainsKey(_state))
        {
            avatar = TurnedAvatar[_state];
        }

        if (!string.IsNullOrEmpty(avatar))
        {
            GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Role3DModelWindow, false);
            var modelWindow = go.GetComponent<HKRoleModelWindow>();
            modelWindow.Play(avatar, true, 3, HKRoleModelWindow.PlayType.Normal);
        }
        viewLock = _state;
        // The set-state button appears only when this form is not open yet, more columns are
        // unlocked than forms already assigned (UnLockColumn > UnLockState), and the page is not a
        // preview.
        bool isResetButtonOpen = manager.data.turnedItems[_state].IsOpen == false 
            && manager.data.UnLockColumn > manager.data.UnLockState
            && _windowState != HKTurnedDefine.WindowState.Pre;
        SetStateButton.SetActive(isResetButtonOpen);
    }
    #endregion

    #region 条件解锁
    /// <summary>
    /// Shows the unlock-conditions page for a slot that cannot be opened yet. It hides the info,
    /// skill and lock panels, clears the name, closes the model window, and uses layout [0]+[3].
    /// </summary>
    public void ToConditionWindow()
    {
        InfoTween.ResetToBeginning();
        InfoTween.gameObject.SetActive(false);
        SkillInfoWindow.ResetToBeginning();
        SkillInfoWindow.gameObject.SetActive(false);
        LockWindow.MyTween.ResetToBeginning();
        LockWindow.gameObject.SetActive(false);
        ModelName.text = string.Empty;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow, true);
        // Reads the slot index from the static current toggle, so this must run after a toggle has
        // set HKUITurnedWindowLeftToggle.current, as ChangeModel does.
        CondistionWindow.SetConditions(HKUITurnedWindowLeftToggle.current.MyIndex);
        CondistionWindow.gameObject.SetActive(true);
        CondistionWindow.MyTween.PlayForward();
		Windows[0].SetActive(true);
		Windows[1].SetActive(false);
		Windows[2].SetActive(false);
		Windows[3].SetActive(true);
    }
    #endregion

    /// <summary>
    /// Switches to preview mode on the lock page for the currently viewed form; ViewItem must not
    /// be null here.
    /// </summary>
    public void ToPreState()
    {
        _windowState = HKTurnedDefine.WindowState.Pre;
        ToLockInfo(ViewItem.turnedType);
    }
    /// <summary>
    /// Leaves preview mode; the state must be reset to Normal before ToNormalInfo, or that method
    /// would return early and keep the lock page up.
    /// </summary>
    public void QuitPreState()
    {
        _windowState = HKTurnedDefine.WindowState.Normal;
        ToNormalInfo();
        UpdateInfo();
    }
    /// <summary>
    /// 到普通的信息界面展示
    /// </summary>
    public void ToNormalInfo()
    {
        HKDebug.Log("到普通信息", "g", "HKDEBUG");
        SkillInfoWindow.ResetToBeginning();
        SkillInfoWindow.gameObject.SetActive(false);
        CondistionWindow.MyTween.ResetToBeginning();
        CondistionWindow.gameObject.SetActive(false);

        // In preview and unlock-pick states the lock page stays in front, and the normal layout
        // below is skipped.
        if (_windowState == HKTurnedDefine.WindowState.Pre || _windowState == HKTurnedDefine.WindowState.UnLock)//锁界面
        {
            LockWindow.gameObject.SetActive(true);
            LockWindow.MyTween.PlayForward();
            return;
        }
        Windows[1].SetActive(true);
        Windows[0].SetActive(true);
        Windows[2].SetActive(false);
        Windows[3].SetActive(false);
        LockWindow.MyTween.ResetToBeginning();
        LockWindow.gameObject.SetActive(false);

        // If the info panel's tween is not at its end value, it replays and the panel is shown 0.1
        // seconds later; otherwise the panel is shown at once.
        if (InfoTween.value != InfoTween.to)
        {
            InfoTween.PlayForward();

            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, delegate ()
            {
                InfoTween.gameObject.SetActive(true);
            });
        }
        else
        {
            InfoTween.gameObject.SetActive(true);
        }

        foreach (var skillButton in SkillButtons)
        {
            skillButton.UpdaeInfo();
        }
        // Clearing the shown skill disables SkillUpgrade until a skill is opened again.
        CurrentShowSpell = null;
    }

    /// <summary>
    /// 点关闭事件
    /// </summary>
    public void CloseWindow()
    {
        // Closes this window through the UI manager, which calls OnClose, where the model effect
        // is stripped.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TrunedWindow, true);
    }

    /// <summary>
    /// Asks for confirmation before committing the previewed form (viewLock) to a free column;
    /// nothing is sent on cancel.
    /// </summary>
    public void OnSetState()
    {
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow((bool _isOk, System.Object j) =>
        {
            if (_isOk)
            {
                manager.SetStateToColum(viewLock);
            }
            else
            {
                //取消
            }
        }, "是否开启当前预览形态？[AA1236]\n(选择后将不能更换)",
            null, "取   消", "确   认", NGUIText.Alignment.Center);

    }

    /// <summary>
    /// Opens the element description popup and closes the 3D model while it plays. The popup's
    /// finish callback reopens the model only if this window is still open.
    /// </summary>
    public void OnShowElementWindowButton(GameObject _button)
    {
        var go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ElementDesWindow, false);
        var window = go.GetComponent<HKUIElementDesWindow>();

        window.SetData((int)ViewItem.turnedType, "元素详解");
        window.Play(_button.transform.position, () =>
        {
            if (!HKSingletonMonoBehaviour<HKUIManager>.GetInstance().IsOpen(HKUIDefine.WindowType.TrunedWindow))
            {
                return;
            }
            string avatar = TurnedAvatar[ViewItem.turnedType];

            GameObject go2 = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Role3DModelWindow, false);
            var modelWindow = go2.GetComponent<HKRoleModelWindow>();
            modelWindow.Play(avatar, true, 4, HKRoleModelWindow.PlayType.Normal);
        });
        // Closed after the popup is set up; the popup's finish callback brings the model back.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow, true);
    }

    /// <summary>
    /// Steps the preview of later stage effects on the shown model. A first press shows the next
    /// band, the next press the band after it, and a press in Max state clears the preview and
    /// redraws from real data.
    /// </summary>
    public void Pre()
    {
        var baseData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(ViewItem.id);
        if (baseData == null)
        {
            return;
        }

        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Role3DModelWindow, false);
        var modelWindow = go.GetComponent<HKRoleModelWindow>();
        // In Max state, the preview is reset, the effect removed, and UpdateInfo restores the real
        // stage effect.
        if (mPreInfo.State == PreState.Max)
        {
            mPreInfo.State = PreState.None;
            mPreInfo.CurrentLv = 0;
            HKClothManager.RemoveTurnedEffect(modelWindow.ShowModel);
            UpdateInfo();
            return;
        }

        // Starts from the real band, or from the preview band when a preview is running, then
        // moves up one. Example: level 5 is band 0, so the first press previews band 1 with an
        // effect at stage level 11 and labels the button with the band-2 stage name.
        int currentLv = (baseData.turned_level - 1) / 10;
        if (mPreInfo.State == PreState.Preing)
        {
            currentLv = mPreInfo.CurrentLv;
        }
        currentLv++;//预览下一个变身
        // Bands above 1 do not exist, so reaching 2 marks Max and the button becomes a cancel.
        if (currentLv < 2)
        {
            mPreInfo.State = PreState.Preing;
            mPreInfo.CurrentLv = currentLv;
            var pre1data = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData((int)ViewItem.turnedType * 100 + (currentLv + 1) * 10 + 1);
            if (pre1data != null)
            {
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().ChangeButtonLabel(PreButton, "预览" + pre1data.name_i18n.Substring(0, Mathf.Min(4, pre1data.name_i18n.Length)));
            }
        }
        else
        {
            mPreInfo.State = PreState.Max;
            mPreInfo.CurrentLv = currentLv;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().ChangeButtonLabel(PreButton, "取消");
        }
        

        // The old effect is removed first so effects do not stack; the new one uses the band's
        // first level, band*10+1.
        HKClothManager.RemoveTurnedEffect(modelWindow.ShowModel);
        HKClothManager.AddTurnedEffect(modelWindow.ShowModel, ViewItem.turnedType, mPreInfo.CurrentLv * 10 + 1);
    }
    #region 打开和关闭帮助栏
    /// <summary>
    /// Toggles panel 1, which ToNormalInfo also turns on as part of the normal layout.
    /// </summary>
    public void OpenAndCloseHelp()
    {
        if (Windows[1].activeSelf)
        {
            Windows[1].SetActive(false);
        }
        else
        {
            Windows[1].SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 点了提升按钮
    /// </summary>
    public void StateUpgrade()
    {
        // Blocks repeat clicks while a request is in flight, then checks module access, hero level
        // against limit_role_level, and owned item 9401 against limit_soul_stone before sending
        // the upgrade request.
        if (UpgradeButtonLock)
        {
            return;
        }

        if(! HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BianShenStarUpgrade, true))
        {
            return;
        }

        var baseData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(ViewItem.id);

        // A low hero level only shows a tip; UpgradeButtonLock is not set on this path or the next
        // one.
        if ((int)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level) < baseData.limit_role_level)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("需要到{0}级才能升级", baseData.limit_role_level));
            return;
        }

        // When short of item 9401, the button's pressed look is released, a tip is shown, and the
        // item source window opens for 9401.
        int countNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9401);
        if (countNum < baseData.limit_soul_stone)
        {
            RedButtons[0].gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);

            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("魂石不足");
            GameObject showWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow, false);
            HKUIItemFromWindow script = showWindow.GetComponent<HKUIItemFromWindow>();
            HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9401);
            script.Init(itemData, HKUIDefine.WindowType.TrunedWindow,HKUIItemFromWindow.FromType.Lack);
            return;
        }
        // The reply handler is installed before the request is sent so it is in place when the
        // answer arrives. It clears the lock, reloads viewItem from the hero's data, and sets
        // playStar or playExpProc so UpdateInfo animates the result.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedInfoFinishUpdate = (_isUpgrade,_type) =>
        {
            //播放后续UI
            UpgradeButtonLock = false;
            if (_isUpgrade)
            {
                RedButtons[0].gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                //升级成功,要播放升级动画
                playStar = true;
                // The item is looked up by the old ViewItem's form, then replaces viewItem, so the
                // window shows the updated level and exp.
                viewItem = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems[ViewItem.turnedType];
                ToNormalInfo();
                UpdateInfo();
                HKDebug.LogOrange("灵魂双升升级成功", "HKDEBUG");
                HKAudio.Play("Sound_UI_UpgradeLevel", 1);
            }
            else
            {
                viewItem = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems[ViewItem.turnedType];
                playExpProc = true;
                UpdateInfo();
            }

            // Reply types 1 and 2 each add a sound and their own effect slot (3 or 4) on top of
            // the level or exp update.
            if (_type == 1)
            {
                HKAudio.Play("Sound_UI_UpgradeLevel", 1);
                if (PeiYangEffect[3] != null)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(PeiYangEffect[3], true, false);
                }
            }
            else if (_type == 2)
            {
                HKAudio.Play("Sound_UI_UpgradeLevel", 1);
                if (PeiYangEffect[4] != null)
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(PeiYangEffect[4], true, false);
                }
            }
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckTurnedTips();
        };
        // Set only after every check passes, just before the request.
        UpgradeButtonLock = true;
        HKRequestManager.getInstance().reqTurnedUpgrade(ViewItem.turnedType);
    }

    /// <summary>
    /// 点了技能升级按钮
    /// </summary>
    public void SkillUpgrade()
    {
        // Checks that a skill is shown, module access, skill level below hero level, gold against
        // the next level's study_mondy, and the form's item against study_turned_item_num, then
        // requests the spell upgrade.
        if (CurrentShowSpell == null)
        {
            return;
        }

        if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.BianShenSkillUpgrade, true))
        {
            return;
        }

        // Uses >=, so a skill already at the hero's level cannot be raised; with hero level 30, a
        // level-30 skill is refused.
        if (CurrentShowSpell.level >= (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("技能等级不能超过主角等级");
            return;
        }

        HKSkillUpgradeBaseData nextData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(CurrentShowSpell.id, CurrentShowSpell.level + 1); ;

        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if ((int)hero.Data.gold < nextData.study_mondy)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("金币不足");
            return;
        }

        // Same split as ToSkillInfo: state values above 3 consume 9414, others 9415; a shortfall
        // opens the item source window for that item.
        int countNum = 0;
        if (((int)ViewItem.turnedType) > 3)
        {
            countNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9414);
            if (countNum < nextData.study_turned_item_num)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("圣灵精华不足");
                GameObject showWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow, false);
                HKUIItemFromWindow script = showWindow.GetComponent<HKUIItemFromWindow>();
                HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9414);
                script.Init(itemData, HKUIDefine.WindowType.TrunedWindow, HKUIItemFromWindow.FromType.Lack);
                return;
            }
        }
        else
        {
			countNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9415);
			if (countNum < nextData.study_turned_item_num)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("恶灵遗物不足");
                GameObject showWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow, false);
                HKUIItemFromWindow script = showWindow.GetComponent<HKUIItemFromWindow>();
                HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(9415);
                script.Init(itemData, HKUIDefine.WindowType.TrunedWindow, HKUIItemFromWindow.FromType.Lack);
                return;
            }
        }
        HKRequestManager.getInstance().reqTurnedSpellUpgrade(CurrentShowSpell.id);
    }

    /// <summary>
    /// 选择变身栏位
    /// </summary>
    public void ChangeModel()
    {
        // NGUI fires toggle change events on both select and deselect; only the newly selected
        // toggle continues.
        if(!UIToggle.current.value)
        {
            return;
        }
        var toggle = UIToggle.current.GetComponent<HKUITurnedWindowLeftToggle>();
        toggle.ToSelected();
        // An occupied slot becomes Normal state, loads the hero's item for that form, plays its
        // voice line, and redraws; the info panel is brought back only if it is not already
        // active.
        if (toggle.occ != HKSpriteDefine.HKPlayerState.None)
        {
            _windowState = HKTurnedDefine.WindowState.Normal;
            viewItem = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems[toggle.occ];

            HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().PlayTurnedSpeak(viewItem.turnedType);

            UpdateInfo();
            if (!InfoTween.gameObject.activeInHierarchy)
            {
                ToNormalInfo();
            }
        }
        else
        {
            // For an empty slot: slots at or past UnLockColumn go to the condition page. The rest
            // go to unlock-pick state and preview a random form that is not yet open.
            if (toggle.MyIndex >= manager.data.UnLockColumn)
            {
                _windowState = HKTurnedDefine.WindowState.Lock;
                ToConditionWindow();
                HKDebug.Error("跳转到，不可以开启栏位的页面", "HKDEBUG");
            }
            else
            {
                _windowState = HKTurnedDefine.WindowState.UnLock;
                HKDebug.Error("跳转到可以开启栏位的页面", "HKDEBUG");
                // Collects every form that is not open; Random.Range with an int max excludes the
                // max, so any index 0..Count-1 can be picked.
                List<HKSpriteDefine.HKPlayerState> locks = new List<HKSpriteDefine.HKPlayerState>();
                foreach (var p in manager.data.turnedItems)
                {
                    if (!p.Value.IsOpen)
                    {
                        locks.Add(p.Key);
                    }
                }

                if (locks.Count != 0)
                {
                    ToLockInfo(locks[UnityEngine.Random.Range(0, locks.Count)]);
                }
                else
                {
                    HKDebug.Error("奇怪的错误，看到了一定要联系阿木，错误编号：x00001", "HKDEBUG");
                }
            }
        }
    }

    /// <summary>
    /// 初始化左侧菜单
    /// </summary>
    public void InitLeftMenu(HKSpriteDefine.HKPlayerState _occ = HKSpriteDefine.HKPlayerState.None)
    {
        // Places each open form's toggle at its Index, then labels the empty slots in order as
        // unlockable or locked, and finally selects the toggle for _occ, or slot 0 if none
        // matched.
        HKUITurnedWindowLeftToggle firstSelect = null;
        foreach (var p in manager.data.turnedItems)
        {
            if (p.Value.IsOpen)
            {
                // An open form with Index -1 has no slot and is skipped after logging.
                if (p.Value.Index == -1)
                {
                    HKDebug.Error("老周傻逼啊，给我发了索引-1的开启形态."
                        + "形态:" + p.Key,"灵魂双生");
                    continue;
                }
                StateButtons[p.Value.Index].Init(p.Key);
                StateButtons[p.Value.Index].ToNormal();
                if (_occ == p.Key)
                {
                    firstSelect = StateButtons[p.Value.Index];
                    HKUITurnedWindowLeftToggle.current = firstSelect;
                }
            }
        }
        // The number of free columns left. Example: UnLockColumn 4 and UnLockState 2 give 2, so
        // the first two empty slots become unlockable and the remaining empty ones locked.
        int canOpenColumn = manager.data.UnLockColumn - manager.data.UnLockState;
        for (int j = 0; j < 6; j++)
        {
            if (StateButtons[j].occ == HKSpriteDefine.HKPlayerState.None)
            {
                if (canOpenColumn > 0)
                {
                    StateButtons[j].ToUnLock();
                }
                else
                {
                    StateButtons[j].ToLock();
                }
                canOpenColumn--;
            }
        }
        // OnOpen calls without an argument, so the first slot is selected then unless some open
        // form's key equals None.
        if (firstSelect == null)
        {
            firstSelect = StateButtons[0];
        }

        firstSelect.GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// Replaces the data on the button with the matching spell id and refreshes every button.
    /// </summary>
    public void UpdateOneSpellData(HKSkillUpgradeBaseData _data)
    {
        //更新技能
        foreach (var button in SkillButtons)
        {
            if (button.data.id == _data.id)
            {
                button.data = _data;
                button.UpdaeInfo();
            }
            else
            {
                button.UpdaeInfo();
            }
        }
    }

    /// <summary>
    /// 更新右边的信息界面，左边的属性界面，以及左下角的技能操作界面
    /// </summary>
    public void UpdateInfo()
    {
        // Rebuilds the visible state of the selected form: attribute rows, skill slots, stars,
        // blessing bar, upgrade cost, and finally the model. It returns early with no item, an
        // inactive object, or no form row for ViewItem.id.
        if (ViewItem == null)
        {
            return;
        }
        if (this.gameObject == null || !this.gameObject.activeSelf)
        {
            return;
        }

        //当前的变身形态
        HKTurnedDataBase currentData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(ViewItem.id);
        if (currentData == null)
        {
            return;
        }

        //下一个变身形态
        HKTurnedDataBase nextData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(currentData.next_id);

        //上一个变身形态
        HKTurnedDataBase lastData = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData(currentData.id - 1);

        ModelName.text = currentData.name_i18n;

        GsAddNum.SetValue(string.Format("+{0}",ViewItem.addGs));

        #region 左边的属性面板
        foreach (var pro in PropertyItems)
        {
            pro.UpdateInfo(string.Empty, string.Empty, string.Empty, string.Empty);
        }

        // Rows fill in a fixed attribute order and skip zero values. The "+" text is the
        // difference from row id-1; for example, attack 120 with 100 on the previous row shows
        // "+20". When there is no previous row, the text is empty.
        int aIndex = 0;
        if (currentData.add_atk > 0)
        {
            // Five rows (0..4) are filled at most; a sixth non-zero attribute logs and returns,
            // skipping the skills, stars and model refresh below.
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_atk - lastData.add_atk);
            }
            PropertyItems[aIndex].UpdateInfo("攻击力", currentData.add_atk.ToString(), addString,HKIconDefine.Attack_ico);
            aIndex++;
        }
        if (currentData.add_crt > 0)
        {
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_crt - lastData.add_crt);
            }
            PropertyItems[aIndex].UpdateInfo("暴击", currentData.add_crt.ToString(), addString, HKIconDefine.Crit_ico);
            aIndex++;
        }
        if (currentData.add_crt_magnification > 0)
        {
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_crt_magnification - lastData.add_crt_magnification);
            }
            PropertyItems[aIndex].UpdateInfo("暴伤倍率", currentData.add_crt_magnification.ToString(), addString, HKIconDefine.Crit_magnification_ico);
            aIndex++;
        }
        if (currentData.add_def > 0)
        {
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_def - lastData.add_def);
            }
            PropertyItems[aIndex].UpdateInfo("防御力", currentData.add_def.ToString(), addString, HKIconDefine.Defense_ico);
            aIndex++;
        }
        if (currentData.add_hp > 0)
        {
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_hp - lastData.add_hp);
            }
            PropertyItems[aIndex].UpdateInfo("生命值", currentData.add_hp.ToString(), addString, HKIconDefine.Hp_ico);
            aIndex++;
        }
        if (currentData.add_crt_resistance > 0)
        {
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_crt_resistance - lastData.add_crt_resistance);
            }
            PropertyItems[aIndex].UpdateInfo("暴击抗性", currentData.add_crt_resistance.ToString(), addString, HKIconDefine.Crit_resistance_ico);
            aIndex++;
        }
        if (currentData.add_crt_magnification_resistance > 0)
        {
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_crt_magnification_resistance - lastData.add_crt_magnification_resistance);
            }
            PropertyItems[aIndex].UpdateInfo("暴伤抗性", currentData.add_crt_magnification_resistance.ToString(), addString, HKIconDefine.Crit_magnification_reduction_ico);
            aIndex++;
        }

        if (currentData.add_elment_value > 0)
        {
            if (aIndex > 4)
            {
                HKDebug.Error("灵魂双升：" + ViewItem.id + "的数据加成超过5条", "HKDEBUG");
                return;
            }
            string addString = string.Empty;
            if (lastData != null)
            {
                addString = "+" + (currentData.add_elment_value - lastData.add_elment_value);
            }

            // The element row takes its name and icon from the element mapped to this form's
            // turned_type.
            var element = HKSpriteDefine.GetElmentByPlayerState((HKSpriteDefine.HKPlayerState)currentData.turned_type);
            PropertyItems[aIndex].UpdateInfo(HKI18NDefine.ELEMENT_NAMES[element], currentData.add_elment_value.ToString(), addString, HKIconDefine.GetAttributeIconByElement(element));
            aIndex++;
        }
        #endregion

        #region 右边 技能操作面板
        //填充右边的技能面板
        var ls = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellListByOcc(ViewItem.turnedType);
        // Gathers each non-normal-attack spell of this form as its level-1 upgrade row, keyed so
        // it can be sorted by study_level.
        Dictionary<HKSkillUpgradeBaseData, bool> newDics = new Dictionary<HKSkillUpgradeBaseData, bool>();
        foreach (var id in ls.Keys)
        {
            HKSpellDataBase data = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(id);
            if (data.IsNormalAttack)
            {
                continue;
            }

            HKDebug.LogBlue("检查技能:" + id, "HKDEBUG");
            HKSkillUpgradeBaseData nextdata = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(id, 1);
            if (nextdata != null)
            {
                newDics.Add(nextdata, false);
            }
        }
        // Sorted by unlock requirement, highest first; the loop below fills buttons from slot 3
        // down to 0, so the earliest-unlocking skill ends up in slot 0.
        Dictionary<HKSkillUpgradeBaseData, bool> sortedDic = newDics.OrderByDescending(r => r.Key.study_level).ToDictionary(r => r.Key, r => r.Value);
        aIndex = 3;
        foreach (var _data in sortedDic)
        {
            // A button that already holds this spell keeps its data; only the slot index moves on.
            if (_data.Key.id == SkillButtons[aIndex].data.id)
            {
                aIndex--;
                continue;
            }
            else if (HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(_data.Key.id))
            {
                // Learned spells come from the spell net data and use the row for their actual
                // level, marked unlocked.
                int id = _data.Key.id;
                int level = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData[id].level;
                var realData = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(id, level);
                SkillButtons[aIndex].TurnedData = currentData;
                SkillButtons[aIndex].data = realData;
                SkillButtons[aIndex].isUnlock = true;
                HKDebug.Log("显示:" + realData.skill_name_i18n + ":" + realData.study_level + "已解锁."
                    + "id:" + realData.id, "g", "HKDEBUG");
            }
            else
            {
                // Spells not yet learned show their level-1 row and stay locked.
                var dd = HKSingletonMonoBehaviour<HKSkillUpgradeDataManager>.GetInstance().GetKHkSkillUpgradeInfoById(_data.Key.id, 1);
                SkillButtons[aIndex].TurnedData = currentData;
                SkillButtons[aIndex].data = dd;
                SkillButtons[aIndex].isUnlock = false;
                HKDebug.LogOrange
                    ("显示:" + dd.skill_name_i18n + ":" + dd.study_level + "未解锁."
                    + "id:" + dd.id, "HKDEBUG");
            }
            SkillButtons[aIndex].window = this;
            SkillButtons[aIndex].UpdaeInfo();

            // Keeps the open detail panel's skill pointing at the fresh data for the same id.
            if (CurrentShowSpell != null && SkillButtons[aIndex].data.id == CurrentShowSpell.id)
            {
                CurrentShowSpell = SkillButtons[aIndex].data;
            }
            aIndex--;
        }
        #endregion

        #region 右边的灵魂祝福信息
        List<UISprite> children = new List<UISprite>();

        // Every star in the grid starts grey; the loop below lights as many as the current level's
        // star count.
        foreach (Transform t in levelListGrid.transform)
        {
            var s = t.GetComponent<UISprite>();
            s.spriteName = "UI_Victory_Star_Gary";
            children.Add(s);
        }

        // Stars are the level mod 10 with 0 mapped to 10: level 20 shows 10 stars, level 23 shows
        // 3.
        int currStateStarCount = currentData.turned_level % 10;
        if (currStateStarCount == 0)
        {
            currStateStarCount = 10;
        }

        HKDebug.Log("等级：" + currentData.turned_level + "星星：" + currStateStarCount, "g", "HKDEBUG");
        
        

        for (int i = 0; i < currStateStarCount; i++)
        {
            // After an upgrade, the last star is not lit immediately. Effect 5 plays on it, and
            // the star is lit one second later.
            if (i == (currStateStarCount - 1) && playStar)
            {
                SafeShader.SetActive(true);
                UpgradeStarShow(children, currStateStarCount);

				// The delegate captures the for-loop variable i, which equals currStateStarCount
				// once the loop ends, so children[i - 1] is the newest star.
				HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1f, delegate ()
                {
                    children[i - 1].spriteName = "UI_Victory_Star";
                });
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, delegate ()
                {
                    UpgradeNumShow();
                });

                // SafeShader is released at 3 seconds unless a skill unlock is running, since that
                // sequence turns it off itself.
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3f, delegate ()
                {
                    if (!isSkillUnLocking)
                    {
                        SafeShader.gameObject.SetActive(false);
                    }
                });

                playStar = false;
            }
            else
            {
                children[i].spriteName = "UI_Victory_Star";
            }
        }

        zhufuLabel.text = ViewItem.exp + "[2FDCD6]/[-]" + currentData.next_level_exp;
        HKDebug.Log("幸运值:" + ViewItem.exp + "/" + currentData.next_level_exp, "g", "HKDEBUG");
        // Example: exp 30 against next_level_exp 120 gives 0.25.
        float rate = (float)ViewItem.exp / (float)currentData.next_level_exp;

        // A full bar (exp at or past the requirement) is shown as empty, and ExpProcIndex moves on
        // so any running tween stops writing.
        if (rate >= 1 || playStar)
        {
            rate = 0;
            ExpProcIndex++;
        }
        
        // Tweens only when the bar grows. A shrink, or a zero rate, sets the bar directly and
        // invalidates older tweens.
        if (rate != 0 && (rate - zhufuProgressBar.value) > 0)
        {
            if (playExpProc)
            {
				// Speed is a quarter bar per second: from 0.30 to 0.55 takes 1 second.
				float time = (rate - zhufuProgressBar.value) / 0.25f;
                ExpProcIndex++;
                // Captured so this tween's callbacks can tell when a later UpdateInfo has
                // superseded them.
                int levelLock = ExpProcIndex;
                HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(zhufuProgressBar.value, rate, time, delegate (float _i)
                {
                    if (levelLock != this.ExpProcIndex)
                    {
                        return;
                    }
                    if (zhufuProgressBar.value < _i)
                    {
                        zhufuProgressBar.value = _i;
                    }
                });
                // A positive exp gain since lastExp shows "+gain" and fades it out. lastExp then
                // catches up so the same gain is not shown twice.
                if ((ViewItem.exp - ViewItem.lastExp) > 0)
                {
                    addZhuFuLabel.text = "+" + (ViewItem.exp - ViewItem.lastExp);

                    HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().PlayAnimationFloat(1f, 0f, 1, delegate (float _i)
                    {
                        if (levelLock != this.ExpProcIndex)
                        {
                            return;
                        }
                        addZhuFuLabel.alpha = _i;
                    });
                    ViewItem.lastExp = ViewItem.exp;
                }
                else
                {
                    zhufuProgressBar.value = rate;
                }
            }
            else
            {
                ExpProcIndex++;
                zhufuProgressBar.value = rate;
            }
        }
        else
        {
            ExpProcIndex++;
            zhufuProgressBar.value = rate;
        }
        // Level 30 is treated as the cap: the label reads Max and the bar is full.
        if (currentData.turned_level == 30)
        {
            zhufuLabel.text = "Max";
            zhufuProgressBar.value = 1;
        }

        //两个星级+和-按钮状态
        StateLv[0].text = "Lv." + currentData.turned_level;
        if (currentData.turned_level == 30)
        {
            StateLv[1].text = "Max";
        }
        else
        {
            StateLv[1].text = "Lv." + (currentData.turned_level + 1);
        }

        // Owned item 9401 is shown red (aa1236) when below the level's limit_soul_stone, which is
        // also the check StateUpgrade applies.
        int count = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9401);
        upgradeLabels[1].text = currentData.limit_soul_stone.ToString();
        if (count >= currentData.limit_soul_stone)
        {
            upgradeLabels[0].text = "[c7e8ef]" + count;
        }
        else
        {
            upgradeLabels[0].text = "[aa1236]" + count;
        }
        #endregion

        string avatar = string.Empty;
        if (TurnedAvatar.ContainsKey(ViewItem.turnedType))
        {
            avatar = TurnedAvatar[ViewItem.turnedType];
        }

        if (!string.IsNullOrEmpty(avatar))
        {
			// The model work runs in a zero-delay callback, which checks again that this window is
			// still open before touching the model window.
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0, delegate ()
			{
				if (!IsOpen)
				{
					return;
				}
				GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.Role3DModelWindow, false);
				var modelWindow = go.GetComponent<HKRoleModelWindow>();
				GameObject oldModel = modelWindow.ShowModel;
				modelWindow.Play(avatar, true, 4, HKRoleModelWindow.PlayType.Normal);
				if (modelWindow.ShowModel != null)
				{
					// A new model object has no preview state, so mPreInfo is reset and any effect
					// on it removed.
					if (modelWindow.ShowModel != oldModel)
					{
						mPreInfo = new PreInfo();
						HKClothManager.RemoveTurnedEffect(modelWindow.ShowModel);
					}
					// Stage band from level: 1–10 give 0, 11–20 give 1, 21–30 give 2.
					int lv = (currentData.turned_level - 1) / 10;

					// Levels 1–10 get no stage effect; higher levels get the effect for the real
					// level when the band differs from the one last recorded, which also undoes an
					// unfinished preview.
					if (currentData.turned_level > 10 && lv != mPreInfo.CurrentLv)
					{
						HKClothManager.RemoveTurnedEffect(modelWindow.ShowModel);
						HKClothManager.AddTurnedEffect(modelWindow.ShowModel, ViewItem.turnedType, currentData.turned_level);
					}
					mPreInfo.CurrentLv = lv;

					// Band 2 is the last, so there is nothing left to preview.
					if (lv == 2)
					{
						PreButton.gameObject.SetActive(false);
					}
					else
					{
						// The next band's first stage row is type*100 + (lv+1)*10 + 1; for a form
						// with state value 2 at band 0 that is 211.
						HKTurnedDataBase pre1data = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetTurnedData((lv + 1) * 10 + (int)ViewItem.turnedType * 100 + 1);
						if (pre1data != null)
						{
							PreButton.gameObject.SetActive(true);
							HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().ChangeButtonLabel(PreButton, "预览" + pre1data.name_i18n.Substring(0, Mathf.Min(4, pre1data.name_i18n.Length)));
						}
						else
						{
							HKDebug.Error("预览按钮初始化错误", "HKDEBUG");
						}
					}
				}
			});
        }
        CheckRedPoint();
    }

    /// <summary>
    /// Moves effect 5 onto the newest star; it is played twice with different flag values, the
    /// second time with the same flags the skill reveal uses.
    /// </summary>
    private void UpgradeStarShow(List<UISprite> children, int StarCount)
    {
        //播放isUnlocktrue的特效
        PeiYangEffect[5].transform.position = children[StarCount - 1].transform.position;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(PeiYangEffect[5], false, false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(PeiYangEffect[5], true, false);
    }

    /// <summary>
    /// Each attribute row plays its upgrade effect 0.2 seconds after the one before it.
    /// </summary>
    private void UpgradeNumShow()
    {
        for (int i = 0; i < PropertyItems.Length; i++)
        {
            PropertyItems[i].UpgradeFx(i * 0.2f, false);
        }
    }

    /// <summary>
    /// 检查红点
    /// </summary>
    void CheckRedPoint()
    {
        // Puts the form data of all six forms into one list and hands it to CheckStateRedPoint.
        List<HKTurnedDataBase> ls = new List<HKTurnedDataBase>();
        HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().addTurnedDataByType(HKSpriteDefine.HKPlayerState.Fire, ls);
        HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().addTurnedDataByType(HKSpriteDefine.HKPlayerState.Poison, ls);
        HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().addTurnedDataByType(HKSpriteDefine.HKPlayerState.Thunder, ls);
        HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().addTurnedDataByType(HKSpriteDefine.HKPlayerState.Ice, ls);
        HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().addTurnedDataByType(HKSpriteDefine.HKPlayerState.Light, ls);
        HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().addTurnedDataByType(HKSpriteDefine.HKPlayerState.Wind, ls);

        if (HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().CheckStateRedPoint(ls))
        {
        }
    }

    /// <summary>
    /// Resets the detail-panel flag, rebuilds the slot column (which selects a slot), and then
    /// redraws and shows the normal page.
    /// </summary>
    public override void OnOpen()
    {
        showInfoProc = false;

        InitLeftMenu();
		
		if (ViewItem != null)
		{
			// Syncing lastExp to exp means opening the window does not show an old gain as "+N".
			ViewItem.lastExp = ViewItem.exp;
		}
		UpdateInfo();
        ToNormalInfo();

        
        for (int i = 0; i < UnLockTips.Length; i++)
        {
            UnLockTips[i].text = "提示：槽位未开启时，可通过左右切换来选择开启自己喜欢的变身。所有已开启的变身带来的属性都会同时叠加到主角身上，变身开启越多，主角属性越高";
        }
    }

    /// <summary>
    /// The stage effect is removed from the shown model before the model window closes, so it does
    /// not carry over to the next time that window is used.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        HKRoleModelWindow modelWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKRoleModelWindow>(HKUIDefine.WindowType.Role3DModelWindow, false);
        if (modelWindow != null)
        {
            if (modelWindow.ShowModel != null)
            {
                HKClothManager.RemoveTurnedEffect(modelWindow.ShowModel);
            }
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow, true);
    }
}
