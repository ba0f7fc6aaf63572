/*
 * A bag window that lists the player's items in four tabs and, depending on the static mode,
 * either browses equipment or lets a forge screen pick equipment, materials, gems or skill stones.
 * OnOpen chooses the starting tab, then OnTabChange loads and sorts that tab's items from
 * HKRoleItemManager and passes them to SetDataList, which pads them and shows them in
 * scrollContent. Item taps reach OnItemClick, which updates selectItemList and, per mode, stores
 * the choice in HKForgeDataManager and broadcasts an event; the buttons and the right mask commit
 * or drop that selection and close the window. The add, remove, swap and update overrides keep the
 * shown list in step with bag changes, mostly by rebuilding the current tab with tabChange false
 * so the scroll position is kept. The guide step held by HKGuideManager can force the armor tab
 * and move one guided item to the front.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包界面
/// </summary>
public class HKPackWindow : HKItemUpdateOrDelWindow , HKGuideCommpant {

    /// <summary>
    /// 界面模式
    /// </summary>
    public static HKPackDefine.Style mode;
    /// <summary>
    /// Mode used on the previous open; OnOpen compares it with mode to decide whether the last tab
    /// may be restored, and updates it after the tab is chosen.
    /// </summary>
    HKPackDefine.Style lastMode;
    /// <summary>
    /// 是否是单选
    /// </summary>
    [HideInInspector]
    public bool SingleMode = true;
	/// <summary>
	/// 如果是多选可最多选择的数量
	/// </summary>
	[HideInInspector]
	public int select_num_max = 6;
    /// <summary>
    /// 遮罩
    /// </summary>
    public GameObject m_mask;
    /// <summary>
    /// 右边遮罩
    /// </summary>
    public GameObject m_right_mask;
    /// <summary>
    /// 标题文字
    /// </summary>
    public UILabel m_titleLabel;
    /// <summary>
    /// 额外的背包内容
    /// </summary>
    public AdvenceListContent scrollContent;
    /// <summary>
    /// 武器
    /// </summary>
    public GameObject wuqiTab;
    /// <summary>
    /// Marker on the weapon tab; CheckTip shows it when the better-equipment dictionary has key 1,
    /// and OnOpen hides it.
    /// </summary>
    public GameObject wuqiTip;
    /// <summary>
    /// 防具
    /// </summary>
    public GameObject fangjuTab;
    /// <summary>
    /// Armor tab marker, shown by CheckTip when any of keys 2 to 6 is in the better-equipment
    /// dictionary.
    /// </summary>
    public GameObject fangjuTip;
    /// <summary>
    /// 饰品
    /// </summary>
    public GameObject shipinTab;
    /// <summary>
    /// Accessory tab marker, shown by CheckTip for key 7 or 8.
    /// </summary>
    public GameObject shipinTip;
    /// <summary>
    /// 材料
    /// </summary>
    public GameObject otherTab;

    /// <summary>
    /// 缓存物体
    /// </summary>
    public Transform cacheItemContainer;

    /// <summary>
    /// 单个item克隆体
    /// </summary>
    public GameObject ItemClone;


    public UIGrid itemList;

    /// <summary>
    /// 面板
    /// </summary>
    public UIPanel panel;
    /// <summary>
    /// 面板初始偏移
    /// </summary>
    public Vector3 panelPos;
    /// <summary>
    /// 当前遮罩范围
    /// </summary>
    public Vector4 equipClip;
    /// <summary>
    /// 强化模式遮罩
    /// </summary>
    public Vector4 forgeClip;
    /// <summary>
    /// 容器滚动
    /// </summary>
    public UIScrollView panelScrollView;

    /// <summary>
    /// 经验进度条
    /// </summary>
    public UIProgressBar progreeBar;

    /// <summary>
    /// 动画位置1
    /// </summary>
    public GameObject animGo1;
    /// <summary>
    /// 动画位置2
    /// </summary>
    public GameObject animGo2;

    /// <summary>
    /// 格子上限
    /// </summary>
    public UILabel soltLabel;
    /// <summary>
    /// 镶嵌按钮
    /// </summary>
    public UIButton inlayBtn;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public UIButton cancelBtn;
    /// <summary>
    /// 准备按钮
    /// </summary>
    public UIButton materialReadyBtn;
    /// <summary>
    /// 隐藏的按钮（不隐藏了）
    /// </summary>
    public GameObject hideBtn;
    /// <summary>
    /// 当前选择标签页
    /// </summary>
    private GameObject currSelectTab;
    /// <summary>
    /// 上一个标签页
    /// </summary>
    private GameObject lastTab;
    /// <summary>
    /// 更好的装备
    /// </summary>
    private Dictionary<int, HKItemDataL> betterEquipDict;
    /// <summary>
    /// 选中了的物品列表
    /// </summary>
    public List<HKItemDataL> selectItemList = new List<HKItemDataL>();
    /// <summary>
    /// 引导所需装备id
    /// </summary>
    private int guide_equipId = 10301;
    /// <summary>
    /// 是否切换了标签页
    /// </summary>
    public bool tabChange = true;

    /// <summary>
    /// Event id broadcast when the forge screen must refresh after a button commits a choice; the
    /// payload is a HKPackDefine.FunBtn value naming the button.
    /// </summary>
    private const int FORGE_REFRESH_EVENT = 1065;
    /// <summary>
    /// Event id broadcast with the chosen HKItemDataL when a single forge item is picked in
    /// OnItemClick.
    /// </summary>
    private const int FORGE_SELECT_EVENT = 1064;

    /// <summary>
    /// Wires every click handler once. The three forge buttons share OnBtnClick, which tells them
    /// apart through UIButton.current, and each tab goes through OnTabClick. It also starts the two
    /// decorative rotations.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(inlayBtn.onClick, OnBtnClick);
        EventDelegate.Add(cancelBtn.onClick, OnBtnClick);
        EventDelegate.Add(materialReadyBtn.onClick, OnBtnClick);

        // The hide button goes straight to Hide, which closes the window the same way a right mask
        // click does.
        UIEventListener.Get(hideBtn).onClick += Hide;
        UIEventListener.Get(wuqiTab.gameObject).onClick += OnTabClick;
        UIEventListener.Get(fangjuTab.gameObject).onClick += OnTabClick;
        UIEventListener.Get(shipinTab.gameObject).onClick += OnTabClick;
        UIEventListener.Get(otherTab.gameObject).onClick += OnTabClick;

        UIEventListener.Get(m_right_mask.gameObject).onClick += OnRightMaskClick;

        // Cell taps from the scroll content arrive in OnItemClick.
        scrollContent.onItemClick += OnItemClick;
        // Sets a starting rotation, then tweens back to zero over 0.5 seconds after a 0.2 second
        // delay with linear easing; animGo2 gets the same tween below.
        animGo1.transform.localRotation = Quaternion.EulerAngles(0,0,-180);
        var rotateTween = TweenRotation.Begin(animGo1, 0.5f, Quaternion.Euler(Vector3.zero));
        rotateTween.delay = 0.2f;
        rotateTween.method = UITweener.Method.Linear;


        animGo2.transform.localRotation = Quaternion.EulerAngles(0,0,-180);
        rotateTween = TweenRotation.Begin(animGo2, 0.5f, Quaternion.Euler(Vector3.zero));
        rotateTween.delay = 0.2f;
        rotateTween.method = UITweener.Method.Linear;
    }

    // Use this for initialization
    void Start () {

        // Registers under the full type name, the same string GetInstanceName returns, so the
        // guide manager can find this window and call GuideProgress and GuideClear.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
    }

    /// <summary>
    /// 打开窗口调用
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        // Tab markers start hidden; only Equip mode turns them back on, through CheckTip during
        // the tab change.
        wuqiTip.gameObject.SetActive(false);
        fangjuTip.gameObject.SetActive(false);
        shipinTip.gameObject.SetActive(false);
        // Gem inlay and skill stone modes show only non-equipment items, and OnTabChange rejects
        // any other tab in these modes, so they always open on otherTab.
        if (mode == HKPackDefine.Style.Inlay_Stone || mode == HKPackDefine.Style.SkillStone)
        {
            OnTabChange(otherTab, true);
        }
        else
        {
            // Outside plain browsing any earlier selection is dropped, resetting each item's
            // isSelected flag, before the tab builds a fresh list.
            if (mode != HKPackDefine.Style.Equip)
            {
                ClearSelectList();
            }

            // Reopening in the same mode restores the previous tab, except that guide steps 299
            // and 45 force the armor tab and step 30 skips the restore. Example: with step 30
            // pending the else branch runs and, since 30 is neither 299 nor 45, the weapon tab
            // opens.
            if (lastTab != null && lastMode == mode && HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq != 30)
            {
                if (HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq != 299)
                {
                    if (HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq != 45)
                    {
                        OnTabChange(lastTab, true);
                    } else
                    {
                        OnTabChange(fangjuTab, true);
                    }
                } else
                {
                    OnTabChange(fangjuTab, true);
                }
            }
            else
            {
                // First open, a changed mode or guide step 30 ends here: steps 299 and 45 start on
                // armor, anything else on weapons.
                if (HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq == 299 || HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq == 45)
                {
                    OnTabChange(fangjuTab, true);
                } else
                {
                    OnTabChange(wuqiTab, true);
                }
            }
        }
        // Recorded after the tab choice so the next open compares against this one.
        lastMode = mode;
        // Every function button is hidden first; the switch below shows only the ones the mode
        // needs.
        HideAllFunUI();
    
        // Runs after the tab is already loaded, so the selection assigned here for the material
        // and smelting modes replaces the list that ClearSelectList emptied.
        switch (mode)
        {
            case HKPackDefine.Style.Equip:
                // Only plain browsing shows the slot count and leaves the mask off with an empty
                // title.
                soltLabel.gameObject.SetActive(true);
                m_mask.SetActive(false);
                m_titleLabel.text = string.Empty;
                break;
            case HKPackDefine.Style.Growup_Equip:
                hideBtn.gameObject.SetActive(true);
                cancelBtn.gameObject.SetActive(true);
                m_mask.SetActive(true);
                m_titleLabel.text = "选择装备";
                break;
            case HKPackDefine.Style.Growup_Materials:
                materialReadyBtn.gameObject.SetActive(true);
                cancelBtn.gameObject.SetActive(true);
                hideBtn.gameObject.SetActive(true);
                m_mask.SetActive(true);
                m_titleLabel.text = "选择材料";
                // Starts the selection from a copy of the materials the forge already holds, so a
                // reopened picker continues the earlier choice; OnBtnClick writes a copy back.
                selectItemList = new List<HKItemDataL>(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList);
                break;
            case HKPackDefine.Style.Inlay_Equip:
                hideBtn.gameObject.SetActive(true);
                cancelBtn.gameObject.SetActive(true);
                m_titleLabel.text = "选择装备";
                m_mask.SetActive(true);
                break;
            case HKPackDefine.Style.Inlay_Stone:
                cancelBtn.gameObject.SetActive(true);
                inlayBtn.gameObject.SetActive(true);
                hideBtn.gameObject.SetActive(true);
                m_titleLabel.text = "选择宝石";
                m_mask.SetActive(true);
                break;
            case HKPackDefine.Style.StoneMake:
                cancelBtn.gameObject.SetActive(true);
                hideBtn.gameObject.SetActive(true);
                m_titleLabel.text = "选择宝石";
                m_mask.SetActive(true);
                break;
            case HKPackDefine.Style.SkillStone:
                cancelBtn.gameObject.SetActive(true);
                hideBtn.gameObject.SetActive(true);
                m_titleLabel.text = "选择技能石";
                m_mask.SetActive(true);
                break;
            case HKPackDefine.Style.Smelting:
                materialReadyBtn.gameObject.SetActive(true);
                cancelBtn.gameObject.SetActive(true);
                hideBtn.gameObject.SetActive(true);
                m_mask.SetActive(true);
                m_titleLabel.text = "选择装备";
                // Same carry-over for smelting, and each carried item is marked selected so its
                // flag agrees with the selection list.
                selectItemList = new List<HKItemDataL>(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList);
                for (int i = 0; i < selectItemList.Count; i++)
                {
                    selectItemList[i].isSelected = true;
                }
                break;
            case HKPackDefine.Style.MakeSuit:
                hideBtn.gameObject.SetActive(true);
                cancelBtn.gameObject.SetActive(true);
                m_mask.SetActive(true);
                m_titleLabel.text = "选择装备";
                break;
            default:
                break;
        }

    }

    public override void OnClose()
    {
        base.OnClose();
        StopCoroutine("SetItemDragScrollViewState");
    }
    


    /// <summary>
    /// 隐藏所有强化UI
    /// </summary>
    private void HideAllFunUI()
    {
        soltLabel.gameObject.SetActive(false);
        inlayBtn.gameObject.SetActive(false);
        cancelBtn.gameObject.SetActive(false);
        materialReadyBtn.gameObject.SetActive(false);
        hideBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 格子上限标签
    /// </summary>
    public void SetSoltLabel()
    {
        // Builds NGUI colored text of the form usable / max from the role item manager's two
        // counters, with [-] closing each color tag. Example: counts 42 and 100 read as 42 / 100.
        // SetDataList calls this on every list rebuild.
        soltLabel.text = "[7eadb8]" + HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().canUseNum + "[2fdcd6] / [-]" + HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().maxNum + "[-]";
    }

    /// <summary>
    /// Handles the three forge buttons; which one fired is read from UIButton.current, so this
    /// handler must only be attached to buttons.
    /// </summary>
    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        object[] param = new object[2];
        if (btn == inlayBtn)
        {
            // Inlay needs a chosen gem; with an empty selection only a tip is shown and the window
            // stays open.
            if (selectItemList.Count == 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请至少选择一个要镶嵌的宝石", false);
                return;
            }
            // Only the first selected item is used as the gem; the refresh event then tells the
            // forge screen the inlay button was pressed, and Hide closes the window.
            HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayStone = selectItemList[0];
            HKEventSystem.getInstance().broadcastEvent(FORGE_REFRESH_EVENT, HKPackDefine.FunBtn.InlayBtn);
            Hide(null);
        }
        else if (btn == cancelBtn)
        {
            // Cancel goes through Hide, which unmarks picks that were never committed to the
            // forge's material list.
            Hide(null);
        }
        else if (btn == materialReadyBtn)
        {
            // The copy is stored before the event is broadcast so listeners read the new material
            // list, and later changes to selectItemList leave it alone.
            HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList = new List<HKItemDataL>(selectItemList);     // 通知选择的材料
            // The button code sent depends on the mode; other modes only store the list and close.
            if (mode == HKPackDefine.Style.Smelting)
            {
                HKEventSystem.getInstance().broadcastEvent(FORGE_REFRESH_EVENT, HKPackDefine.FunBtn.SmeltingEquipReadyBtn);
            } else if (mode == HKPackDefine.Style.Growup_Materials)
            {
                HKEventSystem.getInstance().broadcastEvent(FORGE_REFRESH_EVENT, HKPackDefine.FunBtn.MaterialReadyBtn);
            }
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
            // Cleared after closing; the items keep isSelected true because they are now the
            // committed materials.
            selectItemList.Clear();
        }
    }

    /// <summary>
    /// Shared close path for the right mask, the hide button and Hide. Items not in the forge's
    /// material list lose their selected flag, while committed materials keep it so they still show
    /// as chosen next time. Example: with A and B committed and A, B, C selected, only C is
    /// unmarked. Only the selection list is cleared, never the material list.
    /// </summary>
    private void OnRightMaskClick(GameObject go)
    {
        for (int i = 0; i < selectItemList.Count; i++)
        {
            if (!HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().materialList.Contains(selectItemList[i]))
            {
                selectItemList[i].isSelected = false;
            }
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
        selectItemList.Clear();
    }

    /// <summary>
    /// 清理选择的列表
    /// </summary>
    private void ClearSelectList()
    {
        // Unmarks every selected item before emptying the list, since clearing alone would leave
        // isSelected set on the shared item data.
        for (int i = 0; i < selectItemList.Count; i++)
        {
            selectItemList[i].isSelected = false;
        }
        selectItemList.Clear();
    }
    
    /// <summary>
    /// Plays the button sound, then switches tabs through the same path OnOpen and ChangeTab use.
    /// </summary>
    private void OnTabClick(GameObject go)
    {
        HKAudio.Play("Sound_UI_Button_Commond", 1f);
        OnTabChange(go, true);
    }

    /// <summary>
    /// 切换标签到选中的标签
    /// </summary>
    /// <param name="tabIndex"></param>
    public void ChangeTab(int tabIndex)
    {
        // Maps 1 to weapons, 2 to armor, 3 to accessories and 4 to otherTab; any other number
        // changes nothing.
        switch (tabIndex)
        {
            case 1:
                OnTabChange(wuqiTab, true);
                break;
            case 2:
                OnTabChange(fangjuTab, true);
                break;
            case 3:
                OnTabChange(shipinTab, true);
                break;
            case 4:
                OnTabChange(otherTab, true);
                break;
        }
    }

    /// <summary>
    /// Loads and shows one tab's items for the current mode. Whether SetDataList keeps the scroll
    /// position depends on tabChange, which is false only when go is already the current tab, as
    /// when removeItem and addItem rebuild it.
    /// </summary>
    private void OnTabChange(GameObject go, bool indexToZero)
    {
        if (go == null)
        {
            return;
        }
        // Gem inlay and skill stone modes accept only otherTab; a click on any other tab is
        // ignored and the highlight does not move.
        if (mode == HKPackDefine.Style.Inlay_Stone || mode == HKPackDefine.Style.SkillStone)
        {
            if (go != otherTab)
            {
                return;
            }
        }
        // Forge modes that pick equipment cannot switch to otherTab; the previous tab stays
        // selected and its list is not reloaded.
        if (go == otherTab)
        {
            if (mode == HKPackDefine.Style.Growup_Equip || mode == HKPackDefine.Style.Growup_Materials || mode == HKPackDefine.Style.Inlay_Equip || mode == HKPackDefine.Style.Smelting || mode == HKPackDefine.Style.MakeSuit)
            {
                return;
            }
        }
        // Clicking the current tab again counts as a refresh, so SetDataList restores the old
        // scroll index instead of starting over.
        if (currSelectTab == go)
        {
            tabChange = false;
        }
        else
        {
            tabChange = true;
        }
        currSelectTab = go;
        lastTab = currSelectTab;

        // All four tabs are reset to their idle look, then the current one gets its selected
        // background and label; each tab object needs children named selected_bg, back_bg and
        // Label.
        wuqiTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
        wuqiTab.transform.FindChild("back_bg").gameObject.SetActive(true);
        wuqiTab.transform.FindChild("Label").gameObject.SetActive(false);

        fangjuTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
        fangjuTab.transform.FindChild("back_bg").gameObject.SetActive(true);
        fangjuTab.transform.FindChild("Label").gameObject.SetActive(false);

        shipinTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
        shipinTab.transform.FindChild("back_bg").gameObject.SetActive(true);
        shipinTab.transform.FindChild("Label").gameObject.SetActive(false);

        otherTab.transform.FindChild("selected_bg").gameObject.SetActive(false);
        otherTab.transform.FindChild("back_bg").gameObject.SetActive(true);
        otherTab.transform.FindChild("Label").gameObject.SetActive(false);

        currSelectTab.transform.FindChild("selected_bg").gameObject.SetActive(true);
        currSelectTab.transform.FindChild("back_bg").gameObject.SetActive(false);
        currSelectTab.transform.FindChild("Label").gameObject.SetActive(true);


        List<HKItemDataL> dataList = null;
        // Single selection is the default on every load; only Growup_Materials and Smelting switch
        // to multi-select below.
        SingleMode = true;
        // The hero's occupation lets the equipment sorts lift items for this class above others.
        int heroJob = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        switch (mode)
        {
            case HKPackDefine.Style.Equip:
                // Opening an equipment tab removes that tab's positions from the manager's
                // better-equipment dictionary, and CheckTip below re-reads that dictionary to set
                // the markers. Weapons use position 1, armor 2 to 6, accessories 7 and 8.
                Dictionary<int, HKItemDataL> betterDict = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().betterEquipDict; 
                // Broadcast with no payload on every Equip tab load.
                HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);
                if (currSelectTab == wuqiTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquipByEquipPostions(1);
                    if (betterDict.ContainsKey(1))
                    {
                        betterDict.Remove(1);
                    }
                }
                else if (currSelectTab == fangjuTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquipByEquipPostions(2, 3, 4, 5, 6);
                    if (betterDict.ContainsKey(2))
                    {
                        betterDict.Remove(2);
                    }
                    if (betterDict.ContainsKey(3))
                    {
                        betterDict.Remove(3);
                    }
                    if (betterDict.ContainsKey(4))
                    {
                        betterDict.Remove(4);
                    }
                    if (betterDict.ContainsKey(5))
                    {
                        betterDict.Remove(5);
                    }
                    if (betterDict.ContainsKey(6))
                    {
                        betterDict.Remove(6);
                    }
                }
                else if (currSelectTab == shipinTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBagEquipByEquipPostions(7, 8);
                    if (betterDict.ContainsKey(7))
                    {
                        betterDict.Remove(7);
                    }
                    if (betterDict.ContainsKey(8))
                    {
                        betterDict.Remove(8);
                    }
                }
                else if (currSelectTab == otherTab)
                {
                    // otherTab in Equip mode lists every item that is not equipment.
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getNotEquipItems();
                }

                
                if(dataList != null)
                {
                    if(currSelectTab == otherTab)
                    {
                        // Each OrderBy re-sorts the whole list and LINQ's sort is stable, so the
                        // last key decides first and earlier keys only break ties: kind, then
                        // child kind, grade descending, model id, and count descending.
                        dataList = dataList.OrderByDescending(l => l.num).OrderBy(l => l.itemModelId).OrderByDescending(l => l.grade).OrderBy(l => l.itemModel.child_kind).OrderBy(l => l.itemModel.kind).ToList();
                    }
                    else
                    {
                        // Same stable chaining: grade descending decides first, then occupation
                        // limit descending with the hero's own class raised by 1000, then grade
                        // limit, then capacity. Example: with equal grades, limits 100 and 101 and
                        // hero occupation 100, the keys become 1100 and 101, so the item limited
                        // to 100 comes first.
                        dataList = dataList.OrderByDescending(l => l.capacity).OrderByDescending(l => l.itemModel.grade_limit).OrderByDescending(l => l.itemModel.occupation_limit == heroJob ? l.itemModel.occupation_limit + 1000 : l.itemModel.occupation_limit).OrderByDescending(l => l.grade).ToList();
                        if (currSelectTab == fangjuTab)
                        {
                            // During some guide steps the guided item is moved to the top of the
                            // armor list.
                            FindCanMakeSuitEquip_Guide(ref dataList);
                        }
                    }
                }
                // Refreshes all three markers after this tab's keys were removed.
                CheckTip();
                break;
            case HKPackDefine.Style.Growup_Equip:
                if (currSelectTab == wuqiTab)
                {
                    // The upgrade, inlay and suit lists call getEquipByEquipPostions with the
                    // first flag true; the material and smelting lists pass false.
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 1);
                }
                else if (currSelectTab == fangjuTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 2, 3, 4, 5, 6);
                }
                else if (currSelectTab == shipinTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 7, 8);
                }
                else if (currSelectTab == otherTab)
                {
                    return;
                }

                // The equipment already being upgraded is added to the selection so it shows as
                // chosen; this runs on each load of this mode's tabs.
                if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip != null)
                {
                    selectItemList.Add(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip);
                }
                if (dataList != null)
                {
                    dataList = dataList.OrderByDescending(l => l.capacity).OrderByDescending(l => l.itemModel.grade_limit).OrderByDescending(l => l.itemModel.occupation_limit == heroJob ? l.itemModel.occupation_limit + 1000 : l.itemModel.occupation_limit).OrderByDescending(l => l.grade).ToList();  
                }
                break;
            case HKPackDefine.Style.Growup_Materials:
		        // Materials allow up to six picks in multi-select mode.
		        select_num_max = 6;
                SingleMode = false;
                if (currSelectTab == wuqiTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(false, true, 1);
                }
                else if (currSelectTab == fangjuTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(false, true, 2, 3, 4, 5, 6);
                }
                else if (currSelectTab == shipinTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(false, true, 7, 8);
                }
                else if (currSelectTab == otherTab)
                {
                    return;
                }

                if (dataList != null)
                {
                    // Removes the first entry at the same bag position as the equipment being
                    // upgraded, so it cannot serve as its own material; growupEquip must be set
                    // before this mode opens.
                    for (int i = 0; i < dataList.Count; i++)
                    {
                        if (dataList[i].postion == HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip.postion)
                        {
                            dataList.RemoveAt(i);
                            break;
                        }
                    }
                }
                if (dataList != null)
                {
                    dataList = dataList.OrderByDescending(l => l.capacity).OrderByDescending(l => l.itemModel.grade_limit).OrderByDescending(l => l.itemModel.occupation_limit == heroJob ? l.itemModel.occupation_limit + 1000 : l.itemModel.occupation_limit).OrderByDescending(l => l.grade).ToList();    
                }
                
                break;
            case HKPackDefine.Style.Inlay_Equip:
                if (currSelectTab == wuqiTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 1);
                }
                else if (currSelectTab == fangjuTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 2, 3, 4, 5, 6);
                }
                else if (currSelectTab == shipinTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 7, 8);
                }
                else if (currSelectTab == otherTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getNotEquipItems();
                }

                // The equipment already chosen for inlay joins the selection so it shows as
                // chosen.
                if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayEquip != null)
                {
                    selectItemList.Add(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayEquip);
                }
                if (dataList != null)
                {
                    dataList = dataList.OrderByDescending(l => l.capacity).OrderByDescending(l => l.itemModel.grade_limit).OrderByDescending(l => l.itemModel.occupation_limit == heroJob ? l.itemModel.occupation_limit + 1000 : l.itemModel.occupation_limit).OrderByDescending(l => l.grade).ToList();    
                }
                break;
            case HKPackDefine.Style.Inlay_Stone:
                HKItemDataL itemData = HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayEquip;
                // Gems are filtered by the equipment position of the item chosen for inlay, so
                // inlayEquip must be set before this mode opens.
                dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getStoneByType(itemData.itemModel.equipment_position);
                if (dataList != null)
                {
                    // Child kind ascending decides first, with grade descending inside each kind.
                    dataList = dataList.OrderByDescending(l => l.grade).OrderBy(l => l.itemModel.child_kind).ToList();
                }
                break;
            case HKPackDefine.Style.StoneMake:
                // Gem crafting lists items of type 4 and the skill stone mode type 12, both sorted
                // like the inlay gems.
                dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByType(4);
                if (dataList != null)
                {
                    dataList = dataList.OrderByDescending(l => l.grade).OrderBy(l => l.itemModel.child_kind).ToList();
                }
                break;
            case HKPackDefine.Style.SkillStone:
                dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByType(12);
                if (dataList != null)
                {
                    dataList = dataList.OrderByDescending(l => l.grade).OrderBy(l => l.itemModel.child_kind).ToList();
                }
                break;
            case HKPackDefine.Style.Smelting:
                SingleMode = false;
				// Smelting allows up to five picks.
				select_num_max = 5;
                if (currSelectTab == wuqiTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(false, true, 1);
                }
                else if (currSelectTab == fangjuTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(false, true, 2, 3, 4, 5, 6);
                }
                else if (currSelectTab == shipinTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(false, true, 7, 8);
                }
                else if (currSelectTab == otherTab)
                {
                    return;
                }

                if (dataList != null)
                {
                    // Drops items that cannot be smelted; stepping i back after a removal makes
                    // the loop check the element that slid into the freed slot. Example: in [A, B,
                    // C] with A failing, A is removed, i goes to -1 and then 0, so B is checked
                    // next.
                    for (int i = 0; i < dataList.Count; i++)
                    {
                        if (!dataList[i].CanSmelting())
                        {
                            dataList.RemoveAt(i);
                            i--;
                        }
                    }
                    dataList = dataList.OrderByDescending(l => l.capacity).OrderByDescending(l => l.itemModel.grade_limit).OrderByDescending(l => l.itemModel.occupation_limit == heroJob ? l.itemModel.occupation_limit + 1000 : l.itemModel.occupation_limit).OrderByDescending(l => l.grade).ToList();
                }
                break;
            case HKPackDefine.Style.MakeSuit:
                if (currSelectTab == wuqiTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 1);
                }
                else if (currSelectTab == fangjuTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 2, 3, 4, 5, 6);
                }
                else if (currSelectTab == shipinTab)
                {
                    dataList = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getEquipByEquipPostions(true, true, 7, 8);
                }
                else if (currSelectTab == otherTab)
                {
                    return;
                }

                // The equipment already chosen for the suit joins the selection so it shows as
                // chosen.
                if (HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().suitEquip != null)
                {
                    selectItemList.Add(HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().suitEquip);
                }
                if (dataList != null)
                {
                    // Same in-place filtering as smelting, keeping only items for which
                    // CanMakeSuit holds.
                    for (int i = 0; i < dataList.Count; i++)
                    {
                        if (!dataList[i].CanMakeSuit())
                        {
                            dataList.RemoveAt(i);
                            i--;
                        }
                    }
                    dataList = dataList.OrderByDescending(l => l.capacity).OrderByDescending(l => l.itemModel.grade_limit).OrderByDescending(l => l.itemModel.occupation_limit == heroJob ? l.itemModel.occupation_limit + 1000 : l.itemModel.occupation_limit).OrderByDescending(l => l.grade).ToList();
                }
                break;
            default:
                break;
        }
        // Each path that reaches here passes the list, possibly null, to SetDataList, which shows
        // an empty grid for null.
        SetDataList(dataList);
    }
    /// <summary>
    /// 引导所需装备
    /// 10432-99103-20432-20514-99101-30432-30514-10514-99102
    /// </summary>
    /// <param name="_datas"></param>
    private void FindCanMakeSuitEquip_Guide(ref List<HKItemDataL> _datas)
    {
       
        // Reset first so that outside the three guide steps nothing is moved.
        guide_equipId = -1;
        List<int> list=new List<int>(){299, 45, 47};
        // Only guide steps 299, 45 and 47 move an item.
        if (!list.Contains(HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq))
        {
            return;
        }
        if (HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq == 299)
        {
            // Each step picks one of three item ids by the hero's occupation: 100, 101 or any
            // other value.
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 100)
            {
                guide_equipId = 20432;
            }
            else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 101)
            {
                guide_equipId = 30432;
            }
            else
            {
                guide_equipId = 10432;
            }
            
        }else if (HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq == 45)
        {
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 100)
            {
                guide_equipId = 99103;
            }
            else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 101)
            {
                guide_equipId = 99101;
            }
            else
            {
                guide_equipId = 99102;
            }
            
        }else if (HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().m_nextSeq == 47)
        {

            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 100)
            {
                guide_equipId = 20514;
            }
            else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == 101)
            {
                guide_equipId = 30514;
            }
            else
            {
                guide_equipId = 10514;
            }
        }
        if (guide_equipId == -1)
        {
            return;
        }
        HKItemDataL data = null;
        // Every item with the guided model id is moved to index 0. It is taken from i and
        // reinserted before i, so the items up to i shift right by one and the loop resumes at the
        // next unchecked item. Example: [A, G, B] becomes [G, A, B] and checking continues with B.
        // With several matches the last one found ends up first.
        for (int i = 0; i < _datas.Count; i++)
        {
            data = _datas[i];
            if (data.itemModelId == guide_equipId)
            {
                _datas.Remove(data);
                _datas.Insert(0, data);
            }
        }
    }



	/// <summary>
	/// 隐藏
	/// </summary>
	/// <param name="go"></param>
	public void Hide(GameObject go)
    {
        // OnRightMaskClick does not use its argument, so null is passed.
        OnRightMaskClick(null);
    }

    /// <summary>
    /// 设置列表数据列表
    /// </summary>
    /// <param name="_dataList"></param>
    public void SetDataList(List<HKItemDataL> _dataList)
    {
        // A null list becomes an empty one so the grid is still filled.
        if (_dataList == null)
        {
            _dataList = new List<HKItemDataL>();
        }
        // Pads with null entries up to six so the grid always shows at least six cells, and
        // OnItemClick ignores taps on these. Example: two items get four nulls appended. The
        // caller's list is changed in place.
        while (_dataList.Count < 6)
        {
            _dataList.Add(null);
        }
        // The scroll content takes object entries, so the items are copied into a List<object>.
        List<object> list = new List<object>();
        for (int i = 0; i < _dataList.Count; i++)
        {
            list.Add(_dataList[i]);
        }
        // Saved before setData so a same-tab refresh can scroll back.
        int oldIndex = scrollContent.index;
        
        // Static flag read by the item views, set before setData so the new cells see it; only
        // Equip mode turns it on.
        HKItemViewL.stateLabelActive = mode == HKPackDefine.Style.Equip;
        scrollContent.setData(list);
        BaseListItem part0Item = scrollContent.GetItem(0);
        if (part0Item != null)
        {
            part0Item.name = "0";
        }
        SetSoltLabel();
        // One second later each cell's drag-to-scroll component is turned on.
        Invoke("SetItemDragScrollViewState", 1f);
        // A new tab starts from the list's default position; a same-tab refresh restores the saved
        // index once the content reports ready, clamped when the list has shrunk. Example: saved
        // index 12 with 8 entries becomes 7.
        if (tabChange)
        {
            scrollContent.onReady = null;
        }
        else
        {
            scrollContent.onReady = () =>
                {
                    if (oldIndex > scrollContent.GetDataLength())
                    {
                        oldIndex = scrollContent.GetDataLength() - 1;
                    }
                    scrollContent.index = oldIndex;
                };
        }
    }

    /// <summary>
    /// Turns on each cell's dsv component; each cell must be an HKItemViewL.
    /// </summary>
    private void SetItemDragScrollViewState()
    {
        List<BaseListItem> itemList = scrollContent.getItemList();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!(itemList[i] as HKItemViewL).dsv.enabled)
            {
                (itemList[i] as HKItemViewL).dsv.enabled = true;
            }
        }
    }

    /// <summary>
    /// Handles a tap on a cell: the selection list is updated first, then the mode decides what the
    /// pick means. Padding cells have null data and are ignored.
    /// </summary>
    private void OnItemClick(BaseListItem _baseItem)
    {
        HKItemViewL itemview = _baseItem as HKItemViewL;
        if (itemview.data == null)
        {
            return;
        }
        HKAudio.Play("Sound_UI_Item_Selected", 1f);
        // Single mode unmarks and redraws each earlier pick before the new one is added, so at
        // most one item stays selected.
        if (SingleMode)
        {
            for (int i = 0; i < selectItemList.Count; i++)
            {
                if (selectItemList[i] != null)
                {
                    selectItemList[i].isSelected = false;
                    scrollContent.RefReshItem(selectItemList[i]);
                }
            }
            selectItemList.Clear();
        }
        else
        {
            // Multi mode toggles: a second tap on a picked item unpicks it and ends here with no
            // mode action.
            if (selectItemList.Contains(itemview.data))
            {
                itemview.SetSelectState(false);
                selectItemList.Remove(itemview.data);
                return;
            }
            else
            {
                // A new pick is refused once the list holds select_num_max items. Example: in
                // Growup_Materials with six picked, a seventh tap only shows the limit tip.
                if (selectItemList.Count == select_num_max)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("最多只能选择[77e8ef]{0}[-]件材料装备", select_num_max), false);
                    return;
                }
            }
        }
        // From here on the item is marked and listed; within this flow only ConfirmSelect takes it
        // back out.
        itemview.SetSelectState(true);
        selectItemList.Add(itemview.data);
        if (this.gameObject.activeInHierarchy)
        {
            HKAudioCommon.playSelected();
        }
        switch (mode)
        {
            case HKPackDefine.Style.Equip:
                // Plain browsing only broadcasts the picked item for other UI to show.
                HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1001, itemview.data);
                break;
            case HKPackDefine.Style.Growup_Equip:
                // Fully strengthened equipment is refused with a tip and the window stays open.
                if (itemview.data.strengthenGrade >= itemview.data.maxStrengthenLevel)
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此装备已经强化到最高等级无法再强化", false);
                    return;
                }
                // Closes the window, stores the pick as the equipment to upgrade, then announces
                // it with the select event.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
                HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().growupEquip = itemview.data;
                HKEventSystem.getInstance().broadcastEvent(FORGE_SELECT_EVENT, itemview.data);
                Hide(null);
                break;
            case HKPackDefine.Style.Growup_Materials:
                //材料高品质提示
                if (itemview.data.grade >= 4)
                {
                    // Grade 4 or higher asks for confirmation, and ConfirmSelect undoes the pick
                    // if the dialog returns false; otherwise the stone check below may ask
                    // instead.
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(ConfirmSelect, "材料装备中有高品质装备，是否继续？", itemview, "取   消", "确   认", NGUIText.Alignment.Center);
                }
                else {
                    //材料镶嵌提示
                    for (int i = 0; i < itemview.data.StoneIds.Length; i++)
                    {
                        // A non-zero stone id means that socket holds a gem; one dialog is enough,
                        // so the loop stops at the first.
                        if (itemview.data.StoneIds[i] != 0)
                        {
                            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(ConfirmSelect, "材料装备中有镶嵌宝石的装备，是否继续？", itemview, "取   消", "确   认", NGUIText.Alignment.Center);
                            break;
                        }
                    }
                }
                
                break;
            case HKPackDefine.Style.Inlay_Stone:
                // Gem picks only change the selection; the inlay button commits them.
                break;
            case HKPackDefine.Style.Inlay_Equip:
                // Closes, stores the pick as the inlay equipment that Inlay_Stone later filters
                // by, then broadcasts it.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
                HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().inlayEquip = itemview.data;
                HKEventSystem.getInstance().broadcastEvent(FORGE_SELECT_EVENT, itemview.data);
                break;
            case HKPackDefine.Style.StoneMake:
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
                // Gem crafting stores nothing here; the select event carries the item.
                HKEventSystem.getInstance().broadcastEvent(FORGE_SELECT_EVENT, itemview.data);
                break;
            case HKPackDefine.Style.SkillStone:
                // A stack of more than one opens the quantity window with operation type 1; a
                // single stone is sent at once as an exchange of one, for the mercenary id held by
                // HKMercenNetData.
                if (itemview.data.num > 1)
                {
                    HKItemOperationConfirmWindow.operateType = 1;
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openItemOperationConfirmWindow(itemview.data);
                }
                else
                {
                    HKRequestManager.getInstance().MercenStoneExchange(HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().UseSkillStoneMercenId, itemview.data.postion, 1);
                }
                break;
            case HKPackDefine.Style.Smelting:
                // The flag covers strengthening and inlaid gems: a strengthen grade above zero or
                // any non-zero stone id asks for confirmation before the item stays picked.
                bool haveStar = false;
                if (itemview.data.strengthenGrade > 0)
                {
                    haveStar = true;
                }
                else
                {
                    if (itemview.data.StoneIds != null && itemview.data.StoneIds.Length > 0)
                    {
                        for (int i = 0; i < itemview.data.StoneIds.Length; i++)
                        {
                            if (itemview.data.StoneIds[i] != 0)
                            {
                                haveStar = true;
                                break;
                            }
                        }
                    }
                }
                if (haveStar)
                {
                    HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(ConfirmSelect, "添加的装备中有强化或者镶嵌的装备,是否确认添加到装备栏?", 
                        itemview, "取   消", "确   认", NGUIText.Alignment.Center);
                }
                break;
            case HKPackDefine.Style.MakeSuit:
                // Closes, stores the pick as the suit equipment, broadcasts it and then runs the
                // shared hide path.
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
                HKSingletonMonoBehaviour<HKForgeDataManager>.GetInstance().suitEquip = itemview.data;
                HKEventSystem.getInstance().broadcastEvent(FORGE_SELECT_EVENT, itemview.data);
                Hide(null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 选择是否确认
    /// </summary>
    /// <param name="_result"></param>
    /// <param name="_obj"></param>
    private void ConfirmSelect(bool _result, object _obj)
    {
        // Only a false result acts: the item view passed as context is unmarked and removed from
        // the selection, undoing the pick made in OnItemClick. A true result keeps it.
        if (!_result)
        {
            HKItemViewL itemview = _obj as HKItemViewL;
            if (_obj == null)
            {
                return;
            }
            itemview.SetSelectState(false);
            selectItemList.Remove(itemview.data);
        }
    }


    /// <summary>
    /// 检测提示
    /// </summary>
    public void CheckTip()
    {

        // Reads the manager's better-equipment dictionary and lights each tab marker when any
        // position of that tab has an entry.
        Dictionary<int, HKItemDataL> betterDict = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().betterEquipDict;
        wuqiTip.gameObject.SetActive(betterDict.ContainsKey(1));
        fangjuTip.gameObject.SetActive(betterDict.ContainsKey(2) || betterDict.ContainsKey(3) || betterDict.ContainsKey(4) || betterDict.ContainsKey(5) || betterDict.ContainsKey(6));
        shipinTip.gameObject.SetActive(betterDict.ContainsKey(7) || betterDict.ContainsKey(8));
    }

    /// <summary>
    /// 交换两个道具数据的位置
    /// </summary>
    public override void exchangeItem(HKItemDataL srcItem, short srcOldPostion, HKItemDataL destItem, short destOldPostion)
    {
        // Receives both items of a swap and their old positions. For each side, an item found at
        // its old position in the shown list is removed; otherwise the new item is added if it
        // fits the tab. Each of these calls rebuilds the tab from the manager's data, so the list
        // ends up matching the bag.
        HKItemDataL srcData = null;
        //的确是交换
        HKItemDataL destData = null;
        if (srcItem != null)
        {
            //需要取走老的位置上数据
            srcData = findItemData(srcOldPostion);
        }
        if (destItem != null)
        {
            //需要取走老的位置上数据
            destData = findItemData(destOldPostion);
        }
        //判断是否有
        if (srcData != null)
        {
            removeItem(srcOldPostion);
        }
        else
        {
            if (srcItem != null)
            {
                addItem(srcItem);
            }
        }
        if (destData != null)
        {
            removeItem(destOldPostion);
        }
        else {
            if (destItem != null)
            {
                addItem(destItem);
            }
        }
        //防止残留
        if (srcItem != null)
        {
            // Both items are unmarked and the selection emptied so no pick refers to a moved item.
            srcItem.isSelected = false;
        }
        if (destItem != null)
        {
            destItem.isSelected = false;
        }
        selectItemList.Clear();
    }

    /// <summary>
    /// 更新某个位置的
    /// </summary>
    /// <param name="data"></param>
    public override void updateItem(HKItemDataL data)
    {
        // Replaces the entry at the same bag position in the shown data, then in the selection,
        // each stopping at the first match, and re-inits every cell showing that position. Null
        // padding entries are skipped.
        List<object> list = scrollContent.GetDataList();
        if (list == null)
        {
            return;
        }
        HKItemDataL temp;
        for (int i = 0; i < list.Count; i++)
        {
            temp = list[i] as HKItemDataL;
            if (temp != null)
            {
                if (temp.postion == data.postion)
                {
                    list[i] = data;
                    break;
                }
            }
        }
        for (int i = 0; i < selectItemList.Count; i++)
        {
            temp = selectItemList[i];
            if (temp != null)
            {
                if (temp.postion == data.postion)
                {
                    selectItemList[i] = data;
                    break;
                }
            }
        }
        List<BaseListItem> itemList= scrollContent.getItemList();
        if (itemList == null)
        {
            return;
        }
        HKItemViewL itemview;
        for (int i = 0; i < itemList.Count; i++)
        {
            itemview = itemList[i] as HKItemViewL;
            if (itemview == null || itemview.data == null)
            {
                continue;
            }
            //更新数据
            if (itemview.data.postion == data.postion)
            {
                // The cell is redrawn from the new data without rebuilding the list.
                itemview.init(data);
            }
        }
    }

    /// <summary>
    /// 从道具列表里搜索对应道具
    /// </summary>
    /// <param name="postion"></param>
    public override void removeItem(short postion)
    {
        // Items not in the shown list are ignored, so removals affecting other tabs trigger no
        // rebuild.
        HKItemDataL item = findItemData(postion);
        if (item == null)
        {
            return;
        }
        if (selectItemList.Contains(item))
        {
            selectItemList.Remove(item);
        } 
        // Rebuilding the same tab keeps tabChange false, so the scroll index is restored after the
        // item disappears.
        OnTabChange(currSelectTab, false);
    }

    /// <summary>
    /// 添加一个新的道具到列表中,拥抱新的框框性
    /// </summary>
    /// <param name="itemdata"></param>
    public override void addItem(HKItemDataL itemdata)
    {
        // Accepts the item only when its equipment position belongs to the current tab: 1 for
        // weapons, 2 to 6 for armor, 7 or 8 for accessories, 0 for otherTab. Example: an item at
        // position 7 while armor is open is ignored. A match rebuilds the whole tab rather than
        // inserting the item.
        int equipmentType = itemdata.itemModel.equipment_position;
        if (currSelectTab == wuqiTab)
        {
            if (itemdata.itemModel.equipment_position != 1)
            {
                return;
            }
        }
        else if (currSelectTab == fangjuTab)
        {
            if (equipmentType != 2 && equipmentType != 3 && equipmentType != 4 && equipmentType != 5 && equipmentType != 6)
            {
                return;
            }
        }
        else if (currSelectTab == shipinTab)
        {
            if (equipmentType != 7 && equipmentType != 8)
            {
                return;
            }
        }
        else if (currSelectTab == otherTab)
        {
            if (equipmentType != 0)
            {
                return;
            }
        }
        OnTabChange(currSelectTab, false);
    }

    /// <summary>
    /// 从道具列表里搜索对应道具
    /// </summary>
    /// <param name="_position"></param>
    private HKItemDataL findItemData(int _position)
    {
        // Linear search of the shown data by bag position; padding nulls are skipped and null
        // comes back when nothing matches or no data is set.
        List<object> list = scrollContent.GetDataList();
        if (list == null)
        {
            return null;
        }
        HKItemDataL temp;
        for (int i = 0; i < list.Count; i++)
        {
            temp = list[i] as HKItemDataL;
            if (temp != null)
            {
                if (temp.postion == _position)
                {
                    return temp;
                }
            }
        }
        return null;
    }
    
    #region 引导需要用的功能，除此功能有逻辑了

    /// <summary>
    /// 引导反馈流程
    /// </summary>
    /// <param name="_baseData"></param>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        // Only sequence 1 logs a message; other steps and null data do nothing.
        if (_baseData != null)
        {
            if (_baseData.sequence == 1)
            {
                HKDebug.LogOrange("引导第一步。。。。", "HKDEBUG");
            }
        }
    }


    /// <summary>
    /// 清除
    /// </summary>
    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件", "g", "HKDEBUG");
    }

    public string GetInstanceName()
    {
        // The same name that Start registers with the guide manager.
        return GetType().FullName;
    }

    #endregion
}
