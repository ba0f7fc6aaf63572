/*
 * Drives the suit-refining panel: the player picks a piece of equipment into the main slot and
 * spends a fixed material item, shown in the second slot, to refine it. Init wires the clicks and
 * fills the material slot once. SetMainEquip fills the suit-property and cost labels, and
 * ClearData resets them. The start button sends the request. Refresh then handles the reply for
 * the same item: it plays a timed chain of effects, where a particle follows a Bezier path from
 * the material slot to the main slot. After that it reloads the equipment. The showPar flag blocks
 * the close button until that chain ends.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Collections.Generic;


public class HKMakeSuit : MonoBehaviour {

	/// <summary> 游戏窗口 /// </summary>
	HKForgeWindow baseParent;

	/// <summary> 主物品框 /// </summary>
	public HKMaterialItem mainItem;

	/// <summary> 材料物品框 /// </summary>
	public HKMaterialItem materialItem;
	/// <summary> 开始按钮 /// </summary>
	public UIButton startBtn;

	/// <summary> 关闭按钮 /// </summary>
	public UIButton closeBtn;

	/// <summary> 套装标题 /// </summary>
	public UILabel suitTitleLabel;

	/// <summary> 套装属性名称 /// </summary>
	public UILabel suitKeyLabel;

	/// <summary> 底部提示 /// </summary>
	public UILabel tipLabel;

	/// <summary> 套装属性名称 /// </summary>
	public UILabel suitValueLabel;

	/// <summary> 装备特效 /// </summary>
	public ParticleSystem mainEquipPar;

	/// <summary> 消耗显示文本 /// </summary>
	public UILabel expendLabel;

	/// <summary> 调整贝塞尔曲线的点 /// </summary>
	public UISprite pointSp1,pointSp2;

	/// <summary> 贝塞尔曲线延时时间 /// </summary>
	public float delayShowDot = 1f;


	/// <summary> 贝塞尔曲线的点特效 /// </summary>
	public ParticleSystem dotPar;

	/// <summary> 物品闪烁特效 /// </summary>
	public ParticleSystem materialPar;

	/// <summary> 物品刷新成功特效 /// </summary>
	public ParticleSystem materialIntoPar;

	/// <summary> 装备成长特效 /// </summary>
	public ParticleSystem growupEquipPar;

	/// <summary>特效持续时间 /// </summary>
	public float dotDuration = 0.5f;
	/// <summary>贝塞尔的点，略过的特效路径集合 /// </summary>
	List<Vector3> dotPathList = new List<Vector3>();

	/// <summary>播放的特效序列集合 /// </summary>
	List<int> dotIndexList =new List<int>();

	/// <summary> 播放材料点火后成功特效的标志 /// </summary>
	bool showDotPar;

	/// <summary> 播放强化特效的标志 /// </summary>
	bool showPar;
	/// <summary>
	/// Set on the first Init so that later calls do not add the click handlers a second time.
	/// </summary>
	bool isInit =false;
	
	/// <summary> 初始化
	/// 
	///</summary>
	public void Init(HKForgeWindow _baseParent)
	{
		if(isInit)return;
		isInit = true;
		baseParent =_baseParent;
		UIEventListener.Get(mainItem.gameObject).onClick += OnMainItemClick;
		mainItem.SetData(null);
		materialItem.SetData(null);
		materialItem.OnItemClick +=OnMaterialItemClick;

		dotPar.transform.localPosition =mainItem.transform.localPosition;

		//点击开始按钮
		EventDelegate.Add(startBtn.onClick,OnBtnClick);
		//点击关闭按钮
		EventDelegate.Add(closeBtn.onClick,OnBtnClick);

		//材料栏默认显示神练石
		HKItemDataBase itemBase= HKSingletonMonoBehaviour< HKItemDataManager>.GetInstance().GetItemDataById(9449);
		// Builds a display-only record for item id 9449 so the slot shows its icon and grade
		// before any equipment is chosen. Its num is filled in later by SetMainEquip and Refresh.
		HKItemDataL itemDataL = new HKItemDataL();
		itemDataL.itemModelId = itemBase.id;
		itemDataL.itemModel = itemBase;
		itemDataL.grade = (byte)itemDataL.itemModel.grade;
		materialItem.data = itemDataL;
		// The percentage is the game parameter times 100, so a value of 0.5 shows as 50.
		tipLabel.text = string.Format("提示：神练此装备消耗的所有天堂之心，在此装备强化吞噬时，会{0}%返还,请放心神练。",HKGameParam.suitRefine_percentage*100f);
	}

	void Update()
	{
		// While showDotPar is set and dotIndexList has entries, each frame moves dotPar along the
		// precomputed path, taking the first point and removing it from the list.
		if(showDotPar && dotIndexList.Count >0)
		{
			for(int i = 0 ; i<dotIndexList.Count;i++)//播放特效
			{
				if(dotPathList.Count == 0)
				{
					HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotPar,false);
					i--;
				}
				else
				{
					dotPar.transform.localPosition = dotPathList[0];
					dotPathList.RemoveAt(0);
				}
			}
		}
	}

	#region 主物品选中相关
	void OnMainItemClick()
	{
	}

	/// <summary>
	/// With the slot empty, this checks that the role owns items of type 10 and then broadcasts
	/// event 1066 to open the picker. With the slot filled, a click deselects the item and empties
	/// the slot.
	/// </summary>
	void OnMainItemClick(GameObject go)
	{
		if(mainItem.data == null)
		{
			List<HKItemDataL >itemList =HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByType(10);
			if(itemList == null || itemList.Count == 0)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("尚未获得任何装备",false);
				return ;
			}
			HKEventSystem.getInstance().broadcastEvent(1066,HKPackDefine.Style.MakeSuit);
		}
		else
		{
			mainItem.data.isSelected = false;
			SetMainEquip(null,false);
		}
	}

	#endregion 主物品选中相关

	#region 刷新装备
	/// <summary> 刷新装备
	/// 
	///</summary>
	public void Refresh(HKItemDataL _itemData)
	{
		// Ignores replies that do not match the equipment now in the main slot, comparing both its
		// position and its model id.
		if(mainItem.data == null || _itemData == null || mainItem.data.postion != _itemData.postion ||mainItem.data.itemModelId != _itemData.itemModelId)
		{
			return ;
		}
		startBtn.gameObject.SetActive(false);

		//关闭延迟协程
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().closeWaittingWindow();

		ShowSucceedEffect();///播放点火后，刷新出神练的物品流程的特效


		HKAudio.Play("Sound_UI_Item_UpgradeSuc");

		// Reloads the count for item id 9449 after the server has consumed the cost, so the slot
		// shows the new amount.
		materialItem.data.num =HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9449) ;


		materialItem.RefreshData();

		// With the defaults, this fires at 1 + 0.5 + 0.5 = 2 seconds, after both timers in
		// ShowSucceedEffect. Clearing showPar here re-enables the close button, and SetMainEquip
		// redraws the labels and shows the start button again.
		vp_Timer.In(delayShowDot+dotDuration+0.5f,()=>
		            {
					HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("神炼成功",false);
					showPar = false;
					SetMainEquip(_itemData,false);
		});


	}
	#endregion 刷新装备



	#region 表现部分（特效播放）

	/// <summary>
	/// 播放走点火的成功特效
	/// </summary>
	public void ShowSucceedEffect()
	{
		// Starts the dot at the material slot and resets both lists, so a second run does not
		// reuse leftover path points.
		dotPar.transform.localPosition = materialItem.transform.localPosition;
		showPar = true;
		showDotPar = false;
		dotPathList.Clear();
		dotIndexList.Clear();

		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar,false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(materialPar,true);


		// The path runs from the material slot to the main slot, bent by the two control sprites
		// pointSp1 and pointSp2.
		dotPathList = GetBezierPath(dotDuration,materialItem.transform.localPosition,mainItem.transform.localPosition,pointSp1.transform.localPosition,pointSp2.transform.localPosition);

		// At delayShowDot (1 s by default) the dot starts moving along the path in Update.
		vp_Timer.In(delayShowDot,()=>
		          {
			for(int i = 0 ; i <dotIndexList.Count ;i++ )
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotPar,false);
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(dotPar,true);

			}
			showDotPar = true;
		});


		// At delayShowDot + dotDuration (1.5 s by default) the growth effect plays on the
		// equipment and the dot stops moving.
		vp_Timer.In(delayShowDot+dotDuration,()=>
		            {
			//播放成长装备的成功特效
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar,false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(growupEquipPar,true);
			showDotPar =false;
		});


	}
	#endregion 表现部分（特效播放）
	

	#region 强化材料选中栏相关
	/// <summary> 强化材料选中相关
	/// 
	///</summary>
	void OnMaterialItemClick(HKMaterialItem _item)
	{
		// Opens the shared item-information window for whatever model the material slot holds.
		GameObject infoCardWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow);
		HKUIItemInfomationWindow infoWindow = infoCardWindow.GetComponent<HKUIItemInfomationWindow>();
		infoWindow.Init(_item.data.itemModelId);
	}
	#endregion 强化材料选中栏相关


	#region 按钮点击
	/// <summary>
	/// Both buttons share this handler, and UIButton.current tells which one was pressed.
	/// </summary>
	void OnBtnClick()
	{
		UIButton btn = UIButton.current;
		if( btn == startBtn)
		{

			if(mainItem.data == null)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请先选择要强化的装备",false);
				return ;
			}

			// The start request needs a main item and at least refine_cost of the material.
			// Otherwise it shows a tip and stops.
			if(materialItem.data.num < mainItem.data.itemModel.refine_cost)
			{
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg( string.Format("{0}数量不足",materialItem.data.itemModel.name_i18n),false);
				return ;
			}
			// Hiding the button before the request prevents a second press. Refresh keeps it
			// hidden, and SetMainEquip shows it again.
			startBtn.gameObject.SetActive(false);
			HKRequestManager.getInstance().ReqMakeSuit(mainItem.data.postion);

		}
		else if(btn == closeBtn)
		{
			//特效播放的时候不让关闭强化窗口
			if(showPar) return;

			// If the panel was opened from the forge window, this returns to that window's main
			// UI. Otherwise it closes all windows and reopens the window named in ComeFrome.
			if(HKForgeWindow.ComeFrome ==HKUIDefine.WindowType.ForgeWindow)
			{
				baseParent.ShowMainUI();
			}
			else
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKForgeWindow.ComeFrome);
			}


		}




	}
	#endregion 按钮点击


	#region 设置数据
	/// <summary> 设置主装备
	/// 
	///</summary>
	public void SetMainEquip(HKItemDataL data,bool showEffect)
	{
		HKDebug.Log("设置强化的装备","g");
		// Clears everything first, so a null argument leaves the panel empty with the start button
		// hidden after the material count is refreshed.
		ClearData();

		materialItem.data.num =HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9449) ;

		materialItem.RefreshData();//刷新神练石的数据


		if(data == null ) return;


		//刷新套装信息
		if(data.SuitModel != null)
		{
			suitKeyLabel.text = "[5e7479]";
			suitValueLabel.text = "[5e7479]";

			suitTitleLabel.text = "[c7e8ef]" + data.SuitModel.suit_name_i18n +"[-]";

			// Each suit property description is split on '#'. The left part goes to the key
			// column, and the right part plus its tier goes to the value column. For example,
			// "Attack#+50" gives the key "Attack" and the value "+50(2/8)". Without a '#', only
			// the tier is shown.
			string[] value = data.SuitPropertyModel1.pro_desc_i18n.Split('#');
			suitKeyLabel.text +=value[0] + "\n";


			if(value.Length==2 )        suitValueLabel.text +=value[1] + "(2/8)"  +"\n";
			else                        suitValueLabel.text +="(2/8)"  +"\n";



			value = data.SuitPropertyModel2.pro_desc_i18n.Split('#');
			suitKeyLabel.text +=value[0] + "\n";
			if(value.Length==2 )        suitValueLabel.text +=value[1] + "(4/8)"  +"\n";
			else                        suitValueLabel.text +="(4/8)"  +"\n";



			value = data.SuitPropertyModel3.pro_desc_i18n.Split('#');
			suitKeyLabel.text +=value[0] + "\n";
			if(value.Length==2 )        suitValueLabel.text +=value[1] + "(6/8)"  +"\n";
			else                        suitValueLabel.text +="(6/8)"  +"\n";



			value = data.SuitPropertyModel4.pro_desc_i18n.Split('#');
			suitKeyLabel.text +=value[0] + "\n";
			if(value.Length==2 )        suitValueLabel.text += value[1] + "(8/8)"+"\n";
			else                        suitValueLabel.text +="(8/8)"  +"\n";

			// Closes the colour tags opened at the start of both labels.
			suitKeyLabel.text += "[-]";
			suitValueLabel.text +="[-]";

		}

		mainItem.SetData(data);


		// The owned amount turns red when it is below the cost. For example, owning 3 with a cost
		// of 5 gives "[ff0000]3[-][c7e8ef] / 5[-]".
		expendLabel.text = ((materialItem.data.num < data.itemModel.refine_cost) ? "[ff0000]":"[c7e8ef]")+
			materialItem.data.num +"[-][c7e8ef] / " + data.itemModel.refine_cost+"[-]";


		if(showEffect)
		{

			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(mainEquipPar,false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(mainEquipPar,true);

			// The icon and frame stay hidden for 0.1 s while mainEquipPar starts, and then they
			// and the start button reappear.
			mainItem.itemIco.alpha = 0f;
			mainItem.qualitySp1.alpha = 0f;

			vp_Timer.In(0.1f,()=>
			{
				mainItem.itemIco.alpha = 1f;
				mainItem.qualitySp1.alpha = 1f;
				startBtn.gameObject.SetActive(true);
			});

		}
		else
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(mainEquipPar,false);
			startBtn.gameObject.SetActive(true);
		}

	}


	/// <summary> 清理数据
	/// 
	///</summary>
	public void ClearData()
	{

		// Returns the panel to its empty state: the selected flag is cleared, the slot, particle
		// objects and labels are emptied, and the start button is hidden. mainEquipPar is not
		// touched here.
		startBtn.gameObject.SetActive(false);
		if(mainItem.data != null)
		{
			mainItem.data.isSelected = false;

			mainItem.SetData(null);
		}


		dotPar.gameObject.SetActive(false); //特效关闭
		materialPar.gameObject.SetActive(false);

		expendLabel.text = string.Empty;


		growupEquipPar.gameObject.SetActive(false);


		suitKeyLabel.text = string.Empty; 
		suitTitleLabel.text = string.Empty;
		suitValueLabel.text = string.Empty;

	}


	#endregion 设置数据

	/// <summary>
	/// Samples the cubic curve at t = i/count for i from 1 to count, so the start point is left out
	/// and the end point is included. With targetFrameRate 60 and duration 0.5, count is 30 points.
	/// A targetFrameRate of zero or below gives an empty list.
	/// </summary>
	public List<Vector3> GetBezierPath(float duration,Vector3 beginPos, Vector3 endPos,Vector3 point1, Vector3 point2)
	{
		Bezier bezier = new Bezier(beginPos, point1, point2, endPos);

		//点的数量
		int count = (int)(Application.targetFrameRate * duration);

		List<Vector3> posList = new List<Vector3>();
		//遍历获取的点，并加入列表集合中
		for (int i = 1; i <= count; i++)
		{
			posList.Add(bezier.GetPointAtTime((float)i / count));
		}

		return posList;
	}


}
