/*
 * Displays one shop entry from a ShopItemModel and forwards its clicks to whoever subscribes to
 * its public delegates. SetData is the entry point: it stores the model, fills name, description
 * and icons, then runs ValidateState, SetSale and SetMark in that order. SetSale and SetMark share
 * the job of placing the currency icon and calling SetPrice once. The sufficient flag, set by
 * ValidateState, decides whether the entry is drawn normally or greyed out as sold out. Awake must
 * run before SetData, since ValidateState walks the sprite list that Awake collects.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * @Description: 商城Item
 */
public class HKShopItem : MonoBehaviour {
    public delegate void OnBuyClickDelegate(ShopItemModel model);
    public OnBuyClickDelegate OnBuyClick;

    public delegate void OnToggleChangeDelegate(HKShopItem _item);
    public OnToggleChangeDelegate onToggleChange;

    public delegate void OnItemClickDelegate(HKShopItem _item);
    public OnItemClickDelegate onItemClick;

    public delegate void OnIconClickDelegate(HKShopItem _item);
    public OnIconClickDelegate onIconClick;

    public UILabel m_LabelName;             //Item名称
    public UISprite m_QualitySp;
    public UISprite m_IconSp;
    public UISprite m_SpriteSale;      //促销标识
    public UILabel m_LabelSaleNum;          //折扣数量
    public UILabel m_LabelContent;
    public UISprite m_GoldIcon;      //购买价格Icon
    public UILabel m_LabelGoldNum;          //购买价格数量
    public UISprite m_SpriteYuanLine;          //线
    public UILabel m_LabelGoldNumYuan;          //原价数量
    public UIButton m_BtnBuy;               //购买按钮
    public UILabel m_BuyOver;               //售罄
    public UIToggle previewToggle;

    [HideInInspector]
    public ShopItemModel currModel;
    private List<UISprite> allSprite;

    private bool sufficient = true;

    private void Awake() {
        EventDelegate.Add(m_BtnBuy.onClick, OnBtnClick);
        EventDelegate.Add(previewToggle.onChange, OnToggleChange);
        UIEventListener.Get(m_QualitySp.gameObject).onClick += OnIconClick;
        // Collected once here, so sprites added under the item later are never recoloured by
        // ValidateState.
        allSprite = NGUITools.FindInChildren<UISprite>(gameObject);
    }

    void OnIconClick(GameObject go) {
        if (onIconClick != null) {
            onIconClick(this);
        }
    }

    /// <summary>
    /// Awake adds no listener for this; NGUI's event system calls OnClick by message when this
    /// object's collider is clicked.
    /// </summary>
    void OnClick() {
        if (onItemClick != null) {
            onItemClick(this);
        }
    }

    private void OnToggleChange() {
        if (onToggleChange != null) {
            onToggleChange(this);
        }
    }

    /// <summary>
    /// 按钮回调
    /// </summary>
    private void OnBtnClick() {
        UIButton button = UIButton.current;
        // UIButton.current is the button whose onClick is running, so this limits the handler to
        // the buy button.
        if (button == m_BtnBuy) {
            this.OnBuyClick(currModel);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="itemModel"></param>
    public void SetData(ShopItemModel itemModel) {
        this.currModel = itemModel;

        // Only type 2 models get the preview toggle. It is reset to off so that a reused item does
        // not keep an old selection.
        if (itemModel.type == 2) {
            previewToggle.gameObject.SetActive(true);
            previewToggle.value = false;
        } else {
            previewToggle.gameObject.SetActive(false);
        }
        //-设置物品名
        if (currModel.itemDataBase.name_i18n.Length > 2) {
            m_LabelName.text = currModel.itemDataBase.name_i18n;
        } else {
            m_LabelName.text = string.Format("{0}  {1}", currModel.itemDataBase.name_i18n.Substring(0, 1), currModel.itemDataBase.name_i18n.Substring(1));
        }

        //-设置描述信息
        m_LabelContent.text = currModel.itemDataBase.des_i18n;

        // The grade is narrowed to byte before the frame image for that grade is picked.
        HKIconManager.SetImage(m_QualitySp, HKAtlasDefine.COMMON_ICON, HKItemDefine.getEquipGridGradeImg((byte)currModel.itemDataBase.grade));
        HKIconManager.SetImage(m_IconSp, HKAtlasDefine.ITEM_ICON, currModel.itemDataBase.icon);

        //-验证状态
        ValidateState();

        //-设置出售状态
        SetSale();

        //-折扣标记
        SetMark();
    }

    /// <summary>
    /// 设置当前状态
    /// </summary>
    public void ValidateState() {
        //售罄
        if (currModel.limit_type != 0 && currModel.limit_LastNum <= 0) {
            m_BtnBuy.gameObject.SetActive(false);
            m_BuyOver.gameObject.SetActive(true);
            sufficient = false;
        } else {
            m_BtnBuy.gameObject.SetActive(true);
            m_BuyOver.gameObject.SetActive(false);
            sufficient = true;
        }

        if (sufficient) {
            m_LabelName.color = HKItemDefine.getGradeFontColor((byte)currModel.itemDataBase.grade);
        } else {
            CommonTools.SetLabelBlack(m_LabelName);
        }

        // Every child sprite except the original-price line and the sale mark is recoloured and
        // keeps its alpha. The colour is white when the entry is buyable and RGB (0,1,1) when it
        // is sold out.
        for (int i = 0; i < allSprite.Count; i++) {
            if (m_SpriteYuanLine == allSprite[i]) {
                continue;
            }
            if (m_SpriteSale != allSprite[i]) {
                allSprite[i].color = sufficient ? new Color(1, 1, 1, allSprite[i].color.a) : new Color(0, 1f, 1f, allSprite[i].color.a);
            }
        }
    }

    /// <summary>
    /// 设置标记;
    /// </summary>
    private void SetMark() {
        // Statuses other than 0 to 3 leave the mark objects as they were, which matters for pooled
        // items that show a new model.
        switch (this.currModel.sell_status) {
            case 0:
                m_SpriteSale.gameObject.SetActive(false);
                this.m_SpriteYuanLine.gameObject.SetActive(false);
                break;
            case 1://折扣
                this.m_SpriteSale.color = new Color(103f / 255f, 8f / 255f, 30f / 255f);
                this.m_SpriteSale.gameObject.SetActive(true);
                this.m_LabelSaleNum.text = "[c7e8ef]" + this.currModel.discont_percent + "折";
                // For discounts this is the only SetPrice call, since SetSale skips it when
                // sell_status is 1.
                this.SetPrice();

                //原价数量
                this.m_SpriteYuanLine.gameObject.SetActive(true);
                m_LabelGoldNumYuan.text = this.currModel.price.ToString();
                // The strike line is sized to the original-price label plus 6 so that it spans the
                // whole number.
                m_SpriteYuanLine.width = m_LabelGoldNumYuan.width + 6;
                m_GoldIcon.transform.localPosition = new Vector3(-146, m_GoldIcon.transform.localPosition.y, 0);
                break;
            case 2:
                this.m_SpriteSale.color = new Color(1, 103f / 255, 19f / 255);
                this.m_SpriteSale.gameObject.SetActive(true);
                this.m_SpriteYuanLine.gameObject.SetActive(false);
                this.m_LabelSaleNum.text = "[c7e8ef]热销[-]";
                break;
            case 3:
                this.m_SpriteSale.color = new Color(40f / 255, 225f / 255, 155f / 255);
                this.m_SpriteSale.gameObject.SetActive(true);
                this.m_SpriteYuanLine.gameObject.SetActive(false);
                this.m_LabelSaleNum.text = "[003333]推荐[-]";
                break;
        }
    }

    /// <summary>
    /// 设置出售状态;
    /// </summary>
    private void SetSale() {
        //=== 设置价格和图标
        string imageName = (this.currModel.pay_type == 1) ? "Diamond_icon" : ((this.currModel.pay_type == 2) ? "Coin_icon" : ((this.currModel.pay_type == 3) ? "UI_Union_Money" : string.Empty));
        HKIconManager.SetImage(m_GoldIcon, HKAtlasDefine.COMMON_ICON, imageName);

        // Discounted entries get their icon position and price from SetMark instead.
        if(this.currModel.sell_status != 1) {
            m_GoldIcon.transform.localPosition = new Vector3(-52, m_GoldIcon.transform.localPosition.y, 0);

            this.SetPrice();
        }
    }

    /// <summary>
    /// 设置物品价格  和  显示颜色
    /// </summary>
    public void SetPrice() {
        int price = 0;
        if(this.currModel.sell_status != 1) {
            price = this.currModel.price;
        } else {
            // Integer maths with discont_percent out of ten: price 100 at 8 gives 100*8/10 = 80,
            // while price 15 at 7 gives 105/10 = 10 and the fraction is dropped.
            price = this.currModel.price * this.currModel.discont_percent / 10;
        }

        this.SetPriceStyle(price);
    }

    /// <summary>
    /// 在vip商品购买成功后,进行价格更新
    /// </summary>
    public void ChangePrice() {
        // The fetched price overwrites the model's price and is shown without the discount step
        // that SetPrice applies.
        currModel.price = HKSingletonMonoBehaviour<HKShopManager>.GetInstance().GetShopModelPrice(currModel, 1);
        SetPriceStyle(currModel.price);
    }

    private void SetPriceStyle(int price) {
        //=== 计算价格
        int money = 0;
        // Only the diamond and gold pay types read the hero's balance. For any other pay type
        // money stays 0, so any positive price is shown in red.
        switch ((HKShopDefine.SHOP_TYPE)currModel.pay_type) {
            case HKShopDefine.SHOP_TYPE.DIAMOND:
                money = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
                break;
            case HKShopDefine.SHOP_TYPE.GOLD:
                money = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold;
                break;
        }

        //=== 设置价格颜色
        string strColor = "";
        // For example, price 80 with 50 diamonds gives "[ff0000]80"; with 80 or more diamonds it
        // uses the normal colour tag.
        if(money < price) {
            strColor = "[ff0000]";
        } else {
            strColor = "[c7e8ef]";
        }
        this.m_LabelGoldNum.text = strColor + price;
    }
}
