/*
 * Shows one carnival task row. SetData takes a task view, builds its reward list, and picks which
 * of the get button, go-to button, not-done label or finished marker is visible, then tints the
 * reward sprites. Both buttons go through one click handler to the onFindPath or onGetReward
 * callbacks, which the owner assigns and which receive this row so it can read Data. Reward icons
 * are pooled in cacheItemList: CreateRewardList reuses entries by index, instantiates
 * taskRewardItemPrefab only for extra slots, and hides any surplus. The prefab field must be set
 * by SetData before new slots are needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKCarnivalItem : MonoBehaviour
{
    public delegate void OnFindPathDelegate(HKCarnivalItem _item);
    public delegate void OnGetRewardDelegate(HKCarnivalItem _item);

    public UIGrid grid;
    public UIButton getBtn;
    public UIButton gotoBtn;
    public GameObject yetGO;
    public UILabel noDoneLabel;
    public UILabel nameLabel;
    public UILabel progressLabel;
	public OnFindPathDelegate onFindPath;
    public OnGetRewardDelegate onGetReward;
    public GameObject taskRewardItemPrefab;
    public HKTaskViewData Data;

    public List<HKRewardItem> cacheItemList = new List<HKRewardItem>();

	/// <summary>
	/// Both buttons share one handler, so gotoBtn and getBtn must be assigned before Awake
	/// dereferences their onClick lists.
	/// </summary>
	void Awake()
	{
        EventDelegate.Add(gotoBtn.onClick, OnBtnClick);
        EventDelegate.Add(getBtn.onClick, OnBtnClick);
	}
	
	void OnBtnClick()
	{
        // NGUI sets UIButton.current to the button whose onClick list is running, which is how a
        // press on either button is told apart here.
        UIButton btn = UIButton.current;
        if (btn == gotoBtn)
        {
            if (this.onFindPath != null)
            {
                this.onFindPath(this);
            }
        }
        else if (btn == getBtn)
        {
            if (this.onGetReward != null)
            {
                this.onGetReward(this);
            }
        }
	}

    /// <summary>
    /// Passing null stores null in Data and hides every button, label and cached reward. Otherwise
    /// the reward list is rebuilt and one state is chosen from the task's completion, progress
    /// count and link_page.
    /// </summary>
    public void SetData(HKTaskViewData taskViewData, GameObject _taskRewardItemPrefab)
	{
        this.Data = taskViewData;
		HKTaskDailyData taskDailyData = Data != null ? Data.taskDailyData : null;
		this.taskRewardItemPrefab = _taskRewardItemPrefab;

        // Everything starts hidden so that only the branch chosen below turns one element back on.
        getBtn.gameObject.SetActive(false);
        gotoBtn.gameObject.SetActive(false);
        noDoneLabel.enabled = false;
        yetGO.gameObject.SetActive(false);

		if (Data == null)
		{
            // On null only the rewards are hidden; the name and progress labels keep their
            // previous text.
            for (var i = 0; i < this.cacheItemList.Count; i++)
            {
                this.cacheItemList[i].gameObject.SetActive(false);
            }
			return;
		}

		if (this.nameLabel != null)
		{
            // The bracketed prefix is an NGUI colour tag that tints the task name.
            this.nameLabel.text = "[c7e8ef]" + taskDailyData.model.task_name_i18n;
		}

		Table_TaskDailyModel taskDM = taskDailyData.model; 
		if (this.progressLabel != null)
		{
            // Shows the model's done_value, not the task's current count.
            this.progressLabel.text = taskDM.done_value + string.Empty;
		}


        Dictionary<int, List<KeyValuePair<int, int>>> rewardDict = taskDM.rewardItemDict;// KeyValuePair = <itemID,itemCount>
        List<KeyValuePair<int, int>> totalItemListDataTemp = new List<KeyValuePair<int, int>>();

        List<KeyValuePair<int, int>> tempList;
        HKSpriteData lvData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        int lvOccu = lvData.occupation;// 主角职业
        // Rewards are looked up under key -1 first and then under the hero's occupation, so the -1
        // entries come first; e.g. occupation 3 looks up -1, then 3.
        int[] totalDict = new int[2]{ -1 , lvOccu}; 
        foreach(int key in totalDict) 
        {
            // Missing keys are skipped, so a task with no entry for the occupation shows only its
            // -1 entries.
            if (taskViewData.local_add_goods.TryGetValue(key,out tempList))
            {
                foreach (var item in tempList)
                {
                    totalItemListDataTemp.Add(new KeyValuePair<int, int>(item.Key, item.Value));
                }
            }
        }
        // Gold, diamond and exp are appended after the item rewards as ids 102, 104 and 103, in
        // that order, each only when non-zero; e.g. add_gold 500 with no diamond or exp appends
        // just (102, 500).
        if (taskDM.add_gold != 0)
        {
            totalItemListDataTemp.Add(new KeyValuePair<int, int>(102, taskDM.add_gold));
        }
        if (taskDM.add_diamond != 0)
        {
            totalItemListDataTemp.Add(new KeyValuePair<int, int>(104, taskDM.add_diamond));
        }
        if (taskDM.add_exp != 0)
        {
            totalItemListDataTemp.Add(new KeyValuePair<int, int>(103, taskDM.add_exp));
        }

        this.CreateRewardList(totalItemListDataTemp);


        // Priority: a completed task shows yetGO; otherwise count at or above done_count shows the
        // get button (e.g. 3 of 3); otherwise a task with a link_page shows the go-to button, or
        // the not-done label if its welfare_day is before Carnival_ToDay.
        if (taskDailyData.isComplete)
        {
            yetGO.gameObject.SetActive(true);
        }
        else
        {
            if (taskDailyData.count >= taskDailyData.model.done_count)
            {
                getBtn.gameObject.SetActive(true);
            }
            else
            {
                if (taskDailyData.model.link_page != 0)
                {
                    if (taskDailyData.model.welfare_day < HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().Carnival_ToDay)
                    {
                        noDoneLabel.enabled = true;
                        noDoneLabel.text = "已过期";
                    }
                    else
                    {
                        gotoBtn.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // With link_page 0 the get button shows even though count is still below
                    // done_count.
                    getBtn.gameObject.SetActive(true);
                }
            }
        }

        // Searched after CreateRewardList so newly created reward items are already under the
        // grid.
        List<UISprite> spList = NGUITools.FindInChildren<UISprite>(this.grid.gameObject);

        for (int i = 0; i < cacheItemList.Count; i++)
        {
            // Each cached reward's intoPar is hidden for completed tasks, including hidden surplus
            // entries.
            cacheItemList[i].intoPar.gameObject.SetActive(!taskDailyData.isComplete);
        }

        // Completed tasks tint every sprite under the grid black; others reset to white, which
        // undoes an earlier black tint on reused items.
        Color spr_color = taskDailyData.isComplete ? Color.black : Color.white;
        for (int i = 0; i < spList.Count; i++)
        {
            spList[i].color = spr_color;
        }
	}

    /// <summary>
    /// Same tint as the end of SetData, but driven by the argument instead of the task state.
    /// </summary>
    public void SetBlackAndWhite(bool isBlack)
    {
        List<UISprite> spList = NGUITools.FindInChildren<UISprite>(this.grid.gameObject);
        Color spr_color = isBlack ? Color.black : Color.white;
        for (int i = 0; i < spList.Count; i++)
        {
            spList[i].color = spr_color;
        }
    }

    /// <summary>
    /// Slot i shows pair i. E.g. with 3 cached items and 5 pairs, slots 0 to 2 are reused and two
    /// copies are added; a later call with 2 pairs hides slots 2 to 4 but keeps them for reuse.
    /// </summary>
    public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData)
    {
        
        for (int i = 0; i < _itemListData.Count; i++)
        {
            KeyValuePair<int, int> kv = _itemListData[i];
            HKRewardItem HKRewardItem;
            if (i < cacheItemList.Count)
            {
                HKRewardItem = cacheItemList[i];
            }
            else
            {
                GameObject goTemp = Instantiate(taskRewardItemPrefab);
                // Parented under the grid with zero position and unit scale so the UIGrid can
                // place it when repositionNow is set below.
                goTemp.transform.parent = this.grid.transform;
                goTemp.transform.localPosition = Vector3.zero;
                goTemp.transform.localScale = Vector3.one;
                HKRewardItem = goTemp.GetComponent<HKRewardItem>();

                cacheItemList.Add(HKRewardItem);
            }

            // The item's GameObject is named after the item id.
            HKRewardItem.name = string.Empty + kv.Key;
            HKRewardItem.SetShowInfo(kv.Key, kv.Value, false, true, true);
            HKRewardItem.gameObject.SetActive(true);
        }

        if (_itemListData.Count < cacheItemList.Count)
        {
            for (int i = _itemListData.Count; i < cacheItemList.Count; i++)
            {
                cacheItemList[i].gameObject.SetActive(false);
            }
        }
        grid.repositionNow = true;
    }
}
