/*
 * Hosts the forge window and switches between its sub-panels: main, strengthening, inlay, refine,
 * gem making, smelting and suit conversion. A panel counts as shown when its local position is
 * zero: ShowTargetUI moves the chosen object in uiList to the origin and every other one to x =
 * 6000. Item update and add notifications are passed only to panels at the origin. Each Show
 * method initializes its component with this window before moving it into view, and most also
 * close the bag window and reset which currencies the treasure bar lists. The Set methods pass an
 * item or material choice on to the matching component, and the window registers with the guide
 * manager and implements its callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 锻造界面脚本
/// </summary>
public class HKForgeWindow : HKItemUpdateOrDelWindow,HKGuideCommpant 
{

    /// <summary>
    /// These fields are static, so their values are shared by every instance and last beyond a
    /// single opening of the window.
    /// </summary>
    public static HKUIDefine.WindowType ComeFrome;//从什么地方过来的
    public static int SubUI;//子界面

    public UIButton closeBtn;//关闭按钮
    public GameObject growupBtn;   //强化标签
    public GameObject inlayBtn;//宝石镶嵌标签
    public GameObject refineBtn;     //精炼升级
    public GameObject gemMakeBtn;        //宝石合成
    public GameObject bagContainer;      //背包
    public GameObject mainUI;//最初的ui
    public HKGrowup growup;//强化组件
    public HKInlay inlay;//镶嵌组件
    public HKRefine refine;//精炼组件
    public HKGemMake gemMake;//宝石合成
    public HKSmelting smelting;//熔铸组件
    public HKMakeSuit makeSuit;//跨界组件
    public HKTreaSureManager treasureManager;//货币控件

    /// <summary>
    /// ShowTargetUI moves only the objects listed here, so a panel missing from this list is
    /// neither shown nor hidden by it, even when it is passed as the target.
    /// </summary>
    public List<GameObject> uiList;
    void Awake()
    {
        //添加监听事件
        EventDelegate.Add(closeBtn.onClick, OnClose);
        // The four tab objects share OnButtonClick, which tells them apart by the GameObject it
        // receives.
        UIEventListener.Get(growupBtn).onClick += OnButtonClick;
        UIEventListener.Get(inlayBtn).onClick += OnButtonClick;
        UIEventListener.Get(refineBtn).onClick += OnButtonClick;
        UIEventListener.Get(gemMakeBtn).onClick += OnButtonClick;
        //初始化各低级子组件
        growup.Init(this);
        inlay.Init(this);
        refine.Init(this);
        gemMake.Init(this);
        smelting.Init(this);
        makeSuit.Init(this);
       
        // A fresh window starts on the main panel, with the bag window closed and gold and diamond
        // listed in the treasure bar.
        ShowMainUI();
    }


	// Use this for initialization
	void Start ()
    {
        //锻造主界面(引导)
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, this.gameObject, this.GetType().FullName);
    }
    /// <summary>
    /// 背包刷新或更新物品时调用
    /// </summary>
    /// <param name="_itemData">更新的物品数据</param>
    public override void updateItem(HKItemDataL _itemData)
    {
        base.updateItem(_itemData);
        // A local position of zero is the marker ShowTargetUI gives the panel in view, so only
        // that panel is refreshed while the hidden ones sit at x = 6000. Each panel is checked on
        // its own.
        if (growup.transform.localPosition == Vector3.zero)
        {
            growup.Refresh(_itemData);
        }
        if (inlay.transform.localPosition == Vector3.zero)
        {
            inlay.Refresh(_itemData);
        }
        if (refine.transform.localPosition == Vector3.zero)
        {
            refine.Refresh(_itemData);
        }

        if (gemMake.transform.localPosition == Vector3.zero)
        {
            gemMake.Refresh(_itemData);
        }
        if (smelting.transform.localPosition == Vector3.zero)
        {
            smelting.Refresh(_itemData);
        }
        if (makeSuit.transform.localPosition == Vector3.zero)
        {
            makeSuit.Refresh(_itemData);
        }
    }
    public override void removeItem(short delPostion)
    {
        base.removeItem(delPostion);
        HKItemDataL itemData = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(delPostion);
    }
    public override void addItem(HKItemDataL itemdata)
    {
        base.addItem(itemdata);
        // Added items are passed only to gem making and smelting, and again only when that panel
        // sits at the origin.
        if (gemMake.transform.localPosition == Vector3.zero)
        {
            this.gemMake.Refresh(itemdata);
        }
        if (smelting.transform.localPosition == Vector3.zero)
        {
            this.smelting.Refresh(itemdata);
        }
    }
    /// <summary>
    /// 按钮点击时执行
    /// </summary>
    /// <param name="go">触发点击事件的对象</param>
    void OnButtonClick(GameObject go)
    {
        if (go == growupBtn)
        {
            ShowGrowupUI();
        }
        else if (go == inlayBtn)
        {
            ShowInlayUI();
        }
        else if (go == refineBtn)
        {
            // The refine tab opens a one-button dialog instead of calling ShowRefineUI, so this
            // tab never brings the refine panel into view.
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "暂未开放,敬请期待!");
        }
        else if (go == gemMakeBtn)
        {
            ShowGemMakeUI();
        }
    }
    /// <summary>
    /// 跳转至UI
    /// </summary>
    /// <param name="targetUI"></param>
    public void ShowTargetUI(GameObject targetUI)
    {
        // For example, if uiList holds mainUI and the growup object,
        // ShowTargetUI(growup.gameObject) leaves growup at (0,0,0) and moves mainUI to (6000,0,0).
        for(int i=0;i<uiList.Count;i++)
        {
           
            if (uiList[i].gameObject == targetUI)
            {
                targetUI.transform.localPosition = Vector3.zero;
            }
            else
            {
                uiList[i].transform.localPosition = new Vector3(6000, 0, 0);
            }
        }
    }
    /// <summary>
    /// 显示最初的UI
    /// </summary>
    public void ShowMainUI()
    {
        ShowTargetUI(mainUI);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
        treasureManager.treasureDefineList.Clear();
        treasureManager.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Gold);
        treasureManager.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Diamond);
        treasureManager.Refresh();
    }
    /// <summary>
    /// 显示强化的UI
    /// </summary>
    public void ShowGrowupUI()
    {
        //先初始化各子组件
        growup.Init(this);
        // Init runs again on every switch to this panel, before the panel is moved into view.
        ShowTargetUI(growup.gameObject);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
        // The list is cleared before anything is added, so the bar lists only gold here. Inlay and
        // refine list only diamonds, and gem making and smelting call Refresh with an empty list.
        treasureManager.treasureDefineList.Clear();
        treasureManager.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Gold);
        treasureManager.Refresh();
    }
    /// <summary>
    /// 设置强化装备
    /// 选择空的预设背景调用强化界面，跳入强化界面后，需手动选中装备
    /// </summary>
    /// <param name="datal"></param>
    public void SetGrowupMainEquip(HKItemDataL datal)
    {
        growup.SetMainEquip(datal,false);

    }
    /// <summary>
    /// 强化中自动选择装备
    /// </summary>
    public void SetGrowupPreview()
    {
       growup.SetGrowupPreview();
    }
    /// <summary>
    /// 设置强化材料
    /// </summary>
    public void SetGrowupMaterials()
    {
        growup.SetMaterials();
    }
    /// <summary>
    /// 显示镶嵌的UI
    /// </summary>
    public void ShowInlayUI()
    {
        inlay.Init(this);
        ShowTargetUI(inlay.gameObject);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
        treasureManager.treasureDefineList.Clear();
        treasureManager.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Diamond);
        treasureManager.Refresh();
    }
    /// <summary>
    /// 设置镶嵌主装备
    /// </summary>
    /// <param name="datal"></param>
    public void SetInlayMainEquip(HKItemDataL datal)
    {
        inlay.SetEquip(datal,false);
    }



    /// <summary>
    /// 显示精炼的UI
    /// </summary>
    public void ShowRefineUI()
    {
        refine.Init(this);
        ShowTargetUI(refine.gameObject);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
        treasureManager.treasureDefineList.Clear();
        treasureManager.treasureDefineList.Add(HKTreaSureDefine.TreaSureType.Diamond);
        treasureManager.Refresh();
    }
    /// <summary>
    /// 显示宝石合成的UI
    /// </summary>
    public void ShowGemMakeUI()
    {
        gemMake.Init(this);
        ShowTargetUI(gemMake.gameObject);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
        treasureManager.treasureDefineList.Clear();
        treasureManager.Refresh();
    }
    /// <summary>
    /// 设置宝石合成的原料
    /// </summary>
    /// <param name="_data">原料数据</param>
    /// <param name="gemNum">个数</param>
    public void SetGemMakeMaterialGem(HKItemDataL _data, int gemNum)
    {
        gemMake.SetMaterialGemItemData(_data, gemNum, true);
    }
    /// <summary>
    /// 显示熔铸的UI
    /// </summary>
    public void ShowSmeltingUI()
    {
        smelting.Init(this);
        ShowTargetUI(smelting.gameObject);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BagWindow, true);
        treasureManager.treasureDefineList.Clear();
        treasureManager.Refresh();
    }
    /// <summary>
    /// 设置熔铸装备
    /// </summary>
    public void SetSmeltingEquip()
    {
        smelting.SetMaterialEquip();
    }

    /// <summary>
    /// 显示转换的UI
    /// </summary>
    public void ShowMakeSuitUI()
    {
        // Unlike the other Show methods, this one leaves the bag window and the treasure bar list
        // as they were.
        makeSuit.Init(this);
        ShowTargetUI(makeSuit.gameObject);
    }
    /// <summary>
    /// 设置转换装备
    /// </summary>
    /// <param name="datal"></param>
    public void SetMakeSuitEquip(HKItemDataL datal)
    {
        makeSuit.SetMainEquip(datal,false);
    }
    /** 关闭界面 */
    void OnClose()
    {
        // The window is closed through the UI manager with the forge window type, not by
        // deactivating this object.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ForgeWindow, true);
    }

    #region 实现引导接口
    /// <summary>
    /// 引导进度执行方法
    /// </summary>
    /// <param name="_baseData">执行地步骤的节点数据</param>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
        // A null step is ignored, and only step 1 does anything, which is to write a log line.
        if (_baseData != null)
        {
            if (_baseData.sequence == 1)
            {
                HKDebug.LogOrange("引导第一步。。。。", "HKDEBUG");
            }
        }
    }
    /// <summary>
    /// 处理完 引导事件正常结束之后的事
    /// </summary>
    public void GuideClear()
    {
        // GuideClear only writes a log message.
        HKDebug.Log("引导完毕，处理后续事件", "g", "HKDEBUG");
    }
    #endregion




}
