/*
 * Fills and lays out an equipment tooltip panel for one item (an `HKItemDataL`) and turns its
 * buttons into requests to the item manager, the UI manager and the event system. `setItemData`
 * resets the running `totalHeight` and calls the `Show*` section builders in a fixed order. Each
 * builder places its block at the current negative height and then adds that block's height, so a
 * section that is hidden or grows shifts every section after it. After a short delay, the
 * background mask and its collider are resized to reach the bottom of the description. Button
 * clicks all go through one handler, which checks module unlocks before closing windows or
 * broadcasting events that carry `data`.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// The guide interface is satisfied by `GuideProgress`, `GuideClear` and `GetInstanceName`; `Start`
/// registers the window with the guide manager under the same full type name that `GetInstanceName`
/// returns.
/// </summary>
public class HKEquipItemTipsWindow : HKItemTipWindow, HKGuideCommpant
{
    /// <summary>
    /// 强化粒子特效
    /// </summary>
    public ParticleSystem arrowPar;

    //删可以强化的装备栏，属性栏
    public GameObject propertyInfo;
    /// <summary>
    /// Each `*Info` object marks the top of a section and its `*Line` object the separator under
    /// it; both get their y position as `-totalHeight` at the moment the section is laid out.
    /// </summary>
    public GameObject propertyLine;

    public GameObject sendChatInfo;
    public GameObject sendChatLine;

    public GameObject priceInfo;
    public GameObject priceLine;
    
    public GameObject smeltingInfo;
    public GameObject smeltingLine;

    public GameObject growupInfo;
    public GameObject growupLine;

    //添加附加属性栏
    public GameObject growupAppendInfo;

    /// <summary>
    /// The stone section always occupies a fixed block of slots, and `stoneAppendInfo` is only
    /// shown for non-fashion items with `grade_limit` of 20 or more that have table rows.
    /// </summary>
    public GameObject stonesInfo;
    public GameObject stonesLine;
    //添加附加镶嵌属性栏
    public GameObject stoneAppendInfo;

    /// <summary>
    /// 技能符文栏
    /// </summary>
    public GameObject runeInfo;
    public GameObject runeLine;


    public GameObject magicInfo;
    public GameObject magicLine;

    public GameObject suitInfo;
    public GameObject suitLine;

    public GameObject itemDescInfo;
    /// <summary>
    /// Doubles as the window background and a tap-to-close area; its height and `BoxCollider2D` are
    /// recomputed after every `setItemData`.
    /// </summary>
    public UISprite hide_mask;
    public UISprite equip_icon;
    public UISprite equip_grade_icon;
    public UILabel equip_name;
    public UILabel equip_level;
    public UILabel equip_job;
    public UILabel validityLabel;
    public UISprite validityIcon;
    /// <summary>
    /// Created lazily on the validity label the first time a timed fashion item is shown, then only
    /// enabled or disabled on later refreshes.
    /// </summary>
    HKSimpleTicks validityTicks;
    public UILabel equip_power;
    public UILabel isEquip_puton;
    public UILabel itemDes;
    /// <summary>
    /// `Property_title`, `Property_value` and `Property_growup` are indexed together, so all three
    /// arrays must be at least as long as `Property_title`.
    /// </summary>
    public UILabel[] Property_title;
    public UILabel[] Property_value;
    public UILabel[] Property_growup;
    public UILabel runeTitleLabel;
    public UIGrid magic_items;
    /// <summary>
    /// `Magic_title` and `Magic_value` are read with the same index; each value label's parent is
    /// the row that gets shown or hidden.
    /// </summary>
    public UILabel[] Magic_title;
    public UILabel[] Magic_value;
    public UILabel equip_price;
    public UISprite equip_priceSprite;
    public UIProgressBar properessBar;
    public UILabel currStreng_Level;
    public UILabel growup_LevelNowLabel;
    public UILabel growup_LevelNextLabel;
    public UISlider streng_slider;
    public UILabel growAppendKeyLabel;
    public UILabel growAppendValueLabel;
    public UILabel stoneAppendTitleLabel;
    public UILabel stoneAppendKeyLabel;
    public UILabel stoneAppendValueLabel;
    public UILabel suitTitle1;
    public UILabel suitEquipLabel;
    public UILabel suitTitle2;
    public UILabel suitKeyLabel;
    public UILabel suitValueLabel;

    public UIButton dressBtn;
    public UIButton undressBtn;
    public UIButton growupBtn;

    public UIButton inlayBtn;

    public UIButton sendChatBtn;
    public UIButton saleBtn;
    public UIButton smeltingBtn;
    public UIButton magicBtn;
    public UIButton sourceBtn;
    public UIButton makeSuitBtn;
    public UIButton closeBtn;
    public GameObject closeBtn_right;
    public GameObject closeBtn_left;
    
    /// <summary>
    /// Every stone slot object must have children named baosi_property, baosi_value, baosi_type and
    /// baoshi_icon, because `ShowStoneInfo` looks them up by name without a null check.
    /// </summary>
    public GameObject[] stones;

    /// <summary>
    /// Set by `setItemData` and read by every section builder and button handler; the handlers
    /// assume it was set before any click.
    /// </summary>
    [HideInInspector]
    public HKItemDataL data;
    /// <summary>
    /// Running vertical offset in local units, measured downward from the top of the tooltip.
    /// Sections place themselves at `-totalHeight` and then add their own height.
    /// </summary>
    public float totalHeight = 0;
    /// <summary>
    /// NGUI colour tags: `lightColor` marks bonuses that are active and `darkColor` marks those
    /// that are not. Each use is closed with "[-]".
    /// </summary>
    private string lightColor = "[2fdcd6]";
    private string darkColor = "[5e7479]";
    /// <summary>
    /// Both dress buttons start hidden until `SetBaseInfo` decides which one applies. All
    /// `UIButton` clicks share `OnBtnClick`, which tells them apart through `UIButton.current`.
    /// </summary>
    private void Awake()
    {
        dressBtn.gameObject.SetActive(false);
        undressBtn.gameObject.SetActive(false);

        EventDelegate.Add(dressBtn.onClick, OnBtnClick);
        EventDelegate.Add(undressBtn.onClick, OnBtnClick);
        EventDelegate.Add(growupBtn.onClick, OnBtnClick);
        EventDelegate.Add(inlayBtn.onClick, OnBtnClick);

        EventDelegate.Add(saleBtn.onClick, OnBtnClick);
        EventDelegate.Add(closeBtn.onClick, OnBtnClick);
        EventDelegate.Add(sourceBtn.onClick, OnBtnClick);
        EventDelegate.Add(magicBtn.onClick, OnBtnClick);
        EventDelegate.Add(smeltingBtn.onClick, OnBtnClick);
        EventDelegate.Add(makeSuitBtn.onClick, OnBtnClick);
        EventDelegate.Add(sendChatBtn.onClick, OnBtnClick);
      
        // The right and left close objects and the background mask are plain GameObjects, so they
        // use `UIEventListener` rather than `EventDelegate` and all route to `OnCloseBtnClick`.
        UIEventListener.Get(closeBtn_right).onClick += new UIEventListener.VoidDelegate(OnCloseBtnClick);
        UIEventListener.Get(closeBtn_left).onClick += new UIEventListener.VoidDelegate(OnCloseBtnClick);
        UIEventListener.Get(hide_mask.gameObject).onClick += new UIEventListener.VoidDelegate(OnCloseBtnClick);


        arrowPar.gameObject.SetActive(false);
        // Each change of the progress bar value triggers `OnSliderChange`, including the two
        // changes that `setItemData` makes.
        EventDelegate.Add(properessBar.onChange, OnSliderChange);
    }

    /// <summary>
    /// Shows the particle effect whenever the bar is not exactly full. For example, 0 or 0.002
    /// turns it on and 1 turns it off.
    /// </summary>
    void OnSliderChange()
    {
        UIProgressBar bar = UIProgressBar.current;
        arrowPar.gameObject.SetActive(bar.value != 1);
    }
    private void Start()
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this,gameObject, GetType().FullName);
    }
    /// <summary>
    /// The side close buttons and the mask share this single path, so closing is always signalled
    /// through the event broadcast in `closeWindow`.
    /// </summary>
    void OnCloseBtnClick(GameObject go)
    {
        closeWindow();

    }
    /// <summary>
    /// Dispatches on the button that raised the click. Most branches first ask
    /// `HKModuleOpenDataManager` whether the feature is unlocked and stop silently if not. The
    /// undress branch requests position 0 as the new slot for the item at `data.postion`.
    /// </summary>
    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == dressBtn)
        {
            // The dress request is sent only when the item's `occupation_limit` equals the hero's
            // current `playerState` as an int. Otherwise a message names the required occupation
            // and nothing is equipped.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.EquipDress, true))
                return;
            //任务，穿戴装备
            if (data.itemModel.occupation_limit == (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.playerState)
            {
                HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().reqUpdatePostion(data.postion, data.itemModel.equipment_position);
            }
            else
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("[77e8ef]需要{0}职业[-]", HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)data.itemModel.occupation_limit)), false);
            }
        }
        else if (btn == undressBtn)
        {
            //脱下
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().reqUpdatePostion(data.postion, 0);
        }
        else if (btn == saleBtn)
        {
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.EquipSale, true))
                return;
            //任务，卖装备
            string itemName = string.Empty;
            // Stones use a separate grade colour lookup, so the item name in the sale prompt is
            // coloured differently for stones than for other kinds.
            if (data.itemModel.kind == HKItemDefine.ItemKind.Stone)
            {
                itemName = "[" + HKItemDefine.getGradeFontColor_Stone_Str((byte)data.itemModel.grade) + "]" + data.itemModel.name_i18n + "[-]";
            }
            else itemName = "[" + HKItemDefine.getGradeFontColor_Str((byte)data.itemModel.grade) + "]" + data.itemModel.name_i18n + "[-]";

            // The currency word depends on `resource`: 1 selects 荣誉 and any other value selects
            // 金币. The price shown is `data.saleMoney`.
            string msg = string.Format("{0}出售价格[77e8ef]{1}[-]{2},您确定要出售？", itemName, data.saleMoney, data.itemModel.resource == 1 ? "荣誉" : "金币");
            // `saleItemBack` receives the dialog result; its handling of the flag is documented on
            // that method.
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(saleItemBack, msg, null, "确   认", "取   消");
        }
        else if (btn == closeBtn)
        {
            // Closes this tooltip through the event broadcast and then opens the equipment window
            // in its place.
            closeWindow();

            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.EquipWindow);

        }
        else if (btn == inlayBtn)
        {
            // Inlay, growup, make-suit and smelting all close every window before broadcasting
            // event 1067. The payload is the hero detail window type, a section number, `data`,
            // and a trailing value that is 2 for fashion suits and 1 otherwise.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Inlay, true))
                return;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();



            HKEventSystem.getInstance().broadcastEvent(1067, new object[] { HKUIDefine.WindowType.HeroDetailedInfoWindow, 2, data,data.itemModel.kind==HKItemDefine.ItemKind.FashionSuit?2:1 });
        }
        else if (btn == growupBtn)
        {
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Growup, true))
                return;
            //强化
            if (data != null && data.strengthenGrade == data.maxStrengthenLevel)
            {
                // Once `strengthenGrade` equals `maxStrengthenLevel`, the growup path ends here
                // with a message and no windows are closed.
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("此装备已经强化到最高等级无法再强化", false);
                return;
            }
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
            HKEventSystem.getInstance().broadcastEvent(1067,new object[] { HKUIDefine.WindowType.HeroDetailedInfoWindow, 1, data,1});
        }
        else if (btn == sourceBtn)
        {
            //来源
            GameObject ret = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow);
            // Assumes `OpenWindow` returned an object carrying `HKUIItemFromWindow`. The window is
            // initialised with the item model and the hero detail window, then shifted 20 units
            // up.
            HKUIItemFromWindow window = ret.GetComponent<HKUIItemFromWindow>();
            window.Init(data.itemModel, HKUIDefine.WindowType.HeroDetailedInfoWindow, HKUIItemFromWindow.FromType.Normal);
            window.offset.localPosition = new Vector3(0, 20f, 0);
        }
        else if (btn == magicBtn)
        {


            // Magic editing only broadcasts event 1108 with the item and leaves all windows open.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.EquipMagic, true))
                return;
            //魔法属性
            HKEventSystem.getInstance().broadcastEvent(1108,data);
        }
        else if (btn == smeltingBtn)
        {
            // This unlock check omits the second argument used elsewhere and builds its own
            // message. The message shows `unlock_level` from the module table, so
            // `GetModuleOpenDataByModuleId` must return a row for smelting.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.EquipSmelting))
            {
                Table_ModuleOpenModel openModel=HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.EquipSmelting);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("主角达到[77e8ef]{0}[-]级开启[c7e8ef]{1}[-]功能", openModel.unlock_level, "熔炼"), false);
                return;
            }

            //熔炼
            if (data.StoneIds != null && data.StoneIds.Length > 0 || data.strengthenGrade > 0)
            {
                // Reached when `StoneIds` is non-null with any length greater than zero (even if
                // every slot id is 0), or when the item is strengthened, because `&&` binds
                // tighter than `||`. The dialog calls `ConfirmSmelting` with the player's choice.
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(ConfirmSmelting, "添加的装备中有强化或者镶嵌的装备,是否确认添加到装备栏?", null, "取   消", "确   认", NGUIText.Alignment.Center);
            }
            else
            {
                // Items with no stones array and no strengthening skip the dialog and go straight
                // to the smelting broadcast.
                ConfirmSmelting(true, null);
            }
        }
        else if (makeSuitBtn == btn)
        {
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.EquipSuit, true))
                return;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();

            HKEventSystem.getInstance().broadcastEvent(1067, new object[] { HKUIDefine.WindowType.HeroDetailedInfoWindow, 6, data ,1});


        }
        else if (sendChatBtn == btn)
        {
            // Registers the hero detail window to reopen after the chat window, then opens chat
            // and hands `data` to the chat input so the item is inserted into the message text.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
            List<HKUIDefine.WindowType> reOpenWindowArray = new List<HKUIDefine.WindowType>();
            reOpenWindowArray.Add(HKUIDefine.WindowType.HeroDetailedInfoWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.ChatWindow, reOpenWindowArray);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.HeroDetailedInfoWindow);
            HKChatWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKChatWindow>(HKUIDefine.WindowType.ChatWindow);
            window.contactsUI.chatAreaUI.ParseAndFillInInputText(data);
        }
    }
    /// <summary>
    /// Acts only when `isOk` is true. It closes every window and broadcasts event 1067 with section
    /// 5, using the same fashion-suit flag as inlay. `obj` is ignored.
    /// </summary>
    void ConfirmSmelting(bool isOk, object obj)
    {
        if (isOk)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();

            HKEventSystem.getInstance().broadcastEvent(1067, new object[] { HKUIDefine.WindowType.HeroDetailedInfoWindow, 5, data, data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit ? 2 : 1 });

        }
    }


    /// <summary>
    /// Resolves an inventory or body position through `HKRoleItemManager`. An empty position leaves
    /// the window and `data` unchanged.
    /// </summary>
    public override void setItemData(short postion)
    {
        HKItemDataL data = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(postion);
        if (data == null) return;
        setItemData(data);
    }

    /// <summary>
    /// Rebuilds the whole tooltip. The section builders must run in this order because each reads
    /// the `totalHeight` left by the one before.
    /// </summary>
    public void setItemData(HKItemDataL _data)
    {
        // `data` is replaced even when the new value is null or not equipment, but in those cases
        // the early returns leave the labels showing the previous item.
        data = _data;
        if (data == null)
        {
            return;
        }
        if (!HKItemDefine.IsEquip(data.itemModel))
        {
            return;
        }
        // Layout restarts from the top on every call; without this reset a second refresh would
        // stack sections below the first layout.
        totalHeight = 0f;

        SetBaseInfo();
        ShowAttrInfo();
        ShowRuneInfo();
        ShowSendChatInfo();
        ShowPrice();
        ShowGrowupInfo();
        ShowStoneInfo();
        ShowSmeltingInfo();
        ShowMagicInfo();
        ShowSuitInfo();

        // After all sections, the description block sits at the final offset. A missing or empty
        // `des_i18n` shows the built-in "no description" text.
        itemDescInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        itemDes.text = "[7eadb8]" + (string.IsNullOrEmpty(data.itemModel.des_i18n) ? "物品暂无相关描述[-]" : data.itemModel.des_i18n) + "[-]";

        // The source button is shown only when `HKUIItemFromWindow` knows at least one source for
        // this model id.
        sourceBtn.gameObject.SetActive(HKUIItemFromWindow.HasFromInfo(data.itemModelId));
        this.postion = data.postion;
        // The bar is set to a small nonzero value now and back to 0 after the delay, so its value
        // changes on every refresh even if it was already 0.
        properessBar.value = 0.002f;
        // 等待NGUI 刷新       

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, () => 
       {
           // This delayed block runs 0.1 seconds later, once NGUI has refreshed label sizes,
           // because the mask height depends on the final height and position of `itemDes`.
           properessBar.value = 0;
           // Mask height is the absolute distance from the top to the description label, plus that
           // label's height. For example, a parent y of -800 and a label y of -20 with height 60
           // give 880.
           hide_mask.height = (int)Math.Abs(itemDes.transform.parent.localPosition.y + itemDes.transform.localPosition.y) + itemDes.height;
           BoxCollider2D hideMaskCollider = hide_mask.GetComponent<BoxCollider2D>();
           hideMaskCollider.size = new Vector2(hide_mask.width, hide_mask.height);
           // The collider matches the mask and is centred half its height below the origin, so it
           // spans from the top edge downward. With a height of 880 the centre is (0, -440).
           hideMaskCollider.center = new Vector2(0, -0.5f * hide_mask.height);
       });
    }

    /// <summary>
    /// Lets other code drive the bar directly; a missing bar reference is ignored.
    /// </summary>
    public void SetProgressValue(float _value)
    {
        if (properessBar != null)
        {
            properessBar.value = _value;
        }
    }

    /// <summary>
    /// Writes the header: name, level, occupation, validity, icons and power, and decides which
    /// dress button is visible. It does not change `totalHeight`.
    /// </summary>
    private void SetBaseInfo()
    {
        equip_name.color = Color.white;
        string suitName=string.Empty;
        if (data.SuitModel != null)
        {
            suitName = data.SuitModel.suit_name_i18n;
        }
        // The displayed name is the suit name (empty when there is no `SuitModel`), then the item
        // name, then "+N" only when `strengthenGrade` is above 0. The whole string is coloured by
        // `data.grade`.
        equip_name.text = HKItemDefine.ColoringWidthGradeFontColor_str( suitName+data.itemModel.name_i18n + (data.strengthenGrade > 0 ? "+" + data.strengthenGrade : string.Empty), data.grade);



        // Fashion suits show a validity line instead of level and occupation; all other kinds do
        // the reverse.
        if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit)
        {
            equip_level.text = string.Empty;
            equip_job.text = string.Empty;
            // A `live_time_type` of -1 means the item never expires. The label is fixed text and
            // any existing countdown is disabled so it cannot overwrite it.
            if (data.itemModel.live_time_type == -1)
            {
                validityIcon.enabled = false;
                validityLabel.text = "永久";
                if (validityTicks != null)
                    validityTicks.enabled = false;
            }
            else
            {               

                validityIcon.enabled = true;
                // Adds the countdown component once and reuses it afterwards. `Begin` restarts it
                // from `GetRealTime()` with 剩余 as the prefix.
                if (validityTicks == null)
                {
                    validityTicks = validityLabel.gameObject.AddComponent<HKSimpleTicks>();
                    validityTicks.label = validityLabel;                    
                }
                else
                {
                    validityTicks.enabled = true;
                   
                }
                validityTicks.Begin(data.GetRealTime(), "剩余");

            }
        }
        else
        {
            validityLabel.text = string.Empty;
            validityIcon.enabled = false;
            if (validityTicks != null)
                validityTicks.enabled = false;
            // Level and occupation are placed in a row after the name. The level label starts 24
            // units right of the name's right edge and the job label starts at the level label's
            // right edge, so a name at x 100 with width 200 puts the level label at x 324.
            equip_level.text = string.Format("[7eadb8]Lv.[-][c7e8ef]{0}[-]", data.itemModel.grade_limit);
            equip_job.text = "【" + HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)data.itemModel.occupation_limit) + "】";
            equip_level.transform.localPosition = new Vector3(equip_name.transform.localPosition.x + equip_name.width + 24, equip_level.transform.localPosition.y, 0);
            equip_job.transform.localPosition = new Vector3(equip_level.transform.localPosition.x + equip_level.width, equip_job.transform.localPosition.y, 0);

        }
        string _iconName = HKItemDefine.getGradeImg(data.grade);
        HKIconManager.SetImage(equip_grade_icon, HKAtlasDefine.COMMON_ICON, _iconName);
        HKIconManager.SetImage(equip_icon, HKAtlasDefine.ITEM_ICON, data.itemModel.icon);
        // Items already on the body can offer only undress, and items elsewhere only dress. In
        // both cases the button appears only for a position greater than 0.
        if (HKItemDefine.IsInBody(data.postion))
        {
            undressBtn.gameObject.SetActive(data.postion > 0);
            dressBtn.gameObject.SetActive(false);
            isEquip_puton.gameObject.SetActive(false);
        }
        else
        {
            dressBtn.gameObject.SetActive(data.postion > 0);
            undressBtn.gameObject.SetActive(false);
            isEquip_puton.gameObject.SetActive(false);
            // For items not on the body, the tip flags on the growup and inlay buttons are turned
            // off.
            growupBtn.GetComponent<HKUIButton>().IsShowTips = false;
            inlayBtn.GetComponent<HKUIButton>().IsShowTips = false;
        }
        // Enlarges the button's hit area to 360 by 110 with its centre 30 units left; the same
        // setup is applied to the sale, smelting, inlay and growup buttons.
        BoxCollider2D boxCollider2D = dressBtn.GetComponent<BoxCollider2D>();

        if (boxCollider2D != null)
        {
            boxCollider2D.size = new Vector2(360, 110);
            boxCollider2D.center = new Vector2(-30, 0);      
        }


        boxCollider2D = dressBtn.GetComponent<BoxCollider2D>();

        if (boxCollider2D != null)
        {
            boxCollider2D.size = new Vector2(360, 110);
            boxCollider2D.center = new Vector2(-30, 0);
        }

        // Combat power is shown as the plain number from `data.capacity`.
        equip_power.text = data.capacity + string.Empty;

    }

    /// <summary>
    /// Fixed-height section. Starting from 0, the info is placed at y -16, the line at -72, and
    /// `totalHeight` ends at 112.
    /// </summary>
    private void ShowSendChatInfo()
    {
        totalHeight += 16;
        sendChatInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 56;
        sendChatLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;
    }

    /// <summary>
    /// Always shown. It displays `saleMoney` with a currency icon chosen by the same `resource ==
    /// 1` rule as the sale prompt, then adds 16 + 56 + 40 = 112 units.
    /// </summary>
    private void ShowPrice()
    {
        totalHeight += 16;
        priceInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        equip_price.text = data.saleMoney + string.Empty;
        string _iconName = data.itemModel.resource == 1 ? CommonTools.GetIconByType(HKTreaSureDefine.TreaSureType.Honor) : CommonTools.GetIconByType(HKTreaSureDefine.TreaSureType.Gold);
        HKIconManager.SetImage(equip_priceSprite, HKAtlasDefine.COMMON_ICON, _iconName);

        BoxCollider2D boxCollider2D = saleBtn.GetComponent<BoxCollider2D>();
        if (boxCollider2D != null)
        {
            boxCollider2D.size = new Vector2(360, 110);
            boxCollider2D.center = new Vector2(-30, 0);

        }
        totalHeight += 56;
        priceLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;
    }

    /// <summary>
    /// Hidden when `CanSmelting` is false, and then it adds no height. Otherwise the section takes
    /// 18 + 56 + 40 = 114 units.
    /// </summary>
    private void ShowSmeltingInfo()
    {
        if (!data.CanSmelting())
        {
            smeltingLine.gameObject.SetActive(false);
            smeltingInfo.SetActive(false);
            return;
        }
        smeltingLine.gameObject.SetActive(true);
        smeltingInfo.SetActive(true);
        totalHeight += 18;
        smeltingInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);

        BoxCollider2D boxCollider2D = smeltingBtn.GetComponent<BoxCollider2D>();
        if (boxCollider2D != null)
        {
            boxCollider2D.size = new Vector2(360, 110);
            boxCollider2D.center = new Vector2(-30, 0);
        }
        totalHeight += 56;
        smeltingLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;
    }

    /// <summary>
    /// Skipped for fashion suits, for a `runeId` of 0, or when the rune table has no row for the
    /// id. Unlike most sections, it starts at the current offset with no top padding.
    /// </summary>
    private void ShowRuneInfo()
    {
        if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit || data.runeId == 0)
        {
            runeLine.gameObject.SetActive(false);
            runeInfo.gameObject.SetActive(false);
            return;
        }
        // The rune row supplies a skill id and a buff id. The buff lookup also takes `runeLevel`,
        // so the buff text matches the rune's level.
        ItemRuneRandom runeRandomModel = HKSingletonMonoBehaviour<HKItemRunneRandomDataManager>.GetInstance().GetItemRuneRandomDataById(data.runeId);
        if (runeRandomModel == null)
        {
            runeLine.gameObject.SetActive(false);
            runeInfo.gameObject.SetActive(false);
            return;
        }
        runeLine.gameObject.SetActive(true);
        runeInfo.gameObject.SetActive(true);
        runeInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);

        HKSpellDataBase spellModel = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(runeRandomModel.skill_id);
        HKBuffData buffmodel = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(runeRandomModel.buff_id, data.runeLevel);
        // `des_i18n` is used as the format string. Its placeholders receive, in order, the skill
        // name, the rune level and the buff name, each wrapped in the highlight colour. A second
        // line appends the buff name and its description.
        runeTitleLabel.text = string.Format("[7eadb8]"+runeRandomModel.des_i18n,  "[c7e8ef]" + spellModel.skill_name_i18n + "[-]","[c7e8ef]" + data.runeLevel + "[-]","[c7e8ef]" + buffmodel.name_i18n+ "[-]");
        runeTitleLabel.text += "\n[c7e8ef]" + buffmodel.name_i18n + "[-]:" + buffmodel.buff_des_i18n + "[-]";
        // The section height follows the label's height after the text is set, so longer rune
        // descriptions push every later section down.
        totalHeight += runeTitleLabel.height + 40;

        runeLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;


    }

    /// <summary>
    /// Builds the merged base attribute list and fills up to `Property_title.Length` rows. It hides
    /// the section when no attributes exist, and otherwise adds a height in three steps based on
    /// how many attributes there are.
    /// </summary>
    private void ShowAttrInfo()
    {
        Dictionary<int, HKProperty> baseAttrs = new Dictionary<int, HKProperty>();
        // Base and fashion attributes are merged by property key into this dictionary, so repeated
        // keys show as a single summed row.
        GetBaseAttr(ref baseAttrs);

        if (baseAttrs.Count == 0)
        {

            propertyInfo.SetActive(false);
            propertyLine.SetActive(false);
            return;
        }
        propertyInfo.SetActive(true);
        propertyLine.SetActive(true);
        Dictionary<int, HKProperty> growupAttrs = GetGrowupAttr();
        HKPropertyType model;
        List<int> keys = new List<int>();
        // Rows follow the dictionary's enumeration order. Attributes beyond the number of title
        // labels are not displayed.
        foreach (int key in baseAttrs.Keys)
        {
            keys.Add(key);
        }
        for (int i = 0; i < Property_title.Length; i++)
        {
            if (i < keys.Count)
            {
                model = HKSpritePropertyDefine.GetPropertyType(keys[i]);
                UILabel titleLabel = Property_title[i];
                titleLabel.text = model.keyname;
                UILabel valueLabel = Property_value[i];
                valueLabel.text = baseAttrs[keys[i]].strValue;
                // Property keys 500 through 507 get a "%" suffix appended to their value text;
                // other keys are shown as is.
                switch (baseAttrs[keys[i]].propertyKey)
                {
                    case 500:
                    case 501:
                    case 502:
                    case 503:
                    case 504:
                    case 505:
                    case 506:
                    case 507:
                        valueLabel.text += "%";
                        break;
                }
                UILabel growAttrLabel = Property_growup[i];
                // The growup bonus label is placed 10 units to the right of the value label's
                // current width, so it follows the value text as that text gets longer.
                growAttrLabel.transform.localPosition = new Vector3(valueLabel.transform.localPosition.x + valueLabel.width + 10, valueLabel.transform.localPosition.y, 0);
                // A "+" bonus appears only when the summed strengthen bonuses contain this
                // property type's key; otherwise the label is cleared so it cannot keep text from
                // a previous item.
                if (growupAttrs.ContainsKey(model.key))
                {
                    growAttrLabel.text = "+" + growupAttrs[keys[i]].strValue;
                }
                else
                {
                    Property_growup[i].text = string.Empty;
                }

            }
            else
            {
                // Unused rows are blanked rather than hidden, so they keep their space in the
                // prefab.
                Property_title[i].text = string.Empty;
                Property_value[i].text = string.Empty;
                Property_growup[i].text = string.Empty;
            }
        }
        // Heights step with the number of attributes: 1–2 rows add 70, 3–4 add 118, and 5 or more
        // add 166. The separator line then follows, with 40 more below it.
        if (keys.Count < 3)
        {
            totalHeight += 70;
        }
        else if (keys.Count < 5)
        {
            totalHeight += 118;
        }
        else
        {
            totalHeight += 166;
        }
        propertyLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;
    }

    /// <summary>
    /// 可以强化的增益属性
    /// </summary>
    private Dictionary<int, HKProperty> GetGrowupAttr()
    {
        // Sums `strengthenAddProperty` entries by property key into new `HKProperty` objects, so
        // the item's own list is not modified. A null list yields an empty dictionary.
        Dictionary<int, HKProperty> growupAttrs = new Dictionary<int, HKProperty>();

        if (data.strengthenAddProperty != null)
            for (int i = 0; i < data.strengthenAddProperty.Count; i++)
            {
                HKProperty model = new HKProperty();
                model.propertyKey = data.strengthenAddProperty[i].propertyKey;
                model.int_value = data.strengthenAddProperty[i].int_value;
                model.float_value = data.strengthenAddProperty[i].float_value;
                model.long_value = data.strengthenAddProperty[i].long_value;
                // Duplicate keys are added field by field. For example, two entries for the same
                // key with int values 10 and 15 become one entry with 25.
                if (growupAttrs.ContainsKey(model.propertyKey))
                {
                    growupAttrs[model.propertyKey].int_value += model.int_value;
                    growupAttrs[model.propertyKey].float_value += model.float_value;
                    growupAttrs[model.propertyKey].long_value += model.long_value;
                }
                else
                {
                    growupAttrs.Add(model.propertyKey, model);
                }

            }
        return growupAttrs;
    }
    /// <summary>
    /// Merges `baseProperty` and then the model's `fashionProperty` into `_attrDict`. The first
    /// entry for each key is copied into a new object, and later entries are added to that copy, so
    /// the source lists keep their values.
    /// </summary>
    private void GetBaseAttr(ref Dictionary<int, HKProperty> _attrDict)
    {
        if (data.baseProperty != null)
        {
            for (int i = 0; i < data.baseProperty.Count; i++)
            {
                HKProperty srcModel = data.baseProperty[i];
                if (_attrDict.ContainsKey(srcModel.propertyKey))
                {
                    _attrDict[srcModel.propertyKey].int_value += srcModel.int_value;
                    _attrDict[srcModel.propertyKey].float_value += srcModel.float_value;
                    _attrDict[srcModel.propertyKey].long_value += srcModel.long_value;
                }
                else
                {
                    HKProperty dstModel = new HKProperty();
                    dstModel.propertyKey = srcModel.propertyKey;
                    dstModel.int_value = srcModel.int_value;
                    dstModel.float_value = srcModel.float_value;
                    dstModel.long_value = srcModel.long_value;
                    _attrDict.Add(srcModel.propertyKey, dstModel);
                }

            }
        }

        // Fashion attributes fold into the same dictionary, so a key present in both lists shows
        // as one summed value.
        if (data.itemModel.fashionProperty != null)
            for (int i = 0; i < data.itemModel.fashionProperty.Count; i++)
            {
                HKProperty srcModel = data.itemModel.fashionProperty[i];
                if (_attrDict.ContainsKey(srcModel.propertyKey))
                {
                    _attrDict[srcModel.propertyKey].int_value += srcModel.int_value;
                    _attrDict[srcModel.propertyKey].float_value += srcModel.float_value;
                    _attrDict[srcModel.propertyKey].long_value += srcModel.long_value;
                }
                else
                {
                    HKProperty dstModel = new HKProperty();
                    dstModel.propertyKey = srcModel.propertyKey;
                    dstModel.int_value = srcModel.int_value;
                    dstModel.float_value = srcModel.float_value;
                    dstModel.long_value = srcModel.long_value;
                    _attrDict.Add(srcModel.propertyKey, dstModel);
                }

            }

    }
    /// <summary>
    /// 宝石基本属性 
    /// </summary>
    private void ShowStoneInfo()
    {
        // Lays out every slot in `stones`, whatever the item's kind. The section's height is fixed
        // apart from the optional append block.
        stonesInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        int itemModelId;
        Transform temp;
        UILabel baoshiKeyLable, baoshiValueLable;
        UISprite baoshiIcon;
        UILabel baoshiName;
        for (int i = 0; i < stones.Length; i++)
        {
            // Child lookups use `FindChild` by fixed name; a slot prefab missing any of these
            // children would fail on the following `GetComponent` call.
            temp = stones[i].transform.FindChild("baosi_property");
            baoshiKeyLable = temp.GetComponent<UILabel>();
            temp = stones[i].transform.FindChild("baosi_value");
            baoshiValueLable = temp.GetComponent<UILabel>();
            temp = stones[i].transform.FindChild("baosi_type");
            baoshiName = temp.GetComponent<UILabel>();
            temp = stones[i].transform.FindChild("baoshi_icon");
            baoshiIcon = temp.GetComponent<UISprite>();
            // Slots within `StoneIds` are unlocked. An id of 0 there means the slot is empty, and
            // any index past the array (or a null array) counts as locked.
            if (data.StoneIds != null && i < data.StoneIds.Length)
            {
                itemModelId = data.StoneIds[i];
                if (itemModelId == 0)
                {
                    baoshiKeyLable.gameObject.SetActive(true);
                    baoshiKeyLable.text = "[7eadb8]暂无镶嵌[-]";
                    baoshiValueLable.gameObject.SetActive(false);
                    baoshiName.gameObject.SetActive(false);
                    baoshiIcon.gameObject.SetActive(false);
                }
                else
                {
                    // Filled slots look up the stone's item model to get its icon, a
                    // grade-coloured name, and one property shown as name and "+value". The lookup
                    // assumes the id exists in the item table.
                    HKItemDataBase model = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemModelId);
                    baoshiIcon.gameObject.SetActive(true);
                    HKIconManager.SetImage(baoshiIcon, HKAtlasDefine.ITEM_ICON, model.icon);

                    baoshiKeyLable.gameObject.SetActive(true);
                    baoshiKeyLable.text = "[" + HKItemDefine.getGradeFontColor_Stone_Str((byte)model.grade) + "]" + model.name_i18n + "[-]";
                    HKPropertyType propertyModel = HKSpritePropertyDefine.GetPropertyType(model.stoneProperty.propertyKey);
                    baoshiName.gameObject.SetActive(true);
                    baoshiName.text = "[7eadb8]" + propertyModel.keyname + "[-]";
                    baoshiValueLable.gameObject.SetActive(true);
                    baoshiValueLable.text = "+" + model.stoneProperty.strValue;
                }
            }
            else
            {
                baoshiKeyLable.gameObject.SetActive(true);
                baoshiKeyLable.text = "[7eadb8]尚未解锁[-]";
                baoshiIcon.gameObject.SetActive(false);
                baoshiName.gameObject.SetActive(false);
                baoshiValueLable.gameObject.SetActive(false);
            }
        }
        // The stone grid takes a fixed 306 units. The append title is placed just below it, and 40
        // more units are reserved for that title.
        totalHeight += 306;
        stoneAppendTitleLabel.transform.localPosition = new Vector3(stoneAppendTitleLabel.transform.localPosition.x, totalHeight * -1, 0);
        totalHeight += 40;
        // Fashion suits give back the 40 units reserved for the title, so the separator sits
        // directly under the grid.
        if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit)
        {
            totalHeight -= 40;
            stoneAppendTitleLabel.text = string.Empty;
            stoneAppendInfo.SetActive(false);
        }
        else if (data.itemModel.grade_limit < 20)
        {
            // Items with `grade_limit` below 20 keep the reserved space but show only a hint
            // instead of the bonus list.
            stoneAppendTitleLabel.text = "[2fdcd6]20级以上装备镶嵌宝石会激活附加属性[-]";
            stoneAppendInfo.SetActive(false);
        }
        else
        {
            ShowStoneAppendInfo();
        }
        stonesLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;

        BoxCollider2D boxCollider2D = inlayBtn.GetComponent<BoxCollider2D>();

        if (boxCollider2D != null)
        {
            boxCollider2D.size = new Vector2(360, 110);
            boxCollider2D.center = new Vector2(-30, 0);
        }
    }
    /// <summary>
    ///宝石附加属性 
    /// </summary>
    private void ShowStoneAppendInfo()
    {

        // Table type 2 holds the stone append rows for this model id. If there are none, the block
        // is hidden and an error is logged, and no height is added.
        List<HKTableStrengthenItem> stoneAppendList = HKSingletonMonoBehaviour<HKStrengthenModelDataManager>.GetInstance().GetModelList(2, data.itemModelId);
        if (stoneAppendList == null || stoneAppendList.Count == 0)
        {
            stoneAppendInfo.SetActive(false);
            HKDebug.Error(data.itemModelId + "_没有找到对应的宝石附加属性", "HKDEBUG");
            return;
        }
        stoneAppendInfo.SetActive(true);
        stoneAppendInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        // `level` is the item's total gem level from `HKRoleItemManager`. A value of 0 selects the
        // "no stones inlaid" title instead of showing the number.
        int level = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetEquipGemLevel(data);

        if (level == 0)
        {
            stoneAppendTitleLabel.text = "[2fdcd6]附加属性[f24864](尚未镶嵌任何宝石)[-][-]";
        }
        else stoneAppendTitleLabel.text = string.Format("[2fdcd6]附加属性[f24864](当前宝石等级和{0})[-][-]", level);

        stoneAppendKeyLabel.text = string.Empty;
        stoneAppendValueLabel.text = string.Empty;
        HKTableStrengthenItem model;
        HKPropertyType propertyModel;
        for (int i = 0; i < stoneAppendList.Count; i++)
        {
            model = stoneAppendList[i];
            propertyModel = HKSpritePropertyDefine.GetPropertyType(model.property_id);
            // A row is lit when `level` reaches its `level_limit`. For example, with level 12,
            // rows with limits 10 and 20 are drawn in `lightColor` and `darkColor` respectively.
            stoneAppendKeyLabel.text += (level >= model.level_limit ? lightColor : darkColor) + propertyModel.keyname + "增加 " + model.value + "[-]" + "\n";
            stoneAppendValueLabel.text += (level >= model.level_limit ? lightColor : darkColor) + string.Format("(镶嵌宝石等级和满{0}激活)", model.level_limit) + "\n";
        }
        // The height added is the value label's height after the text is filled in, plus 10, so
        // each extra row extends the section.
        totalHeight += stoneAppendValueLabel.height + 10;
    }

    /// <summary>
    /// Shown only when `magicElementList` has entries; the code reads `.Count` directly, so the
    /// list must not be null.
    /// </summary>
    private void ShowMagicInfo()
    {
        if (data.magicElementList.Count > 0)
        {
            magicInfo.gameObject.SetActive(true);
            magicLine.gameObject.SetActive(true);
        }
        else
        {
            magicInfo.gameObject.SetActive(false);
            magicLine.gameObject.SetActive(false);
            return;
        }
        magicInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);

        HKProperty model;
        HKPropertyType propertyModel;

        for (int i = 0; i < Magic_title.Length; i++)
        {
            if (i < data.magicElementList.Count)
            {
                // Each filled row's parent object is switched on, and rows past the list's end are
                // switched off, so the grid can close up the gaps.
                Magic_value[i].transform.parent.gameObject.SetActive(true);
                model = data.magicElementList[i];
                propertyModel = HKSpritePropertyDefine.GetPropertyType(model.propertyKey);
                Magic_title[i].text = propertyModel.keyname;
                Magic_value[i].text = model.strValue;
                // Title and value share one colour from `GetMagicQuality`, based on `grade_limit`,
                // property key and the parsed value. `double.Parse` requires `strValue` to be
                // numeric.
                Color valueColor = HKItemDefine.GetMagicQuality(data.itemModel.grade_limit, model.propertyKey, double.Parse(model.strValue));
                Magic_value[i].color = valueColor;
                Magic_title[i].color = valueColor;
            }
            else
            {
                Magic_value[i].transform.parent.gameObject.SetActive(false);

            }
            // The grid is repositioned on every loop pass; only the final call matters for the
            // finished layout.
            magic_items.Reposition();

        }

        // The magic button appears only when `grade_limit` is at least
        // `HKGameParam.equip_xilian_level_min`, independently of which rows are shown.
        magicBtn.gameObject.SetActive(data.itemModel.grade_limit >= HKGameParam.equip_xilian_level_min);
        // Each magic row takes 64 units, so three rows add 192 before the separator.
        totalHeight += 64 * data.magicElementList.Count;
        magicLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;
    }

    /// <summary>
    /// 套装
    /// </summary>
    private void ShowSuitInfo()
    {

        // Hidden entirely when `CanMakeSuit` is false. Otherwise all five labels are cleared
        // before anything is appended, because the text below is built with `+=`.
        if (!data.CanMakeSuit())
        {
            suitInfo.SetActive(false);
            suitLine.SetActive(false);
            return;
        }
        suitInfo.SetActive(true);
        suitLine.SetActive(true);
        suitTitle1.text = string.Empty;
        suitTitle2.text = string.Empty;
        suitEquipLabel.text = string.Empty;
        suitKeyLabel.text = string.Empty;
        suitValueLabel.text = string.Empty;
        suitInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);        
        // An item that can join a suit but has a `SuitId` of 0 shows a fixed 120-unit block with
        // every suit label hidden.
        if (data.SuitId == 0)
        {
            totalHeight += 120;
            suitLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
            totalHeight += 40;
            suitTitle1.gameObject.SetActive(false);
            suitTitle2.gameObject.SetActive(false);
            suitEquipLabel.gameObject.SetActive(false);
            suitKeyLabel.gameObject.SetActive(false);
            suitValueLabel.gameObject.SetActive(false);
            return;
        }
        suitTitle1.gameObject.SetActive(true);
        suitTitle2.gameObject.SetActive(true);
        suitEquipLabel.gameObject.SetActive(true);
        suitKeyLabel.gameObject.SetActive(true);
        suitValueLabel.gameObject.SetActive(true);

        // `suitEquipDic` maps equipment positions to body items from the same suit group and suit
        // id. Its count drives which tier bonuses light up.
        Dictionary<int, HKItemDataL> suitEquipDic = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetSuitEquipInBody(data.itemModel.item_suit_group, data.SuitId);

        List<HKItemDataBase> suitEquips = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetSuitEquips(data.itemModel.item_suit_group);        
        // The group's pieces are sorted by `equipment_position`, and at most 8 are listed. Each
        // piece is lit when an item at its position is in `suitEquipDic`.
        suitEquips = suitEquips.OrderBy(l => l.equipment_position).ToList();
     
        for (int i = 0, size = suitEquips.Count > 8 ? 8 : suitEquips.Count; i < size; i++)
        {
            if (suitEquipDic.ContainsKey(suitEquips[i].equipment_position))
            {
                suitEquipLabel.text += lightColor + suitEquips[i].name_i18n + "[-]" + "\n";
            }
            else
            {
                suitEquipLabel.text += darkColor + suitEquips[i].name_i18n + "[-]" + "\n";
            }
        }
        if (data.SuitModel != null)
        {
            suitTitle1.text = "[c7e8ef]" + data.SuitModel.suit_name_i18n + "[-]";
            suitTitle2.text = "[c7e8ef]套装属性[-]";
            // Each tier description is split on '#'. The part before it goes to the key label, and
            // the part after it, if there is exactly one, goes to the value label with a fixed
            // piece-count suffix.
            string[] temp = data.SuitPropertyModel1.pro_desc_i18n.Split(new char[] { '#' });
            // Tiers light when the number of equipped suit pieces reaches `pro_act_num_one`
            // through `pro_act_num_four`. With 5 pieces and thresholds 2, 4, 6 and 8, the first
            // two tiers are lit.
            suitKeyLabel.text += (suitEquipDic.Count >= data.SuitModel.pro_act_num_one ? lightColor : darkColor) + temp[0] + "[-]" + "\n";
            suitValueLabel.text += suitEquipDic.Count >= data.SuitModel.pro_act_num_one ? lightColor : darkColor;
            if (temp.Length == 2)
            {
                suitValueLabel.text += temp[1] + " (2/8)" + "\n";
            }
            else
            {
                suitValueLabel.text += " (2/8)\n";
            }

            temp = data.SuitPropertyModel2.pro_desc_i18n.Split(new char[] { '#' });
            suitKeyLabel.text += (suitEquipDic.Count >= data.SuitModel.pro_act_num_two ? lightColor : darkColor) + temp[0] + "[-]" + "\n";
            suitValueLabel.text += suitEquipDic.Count >= data.SuitModel.pro_act_num_two ? lightColor : darkColor;
            if (temp.Length == 2)
            {
                suitValueLabel.text += temp[1] + " (4/8)" + "[-]\n";
            }
            else
            {
                suitValueLabel.text += " (4/8)[-]\n";
            }

            temp = data.SuitPropertyModel3.pro_desc_i18n.Split(new char[] { '#' });
            suitKeyLabel.text += (suitEquipDic.Count >= data.SuitModel.pro_act_num_three ? lightColor : darkColor) + temp[0] + "[-]" + "\n";
            suitValueLabel.text += suitEquipDic.Count >= data.SuitModel.pro_act_num_three ? lightColor : darkColor;
            if (temp.Length == 2)
            {
                suitValueLabel.text += temp[1] + " (6/8)[-]\n";
            }
            else
            {
                suitValueLabel.text += " (6/8)[-]\n";
            }

            temp = data.SuitPropertyModel4.pro_desc_i18n.Split(new char[] { '#' });
            suitKeyLabel.text += (suitEquipDic.Count >= data.SuitModel.pro_act_num_four ? lightColor : darkColor) + temp[0] + "[-]" + "\n";
            suitValueLabel.text += suitEquipDic.Count >= data.SuitModel.pro_act_num_four ? lightColor : darkColor;
            if (temp.Length == 2)
            {
                suitValueLabel.text += temp[1] + " (8/8)[-]\n";
            }
            else
            {
                suitValueLabel.text += " (8/8)[-]\n";
            }
        }

        // Height comes from the value label's offset inside the section plus its height, minus 20.
        // The suit section therefore ends at that label's bottom edge.
        totalHeight += suitValueLabel.transform.localPosition.y * -1 + suitValueLabel.height - 20;
        suitLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;
    }

    /// <summary>
    /// 强化
    /// </summary>
    private void ShowGrowupInfo()
    {
        // Fashion suits hide the strengthen section and its append block, and add no height.
        if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit)
        {
            growupInfo.SetActive(false);
            growupLine.SetActive(false);
            growupAppendInfo.SetActive(false);
            return;
        }

        growupLine.SetActive(true);
        growupInfo.SetActive(true);
        totalHeight += 18;
        growupInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);



        // At the maximum level the slider is full and the next-level label reads 最大. Otherwise the
        // slider shows `strengthenExp / nextLevelStrenthenExp`, so 30 out of 120 gives 0.25.
        if (data.maxStrengthenLevel == data.strengthenGrade)
        {
            streng_slider.value = 1;
            growup_LevelNowLabel.text = HKItemDefine.ColoringWidthGradeFontColor_str("+" + data.strengthenGrade, data.grade);
            growup_LevelNextLabel.text = HKItemDefine.ColoringWidthGradeFontColor_str("最大", data.grade);
        }
        else
        {
            streng_slider.value = (float)data.strengthenExp / ((float)data.nextLevelStrenthenExp);
            growup_LevelNowLabel.text = HKItemDefine.ColoringWidthGradeFontColor_str("+" + data.strengthenGrade, data.grade);
            growup_LevelNextLabel.text = HKItemDefine.ColoringWidthGradeFontColor_str("+" + (data.strengthenGrade + 1), data.grade);
        }
        totalHeight += 56;



        // The strengthen set bonus list is only built for items on the body; items elsewhere get
        // the base section alone.
        if (!HKItemDefine.IsInBody(data.postion) || data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit)
        {
            growupAppendInfo.SetActive(false);
        }
        else
        {
            ShowGrowAppendInfo();
        }
        // With no append block, the section uses 18 + 56 + 40 = 114 units.
        growupLine.transform.localPosition = new Vector3(0, totalHeight * -1, 0);
        totalHeight += 40;

        BoxCollider2D boxCollider2D = growupBtn.GetComponent<BoxCollider2D>();

        if (boxCollider2D != null)
        {
            boxCollider2D.size = new Vector2(360, 110);
            boxCollider2D.center = new Vector2(-30, 0);
        }
    }
    /// <summary>
    /// 强化附加属性
    /// </summary>
    private void ShowGrowAppendInfo()
    {
        // Table type 1 holds the strengthen append rows. If there are none, the block stays
        // hidden, an error is logged, and no height is added.
        List<HKTableStrengthenItem> appendList = HKSingletonMonoBehaviour<HKStrengthenModelDataManager>.GetInstance().GetModelList(1, data.itemModelId);
        if (appendList == null || appendList.Count == 0)
        {
            growupAppendInfo.SetActive(false);
            HKDebug.Error(data.itemModelId + "_没有找到强化附加属性", "HKDEBUG");
            return;
        }
        growupAppendInfo.SetActive(true);
        totalHeight += 18;
        growupAppendInfo.transform.localPosition = new Vector3(0, totalHeight * -1, 0);


        growAppendKeyLabel.text = string.Empty;
        growAppendValueLabel.text = string.Empty;
        // `lv` is the lowest strengthen level among body equipment from `HKRoleItemManager`, so
        // one weak piece keeps higher rows dark.
        int lv = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetBodyEquipStrengthenLevel_Min();
        HKTableStrengthenItem model;
        HKPropertyType propertyModel;
        for (int i = 0; i < appendList.Count; i++)
        {
            model = appendList[i];
            propertyModel = HKSpritePropertyDefine.GetPropertyType(model.property_id);
            // A row is lit when its `level_limit` is at most `lv`. For example, with `lv` 8, rows
            // with limits 5 and 10 are lit and dark respectively.
            growAppendKeyLabel.text += (model.level_limit <= lv ? lightColor : darkColor) + propertyModel.keyname + "增加 " + model.value + "[-]" + "\n";
            growAppendValueLabel.text += (model.level_limit <= lv ? lightColor : darkColor) + string.Format("(8件装备强化到{0}激活)", model.level_limit) + "\n";
        }
        // Adds 18 top padding here plus the label's height and 40 for the separator, so the block
        // grows with the number of rows.
        totalHeight += growAppendValueLabel.height + 40;
    }
    private void saleItemBack(bool isSale, object obj)
    {
        // The sale request is sent only when the callback flag is false: the dialog's cancel button,
        // which the sale's dialog labels 确认.
        if (!isSale)
        {
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().reqSaleItem(this.data.postion, 1);
        }
    }
    private void PlayerAddNavigate()
    {
        GameObject sprite = GameObject.Find("CH_H001_Man(Clone)");
        sprite.AddComponent<HKNavMeshAgentOfSprite>();
        sprite.AddComponent<HKNavObstacleOfSprite>();
    }

    private void Navigatate(Vector3 _targetPosition)
    {
        GameObject sprite = GameObject.Find("CH_H001_Man(Clone)");
        HKNavMeshAgentOfSprite nav = sprite.GetComponent<HKNavMeshAgentOfSprite>();
    }

   

    /// <summary>
    /// Closing only broadcasts `CODE_1006`; this class does not hide or destroy its own GameObject.
    /// </summary>
    public override void closeWindow()
    {
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006);
    }

    /// <summary>
    /// Null guide data is ignored, and only the step with `sequence` 1 produces a log line.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        if (_baseData == null)
            return;
        if(_baseData.sequence==1)
        {
            HKDebug.LogOrange("引导第一步。。。。");
        }
    }

    /// <summary>
    /// Only logs that the guide has finished; no state of the window changes.
    /// </summary>
    public void GuideClear()
    {
        HKDebug.Log("引导完毕，处理后续事件","g");
    }

    /// <summary>
    /// Returns the same full type name passed to the guide manager in `Start`, so registration and
    /// lookups use matching keys.
    /// </summary>
    public string GetInstanceName()
    {
        return GetType().FullName;
    }
}
