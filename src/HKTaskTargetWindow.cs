/*
 * Shows the current task target with its description, optional progress and a reward list, all
 * read from the HKTaskTargetDataManager singleton. OnOpen calls SetData, which builds
 * m_rewardItemList for the hero's occupation and passes it to CreateRewardList, which reuses
 * pooled reward cells. Depending on m_canGetReward at click time, the OK button either requests
 * the reward or closes the window. ShowRewardItems later turns the same list into a popup of
 * obtained items.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 任务目标提示窗口
/// </summary>
public class HKTaskTargetWindow : HKUIWindowBase {
    public UIGrid grid;
    public GameObject rewardItemPrefab;
    public UIButton OkBtn;
    public GameObject bgMask;
    public UILabel m_taskDes;
    /// <summary>
    /// Pool of reward cells. It only grows, and cells beyond the current list are hidden rather
    /// than destroyed.
    /// </summary>
    public List<HKRewardItem> cacheItemList = new List<HKRewardItem>();//礼包的物品

    public List<KeyValuePair<int, int>> m_rewardItemList = new List<KeyValuePair<int, int>>();//当前职业礼包
    /// <summary>
    /// Handlers are added in Start, so they are registered once per instance and not on each open.
    /// </summary>
    void Start()
    {
        EventDelegate.Add(OkBtn.onClick, ButtonClick);
        UIEventListener.Get(bgMask).onClick += CloseWindow;

    }
    public override void OnOpen()
    {
        base.OnOpen();
        SetData();
    }
	public void SetData()
	{
        //显示描述
        string des = HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_targetDes;
        // With progress enabled the counts are appended; for example, current 3 of total 5 gives
        // "description(3/5)".
        if (HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_showProgress)
        {
            des += string.Format("({0}/{1})", HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_currentTargetValue,
            HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_countTargetValue);

        }
        m_taskDes.text = des;
        //显示物品


        Dictionary<int, List<KeyValuePair<int, int>>> itemDictList = HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_addGoods;

        // Cleared first so that reopening does not append the previous rewards again.
        m_rewardItemList.Clear();
        List<KeyValuePair<int, int>> list;
        int occupation = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        // Key -1 holds rewards shared by all occupations and is read before the hero's own
        // occupation, so shared items come first. With -1 → [(1001,2)] and the hero's key →
        // [(2001,1)], the list becomes [(1001,2),(2001,1)]. If the occupation itself were -1, the
        // shared entries would be added twice.
        int[] coms = {-1, occupation};
        foreach (int occ in coms)
        {
            if (itemDictList.TryGetValue(occ, out list))
            {
              foreach (KeyValuePair<int, int> pair in list)
              {
                    m_rewardItemList.Add(new KeyValuePair<int, int>(pair.Key, pair.Value));
              }
            }
        }
 
        CreateRewardList(m_rewardItemList);
        //是否显示关闭按钮或者领取按钮
        if (HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_canGetReward)
        {
            OkBtn.GetComponentInChildren<UILabel>().text = "领取";
        }
        else
        {
            OkBtn.GetComponentInChildren<UILabel>().text = "关闭";
        }
	}

   /// <summary>
   /// 关闭窗口
   /// </summary>
   /// <param name="_object"></param>
    void CloseWindow(GameObject _object)
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Task_TargetWindow, true);
    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    void ButtonClick()
    {
        // The flag is read again at click time, so the action follows the current state even if
        // the label set in SetData is out of date.
        if (HKSingletonMonoBehaviour<HKTaskTargetDataManager>.GetInstance().m_canGetReward)
        {
            HKRequestManager.getInstance().TaskTargetGetReward();
        }
        else
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Task_TargetWindow, true);
    }




    /// <summary>
    /// 创建道具列表
    /// </summary>
    /// <param name="_itemListData"></param>
    public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData)
    {
        // All cached cells are hidden first; only the first Count cells are shown again below.
        foreach (HKRewardItem _item in cacheItemList)
        {
            _item.gameObject.SetActive(false);
        }

        GameObject _itemCountBox;
        KeyValuePair<int, int> item;
        HKRewardItem rewardItem;
        for (int i = 0; i < _itemListData.Count; i++)
        {
            item = _itemListData[i];
            //生成一个格子
            if (i < cacheItemList.Count)
            {
                _itemCountBox = cacheItemList[i].gameObject;
            }
            else
            {
                _itemCountBox = Instantiate (rewardItemPrefab) as GameObject;
                cacheItemList.Add(_itemCountBox.GetComponent<HKRewardItem>());
            }
            _itemCountBox.transform.parent = grid.transform;
            _itemCountBox.transform.localPosition = Vector3.zero;
            _itemCountBox.transform.localScale = Vector3.one;
            // Cells are named by their index, for example 0, 1, 2.
            _itemCountBox.name = i + string.Empty;

            //刷新格子内容(物品，物品数量，收集情况)
            rewardItem = _itemCountBox.GetComponent<HKRewardItem>();
            rewardItem.SetShowInfo(item.Key, item.Value, false , true , true);
            rewardItem.gameObject.SetActive(true);
        }
        // Reposition lays out the active cells in the grid right away.
        grid.Reposition();
    }
    public void ShowRewardItems()
    {
        List<KeyValuePair<int, int>> showItems = m_rewardItemList;
        List<HKItemDataL> items = new List<HKItemDataL> ();
        for (int i=0; i<showItems.Count; i++)
        {
            HKItemDataL item = new HKItemDataL();
            KeyValuePair<int, int> itemInfo = showItems[i];
            HKItemDataBase itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemInfo.Key);
            // Ids without item data are logged and skipped, so the popup may show fewer items than
            // the list holds.
            if (itemModel == null){
                HKDebug.Error("礼包下发了找不到的物品："+ itemInfo.Key);
                continue;
            }
            item.itemModel = itemModel;
            item.itemModelId = itemInfo.Key;
            // Counts are narrowed to short, so values above 32767 wrap around.
            item.num = (short) itemInfo.Value;
            items.Add(item);
        }
        HKGetItemWindow handler = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKGetItemWindow>(HKUIDefine.WindowType.GetItemWindow, false);
        handler.SetItems(items);
    }

}
