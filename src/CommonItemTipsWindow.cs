/*
 * Shows the detail tip for one bag item and runs its action buttons. setItemData(HKItemDataL)
 * stores the item in itemdata, fills the labels and icons, and decides which buttons and sections
 * are visible. OnBtnClick and the HKItemDataBase overload read that stored item, so that overload
 * must be called first. Stones and other kinds take separate layout branches, and actions on a
 * held item appear only when its postion is above zero. Closing is done by broadcasting CODE_1006.
 */
using UnityEngine;



/// <summary>
/// 道具详情界面
/// </summary>
public class CommonItemTipsWindow : HKItemTipWindow
{
    /// <summary>
    /// 背景（整个窗口范围）
    /// </summary>
    public UISprite bg_mask;
    /// <summary>
    /// 底色（未隐藏时的窗口范围）
    /// </summary>
    public UISprite hide_mask;
    public UISprite itemIcon;
    public UISprite itemGradeIcon;
    public UILabel stoneAttrTitleLabel;

    public UILabel stoneAttrValueLabel;
    public UILabel itemTypeName;
    public UILabel itemLevelLimit;
    public UILabel itemDes;
    public UISprite itemSaleIco;
    public UILabel itemSaleMoney;
    public UILabel itemNum;
    public GameObject itemNumObj;

    public UIButton saleBtn;
    public UIButton useBtn;
    public UIButton gemMakeBtn;
    public UIButton mergeBtn;
    public UIButton sourceBtn;
    public GameObject closeGo;
    public GameObject itemDescGo;
    public GameObject gemMakeGo;
    public GameObject itemMergeGo;
    /// <summary>
    /// Set only by setItemData(HKItemDataL); the button handlers and the HKItemDataBase overload
    /// all read it.
    /// </summary>
    private HKItemDataL itemdata;

    

    /// <summary>
    /// All five buttons share OnBtnClick. useBtn stays hidden until setItemData decides whether it
    /// applies. Clicks on closeGo, hide_mask or bg_mask all close the window.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(saleBtn.onClick, OnBtnClick);
        EventDelegate.Add(useBtn.onClick, OnBtnClick);
        EventDelegate.Add(gemMakeBtn.onClick, OnBtnClick);
        EventDelegate.Add(mergeBtn.onClick, OnBtnClick);
        EventDelegate.Add(sourceBtn.onClick, OnBtnClick );
        useBtn.gameObject.SetActive(false);
        UIEventListener.Get(this.closeGo).onClick += OnCloseClick;

        UIEventListener.Get(hide_mask.gameObject).onClick += OnCloseClick;
        UIEventListener.Get(bg_mask.gameObject).onClick += OnCloseClick;
    }
    

    public override void OnClose()
    {
        base.OnClose();
        bg_mask.gameObject.SetActive(false);
    }
    public override void setItemData(HKItemDataL data)
    {
        // A null item returns at once, so the previous itemdata and everything already shown stay
        // in place.
        if (data == null)
        {
            return;
        }
        itemdata = data;
        postion = data.postion;
        name.color = Color.white;
        // Stones show a grade-coloured name, level text fixed at 1, and their stone property with
        // a + value. The merge section is hidden, and gem making appears only for a held stone.
        if (data.itemModel.kind == HKItemDefine.ItemKind.Stone)
        {
            name.text = "[" + HKItemDefine.getGradeFontColor_Stone_Str(itemdata.grade) + "]" + itemdata.itemModel.name_i18n + "[-]";
            itemLevelLimit.text = "1";

            HKPropertyType proty = HKSpritePropertyDefine.GetPropertyType(data.itemModel.stoneProperty.propertyKey);


            stoneAttrTitleLabel.gameObject.SetActive(true);
            stoneAttrTitleLabel.text = proty.keyname;
            stoneAttrValueLabel.gameObject.SetActive(true);
            stoneAttrValueLabel.text = "+" + data.itemModel.stoneProperty.strValue;


            itemMergeGo.SetActive(false);
            gemMakeGo.SetActive(itemdata.postion > 0);
            itemDescGo.transform.localPosition = new Vector3(0, -580, 0);

            string grade_img= HKItemDefine.getStoneGradeImg((byte)itemdata.itemModel.grade);
            HKIconManager.SetImage(itemGradeIcon, HKAtlasDefine.COMMON_ICON, grade_img);
        }
        else
        {
            name.text = HKItemDefine.ColoringWidthGradeFontColor_str(itemdata.itemModel.name_i18n, itemdata.grade);
            itemLevelLimit.text = itemdata.itemModel.grade_limit + "";

            stoneAttrTitleLabel.gameObject.SetActive(false);
            stoneAttrValueLabel.gameObject.SetActive(false);

            gemMakeGo.SetActive(false);
            // Other kinds show the merge section only when the item is held, is not a Mercen and
            // has at least one merge recipe. In that case the description sits at -580, as for
            // stones. Otherwise it sits 40 below gemMakeGo's y, which serves as an anchor even
            // though gemMakeGo was just hidden.
            if (itemdata.postion > 0 && data.itemModel.kind != HKItemDefine.ItemKind.Mercen && data.itemModel.itemMergeList.Count>0)
            {
                itemMergeGo.SetActive(true);
                itemDescGo.transform.localPosition = new Vector3(0, -580, 0);
            }
            else
            {
                itemMergeGo.SetActive(false);
                itemDescGo.transform.localPosition = new Vector3(0, gemMakeGo.transform.localPosition.y - 40, 0);
            }

            string grade_img = HKItemDefine.getGradeImg((byte)itemdata.itemModel.grade);
            HKIconManager.SetImage(itemGradeIcon, HKAtlasDefine.COMMON_ICON, grade_img);
        }
        // The use button needs both a held item and a model whose IsUse returns true.
        useBtn.gameObject.SetActive((itemdata.postion > 0 && itemdata.itemModel.IsUse()));
        itemNum.text = itemdata.num + "";

        //初始大小
        int itemDes_originaHeight = this.itemDes.height;
        itemDes.text = "[5e7479]" + itemdata.itemModel.des_i18n + "[-]";

        //由于描述文字高度改变，导致 数量 被顶起，所以根据文字高度差调整2者位置，保证其一直紧依
        int diff_height = this.itemDes.height - itemDes_originaHeight;
        if (diff_height != 0)
        {
            // This is integer division. Text growing from 40 to 100 pixels gives a diff of 60,
            // which moves the description down 30 and the count down 60. Shorter text gives a
            // negative diff and moves both up.
            float itemDes_diff_height = diff_height / 2;

            Vector3 itemDes_pos = itemDes.transform.localPosition;
            itemDes_pos.y = itemDes_pos.y - itemDes_diff_height;
            itemDes.transform.localPosition = itemDes_pos;

            itemDes_pos = itemNumObj.transform.localPosition;
            itemDes_pos.y = itemDes_pos.y - itemDes_diff_height * 2;
            itemNumObj.transform.localPosition = itemDes_pos;
         
            
        }

        HKIconManager.SetImage(itemIcon, HKAtlasDefine.ITEM_ICON, itemdata.itemModel.icon);
        // A saleable item shows its price and coin icon, and the sell button also needs a held
        // item. The sell and use colliders are resized only in this branch, so for items that
        // can't be sold they keep their earlier size.
        if (itemdata.itemModel.is_sale == 1)
        {
            saleBtn.gameObject.SetActive(data.postion > 0);
            var colliderBox = saleBtn.GetComponent<BoxCollider2D>();
            if (colliderBox != null)
            {
                colliderBox.size = new Vector2(360, 110);
                colliderBox.center = new Vector2(-30, 0);

            }
            colliderBox = useBtn.GetComponent<BoxCollider2D>();
            if (colliderBox != null)
            {
                colliderBox.size = new Vector2(360, 110);
                colliderBox.center = new Vector2(-30, 0);
            }
            itemSaleIco.gameObject.SetActive(true);
            itemSaleMoney.text = " " + itemdata.saleMoney + "金币";
        }
        else
        {
            saleBtn.gameObject.SetActive(false);
            itemSaleIco.gameObject.SetActive(false);
            itemSaleMoney.text = " 不可出售";
        }

        sourceBtn.gameObject.SetActive(HKUIItemFromWindow.HasFromInfo(data.itemModelId));

       
    }
   public override void setItemData(short postion)
    {
    }

    public override void setItemData(HKItemDataBase database)
    {
        if (database == null)
        {
            return;
        }
        // Relies on itemdata from an earlier setItemData(HKItemDataL) call. The name and level
        // text set here are overwritten by the database values below, so only name.color from this
        // branch lasts.
        if (itemdata.itemModel.kind == HKItemDefine.ItemKind.Stone)
        {
            name.color = Color.white;
            name.text = "[" + HKItemDefine.getGradeFontColor_Stone_Str(itemdata.grade) + "]" 
                + itemdata.itemModel.name_i18n + "[-][5e7479]  Lv[-][c7e8ef]" + itemdata.itemModel.grade_limit + "[-]";
            itemLevelLimit.text = "1";

        }
        else
        {
            name.color = HKItemDefine.getGradeFontColor(itemdata.grade);
            name.text = itemdata.itemModel.name_i18n;
            itemLevelLimit.text = itemdata.itemModel.grade_limit + "";
        }


        name.text = database.name_i18n;
        itemLevelLimit.text = database.grade_limit + "";
        itemDes.text = "[5e7479]" + database.des_i18n + "[-]";
        itemSaleMoney.text = database.sale_price + "金币";

        HKIconManager.SetImage(itemIcon, HKAtlasDefine.ITEM_ICON, database.icon);
        // Stretches hide_mask down to the bottom of the description. With the description at y
        // -580 and 60 pixels tall, the height becomes 640. The collider matches that size with its
        // centre at -320, so it spans from 0 down to -640.
        hide_mask.height = (int)Mathf.Abs(itemDes.transform.localPosition.y) + itemDes.height;

        BoxCollider2D leftCollider = hide_mask.GetComponent<BoxCollider2D>();
        leftCollider.size = new Vector2(hide_mask.width, hide_mask.height);
        leftCollider.center = new Vector2(0, -0.5f * hide_mask.height);
        // Source availability is looked up for itemdata's model, not for the database entry.
        HKAccessWayModelData item_from_data = HKSingletonMonoBehaviour<HKAccessWayDataManager>.GetInstance().GetItemFromInfo(itemdata.itemModelId);
        sourceBtn.gameObject.SetActive(item_from_data != null);
    }

    
   
    public void ShowBgMask(bool _showBgMask)
    {
        bg_mask.gameObject.SetActive(_showBgMask);
    }
    

    void OnCloseClick(GameObject go)
    {
        closeWindow();
    }
    void OnBtnClick()
    {
        UIButton button = UIButton.current;
        if (button == useBtn)
        {

            HKAudio.Play("Sound_UI_Item_Use");
            HKSpriteData data = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;

            // Use is refused with a message when the hero's level is below grade_limit. It is also
            // refused when occupation_limit is not -1 and differs from the hero's occupation.
            if (data.level < itemdata.itemModel.grade_limit)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("需要达到{0}才可使用!".fmt(itemdata.itemModel.grade_limit));
                return;
            }
            if (itemdata.itemModel.occupation_limit != -1 && data.occupation != itemdata.itemModel.occupation_limit)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("[77e8ef]需要{0}职业[-]".fmt(HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)itemdata.itemModel.occupation_limit)));
                return;
            }
            // A stack of more than one, unless its kind is 14, opens the quantity confirm window
            // with operateType 1. Anything else uses a single unit straight from itemdata.postion.
            if (itemdata.num > 1 && itemdata.itemModel.kind != 14)
            {
                HKItemOperationConfirmWindow.operateType = 1;
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openItemOperationConfirmWindow(itemdata);
            }
            else
            {
                HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().reqUseItem(itemdata.postion, 1);
            }
        }
        else if (button == saleBtn)
        {
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.EquipSale, true))
            {
                return;
            }
            string msg = string.Empty;
            if (itemdata.itemModel.kind == HKItemDefine.ItemKind.Stone)
            {
                msg = "[" + HKItemDefine.getGradeFontColor_Stone_Str(itemdata.grade) + "]" + itemdata.itemModel.name_i18n + "[-]";
            }
            else
            {
                msg = "[" + HKItemDefine.getGradeFontColor_Str(itemdata.grade) + "]" + itemdata.itemModel.name_i18n + "[-]";
            }
            // A stack goes to the confirm window with operateType 2. A single item gets a
            // two-button dialog naming the coloured item, its saleMoney and a currency word chosen
            // by itemModel.resource == 1, with saleItemBack as the callback.
            if (itemdata.num > 1)
            {
                HKItemOperationConfirmWindow.operateType = 2;
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openItemOperationConfirmWindow(itemdata);
            }
            else
            {
                string _msg = string.Format("{0}出售价格[77e8ef]{1}[-]{2},您确定要出售？", msg, itemdata.saleMoney, itemdata.itemModel.resource == 1 ? "荣誉" : "金币");
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(saleItemBack, _msg, null, "确   认", "取   消");
            }
        }
        else if (button == gemMakeBtn)
        {
            // Gem making is blocked while GemMake is closed, with a message giving the unlock
            // level and module name. It is also blocked at grade 14 or above, and when fewer than
            // three of this model are held.
            if (!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.GemMake))
            {
                Table_ModuleOpenModel openonfigData = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(HKModuleDefine.moduleType.GemMake);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("主角达到[77e8ef]{0}[-]级开启[c7e8ef]{1}[-]功能", openonfigData.unlock_level, openonfigData.model_name_i18n));
                return;
            }

            if (itemdata.grade >= 14)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("该宝石已经达到最高品质");
                return;
            }
            int count = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemdata.itemModelId);

            if (count < 3)
            {
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "至少需要[77e8ef]3[-]颗才能合成", null);
                return;
            }
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
            HKEventSystem.getInstance().broadcastEvent(1067, new object[] { HKUIDefine.WindowType.HeroDetailedInfoWindow,4, itemdata,1 });
            
            
        }
        else if (button == mergeBtn)
        {
            // Only the first recipe in itemMergeList is checked. With a Value of 5 and 3 held, a
            // message showing 5 and the coloured name appears and nothing is sent; with 5 or more
            // held, CODE_1140 is broadcast with the item.
            if (this.itemdata.itemModel.itemMergeList.Count == 0)
                return;

            int count = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemdata.itemModelId);

            var value = this.itemdata.itemModel.itemMergeList[0];

            if (count < value.Value)
            {
                HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "至少需要[c7e8ef]{0}[-]个{1}才能合成".fmt(value.Value,
                    HKItemDefine.ColoringWidthGradeFontColor_str( this.itemdata.itemModel.name_i18n,this.itemdata.grade)), null);
                return;
            }

            
            HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1140, this.itemdata);


        }
        else if (button == sourceBtn)
        {
            GameObject win = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow, false);
            HKUIItemFromWindow window = win.GetComponent<HKUIItemFromWindow>();
            window.Init(itemdata.itemModel, HKUIDefine.WindowType.HeroDetailedInfoWindow);
            window.offset.localPosition = new Vector3(0, 20, 0);
        }
        
    }
    void saleItemBack(bool isSale, object obj)
    {
        if (isSale == false)
        {
               HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().reqSaleItem(itemdata.postion, 1);
        }
    }

    /// <summary>
    /// Closing is only this broadcast; the method hides nothing itself.
    /// </summary>
    public override void closeWindow()
    {
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1006, null);
    }

    
}
