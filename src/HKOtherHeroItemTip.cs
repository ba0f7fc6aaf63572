/*
 * Fills and lays out an equipment tooltip for an item that belongs to another player's hero.
 * SetData stores the hero data and the item, then calls the section builders in a fixed order.
 * Each builder places its root at the negative of totalHeight and then adds its own height, so
 * totalHeight works as a shared downward cursor and the call order sets the vertical stacking.
 * Clicks on the close button and the three mask or background widgets all go to the OnItemTipClose
 * callback. The progress bar's change event shows or hides an arrow particle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class HKOtherHeroItemTip : HKUIWindowBase
{
	public GameObject offset;
	public UIWidget hide_mask;
	public UIWidget fullScreen_HideMask;
	public UISprite drag_bg;
	public ParticleSystem arrowPar;
	
	public GameObject propertyInfo;
	public GameObject propertyLine;
	
	public GameObject priceInfo;
	public GameObject priceLine;
	
	public GameObject growupInfo;
	public GameObject growupLine;
	public GameObject growupAppendInfo;
	
	public GameObject stonesInfo;
	public GameObject stonesLine;
	public GameObject stoneAppendInfo;
	
	public GameObject runeInfo;
	public GameObject runeLine;
	
	public GameObject magicInfo;
	public GameObject magicLine;
	
	public GameObject suitInfo;
	public GameObject suitLine;
	
	public GameObject itemDescInfo;
	
	/// <summary>
	/// NGUI color tags used for conditional rows. Rows whose condition is met (a piece worn, a
	/// level reached, a tier active) open with lightColor and the others open with darkColor, and
	/// each row closes with "[-]".
	/// </summary>
	private string lightColor = "[2fdcd6]";
	private string darkColor = "[5e7479]";
	//基本信息
	public UISprite equip_icon;
	public UISprite equip_grade_icon;
	public UILabel equip_name;
	public UILabel equip_level;
	public UILabel equip_job;
	public UILabel equip_power;
	
	//物品描述
	public UILabel itemDes;
	
	// 套装描述
	public UILabel suitTitle1;
	public UILabel suitEquipLabel;
	public UILabel suitTitle2;
	
	//强化附加条件
	public UILabel growAppendKeyLabel;
	public UILabel growAppendValueLabel;
	//宝石附加条件
	public UILabel stoneAppendTitleLabel;
	public UILabel stoneAppendKeyLabel;
	public UILabel stoneAppendValueLabel;
	//套装激活条件
	public UILabel suitKeyLabel;
	public UILabel suitValueLabel;
	
	// 物品来源
	public UIButton sourceBtn;
	
	//基础属性
	public UILabel[] Property_title;
	public UILabel[] Property_value;
	
	//符文
	public UILabel runeTitleLabel;
	
	//魔化属性
	public UIGrid magic_items;
	public UILabel[] Magic_title;
	public UILabel[] Magic_value;
	
	//回收价格
	public UILabel equip_price;
	public UISprite equip_priceSprite;
	
	//强化等级
	public UIProgressBar properessBar;
	public UILabel currStreng_Level;
	
	public GameObject closeBtn_left;
	
	public GameObject[] stones;
	
	
	//当前显示的数据-------------------------------
	[HideInInspector]
	public HKItemDataL data;
	
	//关闭回调----
	public delegate void OnItemTipCloseDelegate();
	/// <summary>
	/// Every close click goes through this delegate. If nothing is assigned, the clicks do nothing,
	/// because this component never hides itself.
	/// </summary>
	public OnItemTipCloseDelegate OnItemTipClose;
	
	/// <summary>
	/// Set by SetData and allowed to be null. When it is null, the suit piece lookup is an empty
	/// dictionary, so every piece and tier is dark, and the strengthen bonus block is hidden.
	/// </summary>
	private HKOtherHeroInfoData playerData;
	/// <summary>
	/// Running vertical offset in pixels, growing downward. SetData resets it to 0 before laying
	/// out. Each section reads it to place its root at -totalHeight, then adds its own height and a
	/// 40 pixel gap after its divider line.
	/// </summary>
	public float totalHeight = 0f;
	
	/// <summary>
	/// Handlers are attached once for the component's lifetime, not per SetData. Four different
	/// widgets share the same close handler.
	/// </summary>
	void Awake()
	{
		UIEventListener.Get(closeBtn_left).onClick += this.OnCloseBtnClick;
		UIEventListener.Get(hide_mask.gameObject).onClick += this.OnCloseBtnClick;
		UIEventListener.Get(fullScreen_HideMask.gameObject).onClick += this.OnCloseBtnClick;
		UIEventListener.Get(drag_bg.gameObject).onClick += this.OnCloseBtnClick;
		EventDelegate.Add (sourceBtn.onClick, OnBtnClick);
		EventDelegate.Add (properessBar.onChange, OnSliderChange);
	}
	
	public override void OnClose ()
	{
		base.OnClose ();
		// Hides the full-screen mask when the window closes. It stays hidden until
		// ShowFullScreenMask(true) is called again.
		ShowFullScreenMask (false);
	}
	
	private void OnSliderChange()
	{
		// The arrow is active while the bar value is below 0.98 and hidden from there up. For
		// example, 0.5 shows it and 0.99 hides it.
		UIProgressBar perBar = UIProgressBar.current;
		arrowPar.gameObject.SetActive(perBar.value < 0.98f);
	}
	
	private void OnBtnClick()
	{
		UIButton btn = UIButton.current;
		// Only the source button is handled. Any other button that reports through this handler is
		// ignored.
		if (btn == sourceBtn)
		{
			// 打开物品来源弹窗
			GameObject win_go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemFromWindow, false);
			HKUIItemFromWindow win = win_go.GetComponent<HKUIItemFromWindow>();
			win.Init(data.itemModel, HKUIDefine.WindowType.OtherHeroDetailInfo, HKUIItemFromWindow.FromType.Normal);
			// The source popup is opened with this tooltip's window type and placed at a fixed
			// local offset of 427, 20.
			win.offset.localPosition = new Vector3(427f, 20f, 0f);
		}
		return;
	}
	
	
	public void ShowFullScreenMask(bool _isShow)
	{
		fullScreen_HideMask.gameObject.SetActive(_isShow);
	}
	
	private void OnCloseBtnClick(GameObject go)
	{
		if (OnItemTipClose != null)
		{
			OnItemTipClose.Invoke();
		}
	}
	
	private void OnEnable() 
	{
		// Clears the item on every enable, so SetData must be called after the tooltip is shown
		// again.
		data = null;
	}

	//-----------------------UI方法-------------------------------------
	public void SetData(HKOtherHeroInfoData _playerData, HKItemDataL _data) 
	{
		playerData = _playerData;
		data = _data;
		// When the item is null or not equipment, SetData returns after storing the fields. No
		// widget is touched and totalHeight keeps its old value.
		if (data == null)
			return;
		if (!HKItemDefine.IsEquip(data.itemModel))
			return;
		totalHeight = 0f;
		// The order of the calls below is the top-to-bottom order on screen: base info,
		// attributes, rune, price, strengthen, gems, magic, suit. Moving a call moves its section,
		// because each one starts where the previous one left totalHeight.
		SetBaseInfo();
		ShowAttrInfo();
		ShowRuneInfo();
		ShowPrice();
		ShowGrowupInfo();
		ShowStoneInfo();
		ShowMagicInfo();
		ShowSuitInfo();
		
		// The description starts where the last section left the cursor. An empty model
		// description falls back to the built-in placeholder text.
		itemDescInfo.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		itemDes.text = "[7eadb8]"+(string.IsNullOrEmpty(data.itemModel.des_i18n) ? "物品暂无相关描述[-]" : data.itemModel.des_i18n)+"[-]";
		
		HKAccessWayModelData accessItem = HKSingletonMonoBehaviour<HKAccessWayDataManager>.GetInstance().GetItemFromInfo(data.itemModelId);
		// Puts the source button 40 pixels below the bottom of the description, at y =
		// -(|description y| + description height + 40). For example, a description at -600 with
		// height 60 gives -700.
		sourceBtn.transform.localPosition = new Vector3(sourceBtn.transform.localPosition.x, (Mathf.Abs(itemDes.transform.localPosition.y) + itemDes.height + 40f) * -1f, 0f);
		// The button is shown only when access-way data exists for this item model id.
		sourceBtn.gameObject.SetActive(accessItem != null);
		
		// Sets the bar to 0.002 and, 0.1 seconds later through DelayExecute, back to 0. Both
		// values are below the 0.98 threshold used by OnSliderChange.
		properessBar.value = 0.002f;
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.1f, () => {
			properessBar.value = 0f;
		});
	}
	
	/// <summary>
	/// Writes the header: the name, the level and job labels, the grade and item icons, and the
	/// power. None of these change totalHeight.
	/// </summary>
	private void SetBaseInfo()
	{
		//名称颜色设置白色
		equip_name.color = Color.white;
		string suitName = string.Empty;
		if (data.SuitModel != null) 
		{
			suitName = data.SuitModel.suit_name_i18n;
		}
		
		// The name is the suit name, then the item name, then " +N" when the strengthen grade is
		// above 0, all colored by grade. For example, suit "A", item "Blade" and grade 5 give
		// "ABlade +5". With no suit model and grade 0 it is just "Blade".
		equip_name.text = HKItemDefine.ColoringWidthGradeFontColor_str(suitName + data.itemModel.name_i18n + (data.strengthenGrade > 0 ? " +" + data.strengthenGrade : string.Empty), data.grade);
			
		equip_level.text = string.Format("[7eadb8]Lv.[-][c7e8ef]{0}[-]", data.itemModel.grade_limit);
		equip_job.text = "【"+HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)data.itemModel.occupation_limit)+"】";
		
		// The level label's x is the name's x plus the name width plus 24, and the job label is
		// chained after the level label the same way. This must run after the texts are set,
		// because the widths depend on them.
		equip_level.transform.localPosition = new Vector3(equip_name.transform.localPosition.x + equip_name.width + 24f, equip_level.transform.localPosition.y, 0f);
		equip_job.transform.localPosition = new Vector3(equip_level.transform.localPosition.x + equip_level.width + 24f, equip_job.transform.localPosition.y, 0f);
		
		string gradeString = HKItemDefine.getGradeImg(data.grade);
		HKIconManager.SetImage(equip_grade_icon, HKAtlasDefine.COMMON_ICON, gradeString, false);
		HKIconManager.SetImage(equip_icon, HKAtlasDefine.ITEM_ICON, data.itemModel.icon, false);
		equip_power.text = string.Format("{0}", data.itemModel.power);
	}
	
	/// <summary>
	/// The price block takes 16 pixels of top padding and a 56 pixel row before its divider, then a
	/// 40 pixel gap: 112 pixels in total. A resource value of 1 selects the honor icon, and any
	/// other value selects the gold icon.
	/// </summary>
	private void ShowPrice() {
		totalHeight += 16;
		priceInfo.transform.localPosition = new Vector3(0f ,totalHeight * -1f ,0f);
		
		equip_price.text = data.itemModel.sale_price.ToString();
		string iconString = data.itemModel.resource == 1 ? CommonTools.GetIconByType(HKTreaSureDefine.TreaSureType.Honor) : CommonTools.GetIconByType(HKTreaSureDefine.TreaSureType.Gold);
		HKIconManager.SetImage(equip_priceSprite, HKAtlasDefine.COMMON_ICON, iconString, false);
		
		totalHeight += 56;
		priceLine.transform.localPosition = new Vector3(0f ,totalHeight * -1f ,0f);
		totalHeight += 40f;
	}
	
	//10. 套装信息
	private void ShowSuitInfo() {
		// A suit id of 0 hides both the suit block and its divider and adds no height.
		if (data.SuitId == 0)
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
		suitInfo.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		suitTitle1.gameObject.SetActive(true);
		suitTitle2.gameObject.SetActive(true);
		suitEquipLabel.gameObject.SetActive(true);
		suitKeyLabel.gameObject.SetActive(true);
		suitValueLabel.gameObject.SetActive(true);
		
		// The dictionary of suit pieces worn is keyed by equipment position. Its Count is the
		// worn-piece total that every tier below is compared against.
		var dict = playerData == null ? new Dictionary<int, HKItemDataL>() : playerData.GetSuitEquipInBody(data.itemModel.item_suit_group, data.SuitId);
		List<HKItemDataBase> itemList = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetSuitEquips(data.itemModel.item_suit_group);
		//背包中的套装位置顺序错乱，重新排序显示。描述：武器、左戒、项链、衣服、右戒、头盔、裤子、鞋子
		itemList = itemList.OrderBy(l => l.equipment_position).ToList();
		
		bool isItemDataEquiped = false;      // 当前UI显示的物品是否已经装备在身上
		isItemDataEquiped = HKItemDefine.IsInBody(data.postion);      // 包裹中的物品：postiion=0
		
		// At most 8 suit pieces are listed, in equipment-position order. A piece is lit when the
		// hero wears an item in that piece's position.
		for (int i = 0, count = itemList.Count > 8 ? 8 : itemList.Count; i < count; ++i) 
		{
			if (dict.ContainsKey(itemList[i].equipment_position))
			{
				suitEquipLabel.text += lightColor + itemList[i].name_i18n + "[-]\n";
			}
			else 
			{
				suitEquipLabel.text += darkColor + itemList[i].name_i18n + "[-]\n";
			}
		}
		
		// The four tiers are built the same way. Each description is split on '#': the first part
		// goes to the key label and the second part, if present, to the value label with a fixed
		// "(2/8)" through "(8/8)" suffix. Those suffixes are literal text and do not read the
		// pro_act_num thresholds.
		if (data.SuitModel != null)
		{
			suitTitle1.text = "[c7e8ef]" + data.SuitModel.suit_name_i18n + "[-]";
			suitTitle2.text = "[c7e8ef]套装属性[-]";
			string[] propertyArray = data.SuitPropertyModel1.pro_desc_i18n.Split('#');
			// A tier is lit when the worn count reaches its threshold. For example, with 4 pieces
			// worn and thresholds 2, 4, 6 and 8, the first two tiers are light and the last two
			// are dark.
			suitKeyLabel.text += dict.Count >= data.SuitModel.pro_act_num_one ? lightColor : darkColor;
			suitKeyLabel.text += propertyArray[0] + "[-]\n";
			suitValueLabel.text += dict.Count >= data.SuitModel.pro_act_num_one ? lightColor : darkColor;
			//避免在属性后面多出逗号
			if (propertyArray.Length == 2) 
			{
				suitValueLabel.text += propertyArray[1] + " (2/8)\n";
			}
			else 
			{
				suitValueLabel.text += " (2/8)\n";
			}
			
			propertyArray = data.SuitPropertyModel2.pro_desc_i18n.Split('#');
			suitKeyLabel.text += dict.Count >= data.SuitModel.pro_act_num_two ? lightColor : darkColor;
			suitKeyLabel.text += propertyArray[0] + "[-]\n";
			suitValueLabel.text += dict.Count >= data.SuitModel.pro_act_num_two ? lightColor : darkColor;
			//避免在属性后面多出逗号
			if (propertyArray.Length == 2) 
			{
				suitValueLabel.text += propertyArray[1] + " (4/8)[-]\n";
			}
			else
			{
				suitValueLabel.text += " (4/8)[-]\n";
			}
			
			propertyArray = data.SuitPropertyModel3.pro_desc_i18n.Split('#');
			suitKeyLabel.text += dict.Count >= data.SuitModel.pro_act_num_three ? lightColor : darkColor;
			suitKeyLabel.text += propertyArray[0] + "[-]\n";
			suitValueLabel.text += dict.Count >= data.SuitModel.pro_act_num_three ? lightColor : darkColor;
			//避免在属性后面多出逗号
			if (propertyArray.Length == 2) 
			{
				suitValueLabel.text += propertyArray[1] + " (6/8)[-]\n";
			}
			else 
			{
				suitValueLabel.text += " (6/8)[-]\n";
			}
			
			propertyArray = data.SuitPropertyModel4.pro_desc_i18n.Split('#');
			suitKeyLabel.text += dict.Count >= data.SuitModel.pro_act_num_four ? lightColor : darkColor;
			suitKeyLabel.text += propertyArray[0] + "[-]\n";
			suitValueLabel.text += dict.Count >= data.SuitModel.pro_act_num_four ? lightColor : darkColor;
			//避免在属性后面多出逗号
			if (propertyArray.Length == 2) 
			{
				suitValueLabel.text += propertyArray[1] + " (8/8)[-]\n";
			}
			else 
			{
				suitValueLabel.text += " (8/8)[-]\n";
			}
		}

		// The section height is the value label's downward offset inside the suit block plus its
		// height, minus 20.
		totalHeight += suitValueLabel.transform.localPosition.y * -1f + suitValueLabel.height - 20f;
		suitLine.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		totalHeight += 40;
	}
	
	// 强化信息
	private void ShowGrowupInfo() {
		// The strengthen block takes 18 pixels of padding and a 56 pixel header row. The optional
		// bonus list can add more, and then come the divider and a 40 pixel gap.
		totalHeight += 18;
		growupInfo.transform.localPosition = new Vector3(0f ,totalHeight * -1f ,0f);
		currStreng_Level.text = string.Format("[7eadb8]Lv.[-][c7e8ef]{0}[-]", data.strengthenGrade);
		
		totalHeight += 56;
		// Fashion suits have no strengthen bonus block, so the section only takes its header height
		// before the divider.
		if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit) {
			growupAppendInfo.SetActive(false);
		} else
		{
			ShowGrowAppendInfo();
		}
		growupLine.transform.localPosition = new Vector3(0f ,totalHeight * -1f ,0f);
		totalHeight += 40f;
	}
	
	private void ShowGrowAppendInfo()
	{
		// List type 1 holds the strengthen bonus rows for this model. With no rows, or with no
		// hero data to compare against, the block is hidden, an error is logged and no height is
		// added.
		List<HKTableStrengthenItem> growList = HKSingletonMonoBehaviour<HKStrengthenModelDataManager>.GetInstance().GetModelList(1, data.itemModelId);
		if (growList == null || growList.Count == 0 || playerData == null) 
		{
			growupAppendInfo.SetActive(false);
			HKDebug.Error(data.itemModelId + "_没有找到强化附加属性", "HKDEBUG");
			return;
		}
		growupAppendInfo.SetActive(true);
		
		totalHeight += 18;
		
		growupAppendInfo.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		
		growAppendKeyLabel.text = string.Empty;
		growAppendValueLabel.text = string.Empty;
		
		// Every bonus row is compared with this single level from the hero. For example, a level
		// of 10 against rows needing 5, 10 and 15 lights the first two rows.
		int maxStrenLevel = playerData.GetBodyEquipStrengthenLevel_Min();
		for (int i = 0; i < growList.Count; ++i) 
		{
			HKTableStrengthenItem strengthenAddItem = growList[i];
			HKPropertyType propType = HKSpritePropertyDefine.GetPropertyType(strengthenAddItem.property_id);
			
			growAppendKeyLabel.text += strengthenAddItem.level_limit <= maxStrenLevel ? lightColor : darkColor;
			growAppendKeyLabel.text += propType.keyname + "增加 " + strengthenAddItem.value + "[-]\n";
			
			growAppendValueLabel.text += strengthenAddItem.level_limit <= maxStrenLevel ? lightColor : darkColor;
			growAppendValueLabel.text += string.Format("(8件装备强化到{0}激活)", strengthenAddItem.level_limit) + "\n";
		}
		// Advances by the height of the filled value label plus 40.
		totalHeight += growAppendValueLabel.height + 40;
	}
	
	// 10.符文信息
	private void ShowRuneInfo() {
		// A rune id of 0, or a rune id with no model found, hides the rune block and its divider
		// and adds no height.
		if (data.runeId == 0) {
			runeLine.gameObject.SetActive(false);
			runeInfo.gameObject.SetActive(false);
			return;
		}
		
		ItemRuneRandom runeDataModel = HKSingletonMonoBehaviour<HKItemRunneRandomDataManager>.GetInstance().GetItemRuneRandomDataById(data.runeId);
		if (runeDataModel == null) {
			runeLine.gameObject.SetActive(false);
			runeInfo.gameObject.SetActive(false);
			return;
		}
		runeLine.gameObject.SetActive(true);
		runeInfo.gameObject.SetActive(true);
		runeInfo.transform.localPosition = new Vector3(0f ,totalHeight * -1f ,0f);
		
		HKSpellDataBase spellData = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(runeDataModel.skill_id);
		HKBuffData buffData = HKSingletonMonoBehaviour<HKBuffDataManager>.GetInstance().GetBuffDataById(runeDataModel.buff_id, data.runeLevel);
		// The rune model's description is used as the format string. {0} is the skill name, {1} is
		// the rune level and {2} is the buff name, each wrapped in the highlight color. A second
		// line adds the buff name and its description.
		runeTitleLabel.text = string.Format("[7eadb8]" + runeDataModel.des_i18n, "[c7e8ef]" + spellData.skill_name_i18n + "[-]", "[c7e8ef]" + data.runeLevel + "[-]", "[c7e8ef]" + buffData.name_i18n + "[-]");
		runeTitleLabel.text += "\n[c7e8ef]" + buffData.name_i18n + "[-]:" + buffData.buff_des_i18n + "[-]";
		// Adds the label height plus 40 up to the divider, then another 40 below it.
		totalHeight += runeTitleLabel.height + 40;
		runeLine.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		totalHeight += 40f;
	}
	
	// 11. 基础属性列表
	private void ShowAttrInfo() {
		// Fills the paired title and value labels from the merged properties, in the dictionary's
		// enumeration order. Label slots past the property count are blanked, and properties past
		// the slot count are not shown.
		Dictionary<int, HKProperty> attrDict = new Dictionary<int, HKProperty>();
		GetBaseAttr(ref attrDict);
		HKPropertyType propType;
		List<int> keyList = new List<int>();
		foreach (int key in attrDict.Keys) {
			keyList.Add(key);
		}
		
		for (int i = 0; i < Property_title.Length; ++i) {
			if (i < keyList.Count) {
				propType = HKSpritePropertyDefine.GetPropertyType(keyList[i]);
				Property_title[i].text = propType.keyname;
				Property_value[i].text = attrDict[keyList[i]].strValue;
				// Property keys 500 through 507 get a "%" appended to their displayed value.
				switch (attrDict[keyList[i]].propertyKey) {
					case 500:
					case 501:
					case 502:
					case 503:
					case 504:
					case 505:
					case 506:
					case 507:
						Property_value[i].text += "%";
						break;
				}
			} else {
				Property_title[i].text = string.Empty;
				Property_value[i].text = string.Empty;
			}
		}
		
		// Height depends on the property count: 0 adds nothing, 1 to 2 add 70, 3 to 4 add 118, and
		// 5 or more add 166. That is a step of 48 for each further pair of properties.
		if (keyList.Count < 1) {
		} else if (keyList.Count < 3) {
			totalHeight += 70f;
		} else if (keyList.Count < 5) {
			totalHeight += 118f;
		} else {
			totalHeight += 166f;
		}
		
		propertyLine.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		totalHeight += 40f;
	}
	
	/// <summary>
	/// Merges the strengthen properties by key and sums the int, float and long parts. The first
	/// occurrence of a key is copied into a new HKProperty, so the sums go into the copy and not
	/// into the item's list.
	/// </summary>
	private Dictionary<int, HKProperty> GetGrowupAttr() {
		Dictionary<int, HKProperty> attrDict = new Dictionary<int, HKProperty>();
		if (data.strengthenAddProperty != null) {
			HKProperty attr;
			for (int i = 0; i < data.strengthenAddProperty.Count; ++i) {
				attr = new HKProperty();
				attr.propertyKey = data.strengthenAddProperty[i].propertyKey;
				attr.int_value = data.strengthenAddProperty[i].int_value;
				attr.float_value = data.strengthenAddProperty[i].float_value;
				attr.long_value = data.strengthenAddProperty[i].long_value;
				
				if(attrDict.ContainsKey(attr.propertyKey)) {
					attrDict[attr.propertyKey].int_value += attr.int_value;
					attrDict[attr.propertyKey].float_value += attr.float_value;
					attrDict[attr.propertyKey].long_value += attr.long_value;
				} else {
					attrDict.Add(attr.propertyKey, attr);
				}
			}
		}
		return attrDict;
	}
	
	/// <summary>
	/// Sums the item's base properties and then its model's fashion properties into one entry per
	/// key. For example, 100 of a key in the base list and 20 in the fashion list give one entry of
	/// 120. New objects are created for the first occurrence of a key, so the source lists are not
	/// changed.
	/// </summary>
	private void GetBaseAttr(ref Dictionary<int, HKProperty> _attrDict) {
		HKProperty tempProperty;
		HKProperty attr;
		
		if (data.baseProperty != null) {
			for (int i = 0; i < data.baseProperty.Count; ++i) {
				tempProperty = data.baseProperty[i];
				
				if(_attrDict.ContainsKey(tempProperty.propertyKey)) {
					_attrDict[tempProperty.propertyKey].int_value += tempProperty.int_value;
					_attrDict[tempProperty.propertyKey].float_value += tempProperty.float_value;
					_attrDict[tempProperty.propertyKey].long_value += tempProperty.long_value;
				} else {
					attr = new HKProperty();
					attr.propertyKey = tempProperty.propertyKey;
					attr.int_value = tempProperty.int_value;
					attr.float_value = tempProperty.float_value;
					attr.long_value = tempProperty.long_value;
					
					_attrDict.Add(tempProperty.propertyKey, attr);
				}
			}
		}
		
		if (data.itemModel.fashionProperty != null) {
			for (int i = 0; i < data.itemModel.fashionProperty.Count; ++i) {
				tempProperty = data.itemModel.fashionProperty[i];
				
				if(_attrDict.ContainsKey(tempProperty.propertyKey)) {
					_attrDict[tempProperty.propertyKey].int_value += tempProperty.int_value;
					_attrDict[tempProperty.propertyKey].float_value += tempProperty.float_value;
					_attrDict[tempProperty.propertyKey].long_value += tempProperty.long_value;
				} else {
					attr = new HKProperty();
					attr.propertyKey = tempProperty.propertyKey;
					attr.int_value = tempProperty.int_value;
					attr.float_value = tempProperty.float_value;
					attr.long_value = tempProperty.long_value;
					
					_attrDict.Add(tempProperty.propertyKey, attr);
				}
			}
		}
	}
	
	// 12. 宝石信息
	private void ShowStoneInfo(){
		// Each slot object must have children named baosi_property, baosi_value, baosi_type and
		// baoshi_icon. A slot index below StoneIds.Length is socketable: an id of 0 shows the
		// empty text, and any other id shows that stone's icon, name and property. Higher indexes
		// show the locked text.
		stonesInfo.transform.localPosition = new Vector3(0f ,totalHeight * -1f ,0f);
		UnityEngine.Transform childTrans;
		UILabel stoneName;
		UILabel stonProValue;
		UISprite stoneIconSprite;
		UILabel stoneProType;
		for(int i = 0; i < stones.Length; ++i){
			childTrans = stones[i].transform.FindChild("baosi_property");
			stoneName = childTrans.GetComponent<UILabel>();
			childTrans = stones[i].transform.FindChild("baosi_value");
			stonProValue = childTrans.GetComponent<UILabel>();
			childTrans = stones[i].transform.FindChild("baosi_type");
			stoneProType = childTrans.GetComponent<UILabel>();
			childTrans = stones[i].transform.FindChild("baoshi_icon");
			stoneIconSprite = childTrans.GetComponent<UISprite>();
			if (i < data.StoneIds.Length){ // 可镶嵌
				int stoneID = data.StoneIds[i];
				if (stoneID == 0){
					stoneName.gameObject.SetActive(true);
					stoneName.text = "[7eadb8]暂无镶嵌[-]";
					stonProValue.gameObject.SetActive(false);
					stoneProType.gameObject.SetActive(false);
					stoneIconSprite.gameObject.SetActive(false);
				} else {
					HKItemDataBase _itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(stoneID);
					stoneIconSprite.gameObject.SetActive(true);
					HKIconManager.SetImage(stoneIconSprite, HKAtlasDefine.ITEM_ICON, _itemData.icon, false);
					stoneName.gameObject.SetActive(true);
					stoneName.text = "[" + HKItemDefine.getGradeFontColor_Stone_Str((byte)_itemData.grade) +"]" + _itemData.name_i18n + "[-]";
					
					HKPropertyType propType = HKSpritePropertyDefine.GetPropertyType(_itemData.stoneProperty.propertyKey);
					stoneProType.gameObject.SetActive(true);
					stoneProType.text = "[7eadb8]" + propType.keyname + "[-]";
					stonProValue.gameObject.SetActive(true);
					stonProValue.text = "+" + _itemData.stoneProperty.strValue;
				}
			} else {
				stoneName.gameObject.SetActive(true);
				stoneName.text = "[7eadb8]尚未解锁[-]";
				stoneIconSprite.gameObject.SetActive(false);
				stoneProType.gameObject.SetActive(false);
				stonProValue.gameObject.SetActive(false);
			}
		}
	
		// The gem slot area takes a fixed 306 pixels. The title row below it adds 40 more.
		totalHeight += 306f; // 宝石host高度
		
		stoneAppendTitleLabel.transform.localPosition = new Vector3(stoneAppendTitleLabel.transform.localPosition.x, totalHeight * -1f, 0f);
		totalHeight += 40f;
		// Fashion suits get no gem bonus area: the 40 added for the title row is taken back, so the
		// divider sits right under the gem slots.
		if (data.itemModel.kind == HKItemDefine.ItemKind.FashionSuit) {
			totalHeight -= 40f;
			stoneAppendTitleLabel.text = string.Empty;
			stoneAppendInfo.SetActive(false);
		}
		else if (data.itemModel.grade_limit < 20)
		{
			stoneAppendTitleLabel.text = "[2fdcd6]20级以上装备镶嵌宝石会激活附加属性[-]";
			stoneAppendInfo.SetActive(false);
		}
		else {
			ShowStoneAppendInfo();
		}
		
		
		stonesLine.transform.localPosition = new Vector3(0f ,totalHeight * -1f ,0f);
		totalHeight += 40f;
	}
	
	
	private void ShowStoneAppendInfo()
	{
		// List type 2 holds the gem bonus rows for this model. If none exist, the block is hidden,
		// an error is logged and no height is added beyond the title row.
		List<HKTableStrengthenItem> stoneList = HKSingletonMonoBehaviour<HKStrengthenModelDataManager>.GetInstance().GetModelList(2, data.itemModelId);
		if (stoneList == null || stoneList.Count == 0) 
		{
			stoneAppendInfo.SetActive(false);
			HKDebug.Error(data.itemModelId + "_没有找到对应的宝石附加属性", "HKDEBUG");
			return;
		}
		stoneAppendInfo.SetActive(true);
		stoneAppendInfo.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		// A gem level of 0 selects the "no gems yet" title. A row is lit when the gem level is at
		// least its level_limit.
		int equipGemLevel = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetEquipGemLevel(data);
		if (equipGemLevel == 0)
		{

			stoneAppendTitleLabel.text = string.Format("[2fdcd6]附加属性[f24864](尚未镶嵌任何宝石)[-][-]");
		}
		else
		{
			stoneAppendTitleLabel.text = string.Format("[2fdcd6]附加属性[f24864](当前宝石等级和{0})[-][-]", equipGemLevel);
		}
		
		
		stoneAppendKeyLabel.text = string.Empty;
		stoneAppendValueLabel.text = string.Empty;
		
		for (int i = 0; i < stoneList.Count; ++i) 
		{
			HKTableStrengthenItem stoneAddItem = stoneList[i];
			HKPropertyType propType = HKSpritePropertyDefine.GetPropertyType(stoneAddItem.property_id);
			
			stoneAppendKeyLabel.text += equipGemLevel >= stoneAddItem.level_limit ? lightColor : darkColor;
			stoneAppendKeyLabel.text += propType.keyname + "增加 " + stoneAddItem.value + "[-]\n";
			
			stoneAppendValueLabel.text += equipGemLevel >= stoneAddItem.level_limit ? lightColor : darkColor;
			stoneAppendValueLabel.text += string.Format("(镶嵌宝石等级和满{0}激活)", stoneAddItem.level_limit) + "\n";
		}
		// Unlike the strengthen list, only 10 pixels are added after the label height.
		totalHeight += stoneAppendValueLabel.height + 10;
	}
	
	private void ShowMagicInfo() {
		// An empty magic list hides the block and its divider and adds no height. The list itself
		// must not be null.
		if (data.magicElementList.Count > 0) {
			magicInfo.gameObject.SetActive(true);
			magicLine.gameObject.SetActive(true);
		} else {
			magicInfo.gameObject.SetActive(false);
			magicLine.gameObject.SetActive(false);
			return;
		}
		magicInfo.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		
		HKProperty prop;
		HKPropertyType propType;
		for (int i = 0; i < Magic_title.Length; ++i) {
			if (i < data.magicElementList.Count) {
				// Rows beyond the list are hidden through their parent object. For shown rows, the
				// value is parsed with double.Parse to choose the quality color for both labels,
				// so strValue must be numeric or the parse throws.
				Magic_value[i].transform.parent.gameObject.SetActive(true);
				prop = data.magicElementList[i];
				propType = HKSpritePropertyDefine.GetPropertyType(prop.propertyKey);
				
				Magic_title[i].text = propType.keyname;
				Magic_value[i].text = prop.strValue;
				Color qualityColor = HKItemDefine.GetMagicQuality(data.itemModel.grade_limit, prop.propertyKey, double.Parse(prop.strValue));
				Magic_value[i].color = qualityColor;
				Magic_title[i].color = qualityColor;
			} else {
				Magic_value[i].transform.parent.gameObject.SetActive(false);
			}
			magic_items.Reposition();
		}
		// Each magic entry adds 64 pixels. For example, 3 entries add 192 before the divider and
		// its 40 pixel gap.
		totalHeight += (64 *data.magicElementList.Count);
		magicLine.transform.localPosition = new Vector3(0f, totalHeight * -1f, 0f);
		totalHeight += 40f;
	}
}
