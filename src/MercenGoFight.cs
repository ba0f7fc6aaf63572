/*
 * Fight-slot panel of the mercenary window, with three slots. The first PositionNum slots are
 * unlocked and filled from m_indexDic by 1-based index. The rest show the level and diamond price
 * for unlocking them. If a mercenary was passed in, clicking a slot sends a MercenIndex request to
 * put it there. If none was passed in, clicking broadcasts a tab switch so one can be picked from
 * the list, and SetAddItem later places materialList[0] into the remembered slot. The slot layout
 * changes only through server requests. AddMercenVerify blocks two slots holding the same
 * configId.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 佣兵出战窗口
/// </summary>
public class MercenGoFight : MonoBehaviour
{
    /// <summary>
    /// 佣兵出站格子
    /// </summary>
    public List<MercenGoFightItem> itemList;

    public GameObject leftContainer;

    #region 显示加成信息属性
    private bool showAddAttr;
    #endregion

    [HideInInspector]
    private MercenGoFightItem currItem;

    [HideInInspector]
    private HKMercenBaseData currBaseData;		//选中的行的佣兵

    public UILabel labelTipMsg;

    /// <summary>
    /// 3d模型按钮
    /// </summary>
    public UIButton btnMercen3DModel;
    /// <summary>
    /// 加成按钮
    /// </summary>
    public UIButton btnAddAttr;

    /// <summary>
    /// Both arrays are indexed by slot position. For example, with PositionNum 1, the next slot
    /// costs buyPositonForDiamond[1] = 50 diamonds.
    /// </summary>
    int[] buyPositonForDiamond = { 0, 50, 100 }; //购买出战位的消耗
    int[] openPositonForGrade = { 0, 20, 40 };     //开启出战位对应的等级
    /// <summary>
    /// The setter shows the model button in attribute view and the attribute button in model view,
    /// then passes the mode to every slot.
    /// </summary>
    public bool ShowAddAttr
    {
        get { return showAddAttr; }
        set
        {
            showAddAttr = value;
            btnMercen3DModel.gameObject.SetActive(showAddAttr);
            btnAddAttr.gameObject.SetActive(!showAddAttr);
            
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].ShowAddAttr = showAddAttr;
            }
        }
    }

    private void Awake()
    {
        //注册Item的添加事件
        for (int i = 0, max = itemList.Count; i < max; i++ )
        {
            itemList[i].OnAddClick += OnAddClick;
            itemList[i].OnDownClick += OnDownClick;
            itemList[i].OnBuyClick += OnBuyClick;
        }

        EventDelegate.Add(btnMercen3DModel.onClick, OnBtnClick);
        EventDelegate.Add(btnAddAttr.onClick, OnBtnClick);
    }

    private void OnBtnClick()
    {
        UIButton currButton = UIButton.current;
        if (currButton == btnMercen3DModel)
        {
            ShowAddAttr = false;
        }
        if (currButton == btnAddAttr)
        {
            ShowAddAttr = true;
        }
    }


    /// <summary>
    /// 传入需要显示的佣兵，修改界面
    /// </summary>
    /// <param name="_data"></param>
    public void SetCurrData(HKMercenBaseData _data)
    {
        // All slots are deselected before the refresh so no stale highlight stays.
        for(int i=0,max=itemList.Count;i<max;i++)
        {
            itemList[i].SetSelected(false);
        }
        SetData(_data);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="_data"></param>
    public void SetData(HKMercenBaseData _data = null)
    {
        int positionNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().PositionNum;
        // materialList is cleared here. SetAddItem reads it later, once the list view has filled
        // it.
        HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList.Clear();

        currBaseData = _data;
        MercenGoFightItem item;
        Dictionary<int, int> indexDic = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic;

        //显示已解锁佣兵出战格子
        for (int i = 0; i < positionNum; i++)
        {
            item = itemList[i];
            item.ShowBuyPostion(false);

            // Keys are 1-based slot indices that map to mercenary ids. A missing key shows the
            // slot as empty by passing 0.
            if (indexDic.ContainsKey(i + 1))
            {
                item.SetData(indexDic[i + 1]);
            }
            else
            {
                item.SetData(0);
            }
            // The add label changes depending on whether a mercenary is waiting to be placed.
            if (currBaseData != null)
            {
                itemList[i].ChangeAddLabel(false);
            }
            else
            {
                itemList[i].ChangeAddLabel(true);
            }
        }
        //显示 可购买出战格子
        if (positionNum < 3)
        {
            // The remaining locked slots show their unlock price. With PositionNum 1, slots 1 and
            // 2 show level 20 with 50 diamonds and level 40 with 100 diamonds.
            for (int i = positionNum; i < 3; i++)
            {
                item = itemList[i];
                item.ShowBuyPostion(true);
                item.SetBuyMess(openPositonForGrade[i], buyPositonForDiamond[i]);
            }
        }
    }


    /// <summary>
    /// 已解锁的出战格子 点击添加佣兵按钮回调
    /// </summary>
    /// <param name="item"></param>
    public void OnItemClick(MercenGoFightItem item)
    {
        //显示用
        if (item.m_CurrIndex > HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().PositionNum)
        {
            HKDebug.LogOrange("这个位置未开启", "HKDEBUG");
            return;
        }

        if (currItem != null && currItem != item)
        {
            //取消选取上一个
            currItem.SetSelected(false);
        }
        currItem = item;
        
        // When ChangeItem has handled the click by placing or dropping a mercenary, the slot is
        // not highlighted.
        if (ChangeItem())
        {
            return;
        }

        currItem.SetSelected(true);
    }

    /// <summary>
    /// 显示添加佣兵按钮 的回调
    /// </summary>
    /// <param name="item"></param>
    private void OnAddClick(MercenGoFightItem item)
    {
        //显示用
        if (item.m_CurrIndex > HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().PositionNum)
        {
            HKDebug.LogOrange("这个位置未开启", "HKDEBUG");
            return;
        }
        
        if (currItem != null && currItem != item)
        {
            //取消选取上一个
            currItem.SetSelected(false);
        }
        currItem = item;
        if (ChangeItem())
        {
            return;
        }
        // With no mercenary waiting, the list tab is opened so one can be picked. The slot's 3D
        // models are then hidden so they do not show over the list.
        object[] msg = {
                           HKEventDefine.MercenTabType.Left,
                           HKEventDefine.RefreshMode.None,
                       };
        HKEventSystem.getInstance().broadcastEvent(HKEventDefine.MercenWindow_TabType, msg);

        Set3DActive(false);

    }
    
    /// <summary>
    /// 出战位置不够 要求购买 的回调
    /// </summary>
    /// <param name="item"></param>
    private void OnBuyClick(MercenGoFightItem item)
    {
        int positionNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().PositionNum;
        // Only the next locked slot can be bought. With PositionNum 1, slot index 3 is greater
        // than 2, so it gets the tip.
        if (item.m_CurrIndex > positionNum+1)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请顺序开启佣兵出战格子", false);
            return;
        }

        // The price depends on how many slots are already open, not on which slot was clicked.
        int diamod = buyPositonForDiamond[positionNum];
        // Diamonds are checked before the confirm dialog opens, so a player who cannot pay never
        // sees it.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < diamod)
        {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("开启需要消耗[77e8ef]{0}[-]钻石", diamod), false);
            return;
        }

        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callback, string.Format("是否消耗[77e8ef]{0}[-]钻石开启？", diamod), null, "取   消", "确   认");
    }

    public static void callback(bool isYes, object param)
    {
        // The purchase request is sent only when the dialog is confirmed.
        if (isYes)
        {
            HKRequestManager.getInstance().MercenBuyPostion();
        }
    }

    /// <summary>
    /// 改变佣兵位
    /// </summary>
    /// <returns>如果没有改变返回true</returns>
    private bool ChangeItem()
    {
        //改变已有的
        if (currBaseData != null)
        {
            if (currBaseData.id != currItem.m_CurrMercenId)
            {
                // The slot's current mercenary is passed as the one being replaced, which allows a
                // same-config swap.
                if (AddMercenVerify(currBaseData, currItem.tempBaseData) == false)
                {
                    return true;
                }
               
                HKAudio.Play("Sound_UI_Mercen_SetFight");
                //因为这边的值可能在后台被修改了，所以统一 给服务器发送指令修改。不做本地修改
                HKRequestManager.getInstance().MercenIndex(currBaseData.id, currItem.m_CurrIndex);
            }
            else
            {
                // Clicking the slot that already holds the waiting mercenary drops the selection
                // and refreshes.
                SetData(null);
            }
            
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 设置添加出战佣兵
    /// </summary>
    public void SetAddItem()
    {
        // Requires currItem to have been set by an earlier slot click.
        List<HKMercenBaseData> list = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().materialList;
        if (list.Count == 0)
        {
            HKDebug.LogOrange("添加出战佣兵错误", "HKDEBUG");
            return;
        }
        //添加前先检测是否合法
        if (AddMercenVerify(list[0], null) == false)
        {
            return;
        }

        HKAudio.Play("Sound_UI_Mercen_SetFight");
        HKRequestManager.getInstance().MercenIndex(list[0].id, currItem.m_CurrIndex);
    }


    /// <summary>
    /// 添加佣兵前的检测
    /// </summary>
    /// <param name="addMercen">添加的佣兵</param>
    /// <param name="itemMercen">替换的佣兵</param>
    private bool AddMercenVerify(HKMercenBaseData addMercen, HKMercenBaseData itemMercen = null)
    {
        Dictionary<int, int> indexDic = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_indexDic;
        // A mercenary that is already in a slot passes, so moving it to another slot is allowed.
        if (indexDic.ContainsValue(addMercen.id))
        {
            return true;
        }
        // configId of the mercenary being replaced, or 0 when there is none.
        int itemModelId = itemMercen == null ? 0 : itemMercen.configId;    //替换的model
        HKMercenBaseData currData; //遍历出战佣兵数据的data
        //遍历出战佣兵
        foreach (KeyValuePair<int, int> val in indexDic)
        {
            currData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(val.Value);
            // Rejected only when the same configId is already fielded and it is not the one being
            // replaced. Putting a config-7 mercenary into a slot holding config 7 passes; putting
            // it into another slot fails.
            if (currData.configId == addMercen.configId && addMercen.configId != itemModelId)
            {
                //改变窗口的添加佣兵Label
                currBaseData = null;
                currItem.ChangeAddLabel(true);
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("不可出战相同佣兵", false);


                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Item 下阵点击回调
    /// </summary>
    /// <param name="item"></param>
    private void OnDownClick(MercenGoFightItem item)
    {
        HKAudio.Play("Sound_UI_Mercen_UnFight");
        //下阵：currIndex变为0
        HKRequestManager.getInstance().MercenIndex(item.m_CurrMercenId, 0);
    }

    public void Set3DActive(bool b)
    {
        MercenGoFightItem item;
        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            item = itemList[i];
            // Empty slots, marked by mercenary id 0, have no model and are skipped.
            if (item.m_CurrMercenId == 0)
                continue;
            // Stops at the first occupied slot in attribute view, leaving the models of later
            // slots unchanged.
            if (item.ShowAddAttr)
            {
                return;
            }
            item.m_3dMercenLModel.gameObject.SetActive(b);
        }
    }


    /// <summary>
    /// Destroys every slot's model. The mercenary window calls this when back is pressed on this
    /// panel.
    /// </summary>
    public void OnDisableItem3dModel()
    {
        for (int i = 0, max = itemList.Count; i < max; i++ )
        {
            itemList[i].DestroyM_3dModelObject();
        }
    }

    public void ChangeLabelTipMsg(bool b)
    {
        labelTipMsg.gameObject.SetActive(b);
    }
}
