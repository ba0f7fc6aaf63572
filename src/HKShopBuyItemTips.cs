/*
 * Runs the item purchase dialog. SetData, or SetFashionData for a suit sold with up to three
 * validity periods, loads one shop entry, stores the shop type on the shared shop manager and
 * shows icon and text. GetIsBuy then decides whether the entry can be bought and sets the largest
 * quantity, the quantity resets to 1 and the price labels are laid out. The minus, plus and max
 * buttons and the input field all go through ChangeNum, which clamps the count and colours the
 * prices against the hero's balances. Buy checks currency and guild contribution again, sends the
 * request and closes the window, and ChangeItemByBuy refreshes the limits after a purchase.
 */
using System.Collections.Generic;
using UnityEngine;

// 道具购买界面
public class HKShopBuyItemTips : HKUIWindowBase, HKGuideCommpant
{

	public UIProgressBar properessBar;

    public UISprite m_SpriteIcon;
    public UISprite m_Equip_gradeLeft;
    public UILabel m_LabelName;
    public UILabel m_LabelLastNum;
    public UILabel m_LabelContent;

	//通用购买面板(药水兑换铜钱.....)
	public GameObject normalContorl;
	//时装购买面板
	public GameObject fashionControl;

	//时装道具有效期选项
	public UIToggle validityToggle1;
	public UIToggle validityToggle2;
	public UIToggle validityToggle3;

	public UIGrid validity_grid;

	//价格容器
	public GameObject priceContainer;
	public UISprite m_SpriteGold;
    public UILabel m_LabelGoldPrice;
    public UILabel m_LabelGuildMoneyPrice;
    public UIInput inputBuyNum;
    public GameObject m_BtnClose;
    public UIButton m_BtnJian;
    public UIButton m_BtnAdd;
    public UIButton m_BtnMax;
    public UIButton m_BtnBuy;
	//当没货时显示的Lable
	public UILabel m_LabelBuyOver;

	/// <summary>
	/// 一个购买物品的实体对象
	/// </summary>
    [HideInInspector]
    public ShopItemModel currModel;

    /// <summary>
    /// Quantity the player has chosen, kept between 1 and maxNum by ChangeNum.
    /// </summary>
    private int currBuyNum;
    /// <summary>
    /// Upper bound for the quantity, set by GetIsBuy: 99 when unlimited, the remaining count when
    /// limited, and 1 when the entry cannot be bought.
    /// </summary>
    private int maxNum;
    /// <summary>
    /// Holds the hero's balance in the model's pay currency, filled by GetCurrPrice and compared
    /// against the total price.
    /// </summary>
    private int currPrice;

	/// <summary>
	/// 时装道具对应数据
	/// </summary>
	private Dictionary<UIToggle,ShopItemModel> fashionEquipData;

    void Awake()
    {
		// Each of the three validity toggles is a key from the start; a null value means no model
		// is assigned, and OnToggleChange then ignores that toggle.
		fashionEquipData = new Dictionary<UIToggle, ShopItemModel>();
		fashionEquipData.Add(validityToggle1,null);
		fashionEquipData.Add(validityToggle2,null);
		fashionEquipData.Add(validityToggle3,null);
    }
    void Start()
    {
		// Registers this dialog with the guide manager under its full type name.
		HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
        UIEventListener.Get(m_BtnClose).onClick += OnCloseClick;
        EventDelegate.Add(m_BtnJian.onClick, OnBtnClick);
        EventDelegate.Add(m_BtnAdd.onClick, OnBtnClick);
        EventDelegate.Add(m_BtnMax.onClick, OnBtnClick);
        EventDelegate.Add(m_BtnBuy.onClick, OnBtnClick);
		EventDelegate.Add(validityToggle1.onChange, OnToggleChange);
		EventDelegate.Add(validityToggle2.onChange, OnToggleChange);
		EventDelegate.Add(validityToggle3.onChange, OnToggleChange);

		// With _isPC false, a typed quantity is applied only on submit and not on every keystroke.
		bool _isPC = false;
        if (_isPC)
        {
            EventDelegate.Add(inputBuyNum.onChange, InputBuyNumChange);
        }
        else
        {
            EventDelegate.Add(inputBuyNum.onSubmit, InputBuyNumChange);
        }
	}

	public override void OnOpen()
	{
		//为解决特效被mask挡住问题而作出的修改
		if (this.transform.parent.name != "HKUI Root_Front(2D)")
		{
			GameObject parent = GameObject.Find("HKUI Root_Front(2D)");
			if (parent != null)
			{
				this.transform.parent = parent.transform;

			}
			// Layers are switched for every child even when the root object was not found.
			List<Transform> children = HKFindTools.GetAllChildren(this.transform);
			foreach (Transform tr in children)
			{
				tr.gameObject.layer = UnityEngine.LayerMask.NameToLayer("UIFront");
			}
		}
        base.OnOpen();
    }

    void OnBtnClick()
    {
        // UIButton.current tells which of the four buttons fired, since they all share this
        // handler.
        UIButton btn = UIButton.current;
        if (btn == m_BtnJian)
        {
            ChangeNum(currBuyNum - 1);
        }
        else if (btn == m_BtnAdd)
        {
            ChangeNum(currBuyNum + 1);
        }
        else if (btn == m_BtnMax)
        {
            // Asks for 99, and ChangeNum then caps it at maxNum; e.g. it becomes 3 when only three
            // remain.
            ChangeNum(99);
        }else if(btn == m_BtnBuy){
			//判断是否可购买
			GetCurrPrice();
			// GetCurrPrice refreshes the balance first so the check uses current values; a total
			// price of 0 skips the currency check.
			int _price = HKSingletonMonoBehaviour<HKShopManager>.GetInstance().GetShopModelPrice(currModel, currBuyNum);
			if (_price > 0 && currPrice < _price)
			{
				string _msgStr = currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.DIAMOND ? "钻石" : currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.GOLD ? "金币" :currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.HONOR ? "荣誉值" : "货币值";
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", _msgStr),false);
				return;
			}
			// The guild contribution cost is the count times guildPrice, e.g. 3 × 20 = 60, checked
			// against the hero's donation.
			if (currModel.guildPrice > 0 && (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.guildDonation < currBuyNum * currModel.guildPrice)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("{0}数量不足", "帮贡"),false);
				return;
			}
			//发送购买请求
			HKRequestOfIap.RequestBuyProduct (currModel.id+"_"+currBuyNum);
			// The purchase is sent with the shop type that SetData or SetFashionData last stored
			// on the shop manager.
			HKRequestManager.getInstance().BuyShopItem(currModel.id, currBuyNum, HKSingletonMonoBehaviour<HKShopManager>.GetInstance().shopType);
			//关闭界面
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShopBuyItemTips);

		}
    }

    /// <summary>
    /// 关闭点击
    /// </summary>
    /// <param name="go">传入的GameObject</param>
    void OnCloseClick(GameObject go)
    {
        if (go == m_BtnClose)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ShopBuyItemTips);
        }
    }

	/// <summary>
	/// 设置时装道具数据
	/// </summary>
	/// <param name="_modelList">传入的道具List</param>
	/// <param name="_shopType">bt模式的界面,买道道具的类型</param>
	public void SetFashionData(List<ShopItemModel> _modelList,int _shopType)
	{
		// The shop type is stored on the shared shop manager, where the buy click and
		// OnToggleChange read it back.
		HKSingletonMonoBehaviour<HKShopManager>.GetInstance().shopType = _shopType;

		// All three toggles start hidden, and only those that get a matching model are shown
		// again.
		this.validityToggle1.gameObject.SetActive(false);
		this.validityToggle2.gameObject.SetActive(false);
		this.validityToggle3.gameObject.SetActive(false);
		this.fashionControl.SetActive(true);
		//生成控件
		for(int i=0;i<_modelList.Count;i++)
		{
			// A live_time_type of -1 fills and selects the third toggle and loads that model into
			// the dialog; 1 and 2 only fill the first and second toggles; any other value is
			// logged as an error.
			if(_modelList[i].itemDataBase.live_time_type==-1)
			{
				this.validityToggle3.gameObject.SetActive(true);
				SetData(_modelList[i],_shopType);
				fashionEquipData[validityToggle3] = _modelList[i];
				validityToggle3.value = true;
				// OnToggleChange reads UIToggle.current, so current is set around this direct call
				// and cleared afterwards.
				UIToggle.current = validityToggle3;
				OnToggleChange();
				UIToggle.current = null;
			}
			else if(_modelList[i].itemDataBase.live_time_type==1)
			{
				this.validityToggle1.gameObject.SetActive(true);
				fashionEquipData[validityToggle1] = _modelList[i];
			}
			else if(_modelList[i].itemDataBase.live_time_type==2)
			{
				this.validityToggle2.gameObject.SetActive(true);
				fashionEquipData[validityToggle2] = _modelList[i];
			}
			else
			{
				HKDebug.Error("时装道具有效期异常:"+_modelList[i].itemDataBase.id+"_有效期:"+_modelList[i].itemDataBase.live_time_type,"HKDEBUG");
			}
		}
		this.validity_grid.repositionNow = true;
	}
    /// <summary>
    /// 设置显示数据
    /// </summary>
    /// <param name="_model">传入的Model</param>
    /// <param name="_shopType">点击的界面的类型</param>
    public void SetData(ShopItemModel _model, int _shopType)
    {
        // Order matters here: GetIsBuy sets maxNum before ChangeNum(1) clamps against it, and
        // SetStyle reads the model's prices after that.
        currModel = _model;
        HKSingletonMonoBehaviour<HKShopManager>.GetInstance().shopType = _shopType;

        ShowBaseInfo();

        string _imgStr = HKIconDefine.GetPayTypeIcon(currModel.pay_type);
        HKIconManager.SetImage(m_SpriteGold,HKAtlasDefine.COMMON_ICON, _imgStr);

        GetIsBuy();
        ChangeNum(1);
		SetStyle();
		// After a 0.02 s delay the progress bar is reset to zero.
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.02f,()=>{properessBar.value = 0;});
    }

    ///显示基础数据
    void ShowBaseInfo()
    {
        string _gradeStr = HKItemDefine.getGradeImg((byte)currModel.itemDataBase.grade);
		HKIconManager.SetImage(m_Equip_gradeLeft, HKAtlasDefine.COMMON_ICON, _gradeStr);
		HKIconManager.SetImage(m_SpriteIcon, HKAtlasDefine.ITEM_ICON, currModel.itemDataBase.icon);

        m_LabelName.text = currModel.itemDataBase.name_i18n;
		m_LabelName.color = HKItemDefine.getGradeFontColor((byte)currModel.itemDataBase.grade);
		m_LabelContent.text = "[7eadb8]" + currModel.itemDataBase.des_i18n+"[-]";
    }

	//输入购买数量
	public void InputBuyNumChange()
	{
		int _num = 1;
		// If parsing fails, TryParse leaves 0, which ChangeNum raises to 1; e.g. an empty field
		// becomes 1.
		int.TryParse(inputBuyNum.value, out _num);
		ChangeNum(_num);
	}

    //修改购买数量
    private void ChangeNum(int num)
    {
		currBuyNum = num;

		// Clamps the count to at least 1 and at most maxNum, and checks the 99 cap only when the
		// value does not exceed maxNum; e.g. with maxNum 5, 0 becomes 1 and 8 becomes 5.
		if (currBuyNum < 1)
		{
			currBuyNum = 1;
		}
		else if (currBuyNum > maxNum)
		{
			currBuyNum = maxNum;
		}
		else if (currBuyNum > 99)
		{
			currBuyNum = 99;
		}
		
		inputBuyNum.value = currBuyNum.ToString();
		int _price  = HKSingletonMonoBehaviour<HKShopManager>.GetInstance().GetShopModelPrice(currModel, currBuyNum);
		// The coin label is updated only when the unit price is positive, and it shows the shop
		// manager's total for the whole count in red when the balance is below it, otherwise in
		// teal.
		if (currModel.price >0)
		{
			GetCurrPrice();
			m_LabelGoldPrice.text = currPrice < _price ? "[ff0000]" : "[2fdcd6]";
			m_LabelGoldPrice.text += _price.ToString();
		}

		if (currModel.guildPrice > 0)
		{
			// The guild cost is a plain product, e.g. 4 × 25 = 100, and is coloured the same way
			// against the hero's donation.
			int _guildMoneyPrice = currBuyNum * currModel.guildPrice;
			m_LabelGuildMoneyPrice.text = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.guildDonation < _guildMoneyPrice ? "[ff0000]" : "[2fdcd6]";
			m_LabelGuildMoneyPrice.text += _guildMoneyPrice;
		}
	}

	//获取当前可用的支付方式（钻石、金币、荣誉值）
	private void GetCurrPrice()
	{
		// Pay types other than the five listed here leave currPrice at its previous value.
		if(currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.DIAMOND)
		{
			currPrice = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();
		}
		else if(currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.GOLD)
		{
			currPrice = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.gold;
		}
		else if(currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.HONOR)
		{
			currPrice = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currHonor;
		}
		else if(currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.BEAUTY)
		{
			// For this pay type the balance is the count of one specific item model in the role's
			// inventory.
			currPrice = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9450);
		}
		else if(currModel.pay_type == (int)HKShopDefine.SHOP_TYPE.GUILD_MONEY)
		{
			currPrice = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.guildDonation;
		}
	}

	/// <summary>
	/// 获得当前道具是否可购买
	/// </summary>
	private void GetIsBuy()
	{
		// Starts as not buyable with the sold-out text, and only a passing rule below switches it
		// to buyable.
		bool _isBuy = false;
		//先设置已售完，有更改时再替换
		m_LabelBuyOver.text="已售完";
		
		//公会、vip、等级＋个人限制
		if(currModel.guildLevel>0){
			// A positive guildLevel adds a level gate: the level compared is the guild grade or
			// the hero's level, depending on the model's type; types outside the three listed
			// compare 0, which fails.
			maxNum = 1;

			int levelLimitValue = 0;
			if(currModel.type  == (int)HKShopDefine.LIMIT_TYPE.GUILDLEVEL)
				levelLimitValue = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade;
			else if(	currModel.type  == (int)HKShopDefine.LIMIT_TYPE.VIPLEVEL)
				levelLimitValue = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
			else if(	currModel.type  == (int)HKShopDefine.LIMIT_TYPE.HEROLEVEL)
				levelLimitValue = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;

			//等级未满足，弹出提示信息
			if(levelLimitValue < currModel.guildLevel)
			{
				// E.g. guildLevel 5 with a level of 3 shows "5级出售", hides Buy and leaves maxNum at
				// 1.
				m_LabelBuyOver.text = currModel.guildLevel + "级出售";
			}

			//允许购买
			if(levelLimitValue >= currModel.guildLevel)
			{
				if(currModel.limit_type == (int)HKShopDefine.PERSONAL_LIMIT_TYPE.UNLIMITED)
				{
					maxNum = 99;
					_isBuy = true;
				}else
				{
					_isBuy = currModel.limit_LastNum > 0;
					// Limited entries can be bought only while limit_LastNum is above 0, and then
					// at most that many; e.g. 3 remaining gives maxNum 3.
					maxNum = _isBuy ? currModel.limit_LastNum : 1;
				}
			}
		}else{//无工会、vip、等级限制，直接判断个人限制
			if(currModel.limit_type == (int)HKShopDefine.PERSONAL_LIMIT_TYPE.UNLIMITED)
			{
				maxNum = 99;
				_isBuy = true;
			}else
			{
				_isBuy = currModel.limit_LastNum > 0;
				maxNum = _isBuy ? currModel.limit_LastNum : 1;
			}
		}

        // The Buy button and the sold-out label are shown exclusively of each other.
        m_BtnBuy.gameObject.SetActive(_isBuy);

		m_LabelBuyOver.gameObject.SetActive(!_isBuy);

        m_LabelLastNum.gameObject.SetActive(_isBuy);

        m_LabelLastNum.gameObject.SetActive(currModel.limit_type != (int)HKShopDefine.PERSONAL_LIMIT_TYPE.UNLIMITED);

        // The remaining-count text is written only for limited entries.
        if (currModel.limit_type != (int)HKShopDefine.PERSONAL_LIMIT_TYPE.UNLIMITED)
        {
            m_LabelLastNum.text = currModel.limit_LastNum.ToString();
        }
    }
	/// <summary>
	/// 时装和通用道具的样式设置
	/// </summary>
	private void SetStyle()
	{
		// Fashion suits use the fashion panel with the price block at y -127, and other items use
		// the normal panel at y -50.
		if(currModel.itemDataBase.kind == HKItemDefine.ItemKind.FashionSuit)
		{
			this.priceContainer.transform.localPosition = new Vector3(priceContainer.transform.localPosition.x, -127,0);
			this.fashionControl.SetActive(true);
			this.normalContorl.SetActive(false);

		}else
		{
			this.fashionControl.SetActive(false);
			this.normalContorl.SetActive(true);
			this.priceContainer.transform.localPosition = new Vector3(priceContainer.transform.localPosition.x, -50,0);
			//价格显示规则修改，安装策划要求   换购商店时当vip和等级不达到条件时 只显示 贡献度
			Setm_LabelGoldPriceActive ();
			// The guild price label shows only when guildPrice is positive; the price labels that
			// are in use are then moved to x 128 at their current height.
			this.m_LabelGuildMoneyPrice.gameObject.SetActive(currModel.guildPrice >0);
			//价格 居中显示
			float pricey = m_LabelGoldPrice.transform.localPosition.y;
			if (currModel.price > 0 && currModel.guildPrice > 0)
			{
				m_LabelGoldPrice.transform.localPosition = new Vector3(128, pricey, 0);
                m_LabelGuildMoneyPrice.transform.localPosition = new Vector3(128, pricey, 0);
				
			}
			else if (currModel.price > 0)
			{
				m_LabelGoldPrice.transform.localPosition = new Vector3(128, pricey, 0);
			}
			else if (currModel.guildPrice > 0)
			{
				m_LabelGuildMoneyPrice.transform.localPosition = new Vector3(128, pricey, 0);
			}
		}
	}

	private void Setm_LabelGoldPriceActive()
	{
		//个人限制已经满足条件		
		if(HKSingletonMonoBehaviour<HKShopManager>.GetInstance().VerifyShopPersonalLimit(currModel)){
			// The gold label is hidden only when the personal limit check fails and the price is
			// 0.
			this.m_LabelGoldPrice.gameObject.SetActive(true);
		}else{
			//个人限制未满足判断配置
			if(currModel.price>0){
				this.m_LabelGoldPrice.gameObject.SetActive(true);
			}else{
				this.m_LabelGoldPrice.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 改变时装套装面板选择
	/// </summary>
	private void OnToggleChange()
	{
		// Relies on UIToggle.current, so it works only inside a toggle callback or when the caller
		// sets current, as SetFashionData does.
		UIToggle _toggle = UIToggle.current;
		if(fashionEquipData[_toggle] == null)
		{
			HKDebug.LogOrange("UItoggle 对应的时装道具为空","HKDEBUG");
			return;
		}


		// The selected toggle's label gets the highlight colour and the other two get the normal
		// colour; each toggle needs a child named Label.
		UILabel _lab = _toggle.transform.FindChild("Label").GetComponent<UILabel>();
		_lab.color = new Color(0.18431373f,0.8627451f,0.8392157f);
		if(_toggle != validityToggle1)
		{
			_lab = validityToggle1.transform.FindChild("Label").GetComponent<UILabel>();
			_lab.color = new Color(0.78039217f,0.9098039f,0.9372549f);
		}
		if(_toggle != validityToggle2)
		{
			_lab = validityToggle2.transform.FindChild("Label").GetComponent<UILabel>();
			_lab.color = new Color(0.78039217f,0.9098039f,0.9372549f);
		}
		if(_toggle != validityToggle3)
		{
			_lab = validityToggle3.transform.FindChild("Label").GetComponent<UILabel>();
			_lab.color = new Color(0.78039217f,0.9098039f,0.9372549f);
		}
		// Reloads the dialog with the chosen toggle's model, using the shop type already stored.
		SetData(fashionEquipData[_toggle],HKSingletonMonoBehaviour<HKShopManager>.GetInstance().shopType);
	}

    /// <summary>
    /// 减少购买
    /// </summary>
    /// <param name="lastNum">剩余数量</param>
    public void ChangeItemByBuy(int lastNum)
    {
        // Recomputes buyability and maxNum, then clamps the chosen count again; e.g. a count of 5
        // with 2 left becomes 2.
        currModel.limit_LastNum = lastNum;
        GetIsBuy();
        ChangeNum(currBuyNum);
    }

    /// <summary>
    /// 副本背包查看时把界面切换到对话框层
    /// </summary>
    public void ShowTipInDungeon()
    {
        // GetComponentsInChildren includes this object's own transform but by default skips
        // inactive children, which keep their old layer.
        int _layer = UnityEngine.LayerMask.NameToLayer("UIDiaLog");
        Transform[] _ts = this.GetComponentsInChildren<Transform>();
        foreach (var item in _ts)
        {
            item.gameObject.layer = _layer;
        }
    }

	public void GuideProgress (HKGuideBaseData _baseData)
	{
	}

	public void GuideClear ()
	{
	}
}
