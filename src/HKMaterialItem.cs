/*
 * Displays one item slot. SetData fills the quality frame, icon, count, name and attribute text
 * from an item record, and a null record returns the slot to its empty state with the add sprite
 * showing. Stones get a stone grade frame and their property bonus. Other items get a name that
 * includes their suit name and strengthen level. Clicks arrive through NGUI's OnClick message and
 * are passed to the OnItemClick delegate. Two further methods handle a greyed-out look and a
 * delayed refresh effect.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using System.Collections.Generic;


public class HKMaterialItem : MonoBehaviour {

	/// <summary> 物品图标 /// </summary>
	public UISprite itemIco;

	/// <summary> 品质底框 /// </summary>
	public UISprite qualitySp1;

	/// <summary> 添加图标 /// </summary>
	public UISprite addSp;

	/// <summary>打造度提示(提示神炼材料使用情况) /// </summary>
	public UILabel tipLabel;

	/// <summary> 属性描述(提示强化石的加成属性) /// </summary>
	public UILabel attrLabel;

	/// <summary> 名称 /// </summary>
	public UILabel nameLabel;

	/// <summary>显示道具栏数量的label /// </summary>
	public UILabel NumUiLabel;

	/// <summary> 物品数据 /// </summary>
	[HideInInspector]
	public HKItemDataL data;

	public delegate void OnItemClickDelegate(HKMaterialItem _item );
	public OnItemClickDelegate OnItemClick;

	/// <summary>
	/// Public flag set to true by default. No method shown here reads or changes it.
	/// </summary>
	public bool isLock = true;//是否锁定的标志

	public ParticleSystem intoPar;//刷新物品特效

	/// <summary>
	/// 封装的重新刷新装备的方法
	/// </summary>
	public void RefreshData()
	{
		// Redraws the slot from its current data, for example after its num has been changed from
		// outside.
		SetData(data);
	}

	List<UIWidget> allWidget;
	List<Color> oldWidgetColors;

	/// <summary> 设置物品数据
	/// 
	///</summary>
	public void SetData(HKItemDataL _data)
	{

			// The record is stored even when it is null, so data and the displayed state stay in
			// step.
			data =_data;
			
			if(data == null)
			{
				Clear();
				return;
			}
		
		string imgName = string.Empty;
		// Stones use a separate set of grade frame images. Both lookups take the grade as a byte.
		if(data.itemModel.kind == HKItemDefine.ItemKind.Stone)
		{
            imgName= HKItemDefine.getStoneGradeImg((byte)data.itemModel.grade);
		}
		else
		{
			imgName= HKItemDefine.getGradeImg((byte)data.itemModel.grade);
		}

		//显示
		qualitySp1.gameObject.SetActive(true);
		itemIco.gameObject.SetActive(true);

		if(NumUiLabel != null)
		{
			// Items of the money kind show a formatted count from HKNumberUtil.ItemValueFormat.
			// Other items show the raw number.
			if(data.itemModel.kind == HKItemDefine.ItemKind.ItemKind_moneny)
			{
				NumUiLabel.text = HKNumberUtil.ItemValueFormat(data.num);
			}
			else
			{
				NumUiLabel.text = data.num.ToString();
			}
		}

		HKIconManager.SetImage(qualitySp1,HKAtlasDefine.COMMON_ICON, imgName,false);
		List<string> reaAtlasList = new List<string>();
		// The icon name is looked up across the item atlases and the mercenary atlases together.
		reaAtlasList.AddRange(HKAtlasDefine.ITEM_ICON);
		reaAtlasList.AddRange(HKAtlasDefine.MERCEN_ICON);
		HKIconManager.SetImage(itemIco,reaAtlasList.ToArray(), data.itemModel.icon,false);
		if(addSp != null) {addSp.gameObject.SetActive(false);}
		if(tipLabel != null) {tipLabel.text =string.Empty;}
		if(attrLabel != null) { attrLabel.gameObject.SetActive(true);}

		if(data.itemModel.kind == HKItemDefine.ItemKind.Stone)
		{


			HKPropertyType prop= HKSpritePropertyDefine.GetPropertyType(data.itemModel.stoneProperty.propertyKey);

			// Shows the stone's property name and its bonus value, for example "<property>
			// +<value>", each in its own colour.
			if(attrLabel != null) { attrLabel.text =   "[7eadb8]"+prop.keyname+"[-]"+
				"   [2fdcd6]"+"+"+ data.itemModel.stoneProperty.strValue+"[-]";}
			if(nameLabel != null){ nameLabel.text  = HKItemDefine.ColoringWidthGradeFontColor_Stone_str(data.itemModel.name_i18n,data.grade);}

		}
		else
		{

			if(nameLabel != null) 
			{
				string nameTemp = string.Empty;
				if(data.SuitModel != null) nameTemp =data.SuitModel.suit_name_i18n;
				// The suit name comes first, with no separator, and a positive strengthen level is
				// added after the name. For example, suit "X", name "Sword" and level 3 give
				// "XSword+3".
				nameTemp+= data.itemModel.name_i18n + (data.strengthenGrade>0?"+"+data.strengthenGrade:string.Empty);
				nameLabel.text  = HKItemDefine.ColoringWidthGradeFontColor_str(nameTemp,data.grade);
			}
			if(attrLabel != null)				attrLabel.text =string.Empty;
		}

	}
	
	/// <summary> 显示提示
	/// 
	///</summary>
	public void ShowTip(string _tip)
	{
		if(tipLabel != null)		tipLabel.text =_tip;
	}
	


	/// <summary> 显示加号选择
	/// 
	///</summary>
	public void ShowAddSp(bool _isEnable)
	{
		if(addSp != null) addSp.enabled =_isEnable;
	}
	
	/// <summary> 背包物品数据
	/// 
	///</summary>
	public void Clear()
	{
		// Empties the slot and shows the add sprite. Labels that are not assigned are skipped.
		data=null;
		//显示
		itemIco.gameObject.SetActive(false);
		qualitySp1.gameObject.SetActive(false);
		
		if(tipLabel != null) 		tipLabel.text =string.Empty;
		if(attrLabel != null) 
		{	
			attrLabel.text = string.Empty;
			attrLabel.gameObject.SetActive(false);
		}
		
		if(addSp != null)            addSp.gameObject.SetActive(true);
		if(nameLabel != null) 		  nameLabel.text =string.Empty;
		if(NumUiLabel != null) 		NumUiLabel.text =string.Empty;

	}
	public void ShowAttr(bool isShow)
	{
		if(attrLabel != null )
		{
			attrLabel.gameObject.SetActive(isShow);
		}
	}
	
	#region 按钮点击

	/// <summary>
	/// NGUI sends this message when the slot's collider is clicked. It does nothing if no handler
	/// is attached.
	/// </summary>
	void OnClick()
	{
		if(OnItemClick != null)
		{
			OnItemClick(this);
		}
	}
	#endregion 按钮点击


	/// <summary>
	/// 改变装备框图片
	/// </summary>
	/// <param name="isBlackAndWhite"></param>
	public void SetBlackAndWhite(bool isBlackAndWhite)
	{
		// The child widgets and their label colours are collected once, on the first call. Widgets
		// added under this object afterwards are not affected.
		if(allWidget == null)
		{
			allWidget = NGUITools.FindInChildren<UIWidget>(gameObject);
			oldWidgetColors = new List<Color>();
			for(int i = 0 ;i<allWidget.Count ;i++) oldWidgetColors.Add(allWidget[i].color);
		}
		
		// Sprites are tinted black when greyed and set back to white when not.
		Color color = (isBlackAndWhite?Color.black :Color.white );
		// Greyed labels use a mid gray (127/255 for each channel); otherwise each goes back to its
		// own color saved on the first call.
		Color color2 = new Color(127/255f,127/255f,127/255f);

		for(int i = 0 ;i<allWidget.Count ;i++)
		{
			UIWidget childWidget =allWidget[i];
			if(childWidget is UISprite)
			{
				childWidget.color = color;
			}
			else if(childWidget is UILabel)
			{
				// Colours are matched by list index, which is why both lists are built together in
				// the same loop.
				childWidget.color =(isBlackAndWhite?color2 :oldWidgetColors[i]);
			}
		}


	}
	/// <summary>
	/// 播放刷新后的特效
	/// </summary>
	public void ShowIntoPar(float _delayTime,GameObject parPrefab =null)
	{
		// Does nothing if there is neither an assigned effect nor a prefab to create one from.
		if( (intoPar == null && parPrefab == null))
		{
			return ;
		}
		vp_Timer.In(_delayTime,()=>
		            {
			if(intoPar != null || (intoPar == null&& parPrefab != null))
			{
				// On first use, the prefab is instantiated under this slot at zero offset and unit
				// scale and stored in intoPar, so later calls reuse it instead of creating another
				// copy.
				if(intoPar == null)
				{
					GameObject par= GameObject.Instantiate(parPrefab);
					par.transform.parent = transform;
					par.transform.localScale = Vector3.one;
					par.transform.localPosition = Vector3.zero;
					intoPar=par.GetComponent<ParticleSystem>();

				}
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoPar,false);
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoPar,true,true);

				HKAudio.Play("Sound_UI_Item_Punch");
			}
		});

	}

}
