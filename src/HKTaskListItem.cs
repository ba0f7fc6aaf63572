/*
 * Renders one task row: its name, a completion mark and a row of reward icons. SetData accepts two
 * kinds of task. A daily task is judged by its count against the model's done count. Any other
 * task is looked up in the task manager and judged by its state. SetData then gathers the rewards
 * and hands them to CreateRewardList, which reuses reward objects by index. Clicks go to the
 * onItemClick delegate, and SetSelectState toggles the selection sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class HKTaskListItem : MonoBehaviour
{

    public UISprite completeSp;
    public UILabel m_taskNameLabel;
    public UIGrid m_taskAwardGoods;
    public UISprite selectSp;

    public List<HKRewardItem> cacheList;
    public OnItemClickDelegate onItemClick;

    public HKTaskViewData task;         //主线传的模型
    /// <summary>
    /// Set by SetData only for tasks without daily data; it is null when the task manager has no
    /// record of the id.
    /// </summary>
    private HKTaskObjective taskObj;

    public delegate void OnItemClickDelegate(HKTaskListItem _item);

    public void SetData(HKTaskViewData _task, GameObject rewardItemGo)
    {
        task = _task;
        // Cleared first so a reused row keeps no objective from the task it showed before.
        taskObj = null;

        // A null task returns before any text changes, leaving the previous display in place.
        if (task == null) return;

        m_taskNameLabel.text = task.name;
        completeSp.gameObject.SetActive(false);

        if(task.taskDailyData != null)
        {
            
            m_taskNameLabel.color = new Color(0.78039217f, 0.9098039f, 0.9372549f);

            // Progress is appended while the task is unfinished: count 2 with done count 5 gives
            // the name plus two spaces and "2/5". At 5 or more, no count is shown and the
            // completion mark appears.
            if (task.taskDailyData.count < task.taskDailyData.model.done_count)
                m_taskNameLabel.text += "  " + task.taskDailyData.count + "/" + task.taskDailyData.model.done_count;                
            if (task.taskDailyData.count >= task.taskDailyData.model.done_count)
                    completeSp.gameObject.SetActive(true);
        }
        else
        {
            taskObj = HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().GetTaskById(task.taskId);
            if(taskObj == null)
            {
                m_taskNameLabel.color = new Color(0.78039217f, 0.9098039f, 0.9372549f);
            }
            else
            {
                
                m_taskNameLabel.color = new Color(0.78039217f, 0.9098039f, 0.9372549f);
               

                // Non-daily tasks show the completion mark only in the NoSubmit state.
                if (taskObj.m_taskState == HKTaskDefine.HKTaskState.NoSubmit)
                    completeSp.gameObject.SetActive(true);
            }
        }

        //统一奖励展示;
        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        int occ = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        // Goods listed under key -1 are added first, then those under the hero's occupation value;
        // a key with no entry adds nothing.
        int[] job_arr = { -1, occ };
        foreach (var job in job_arr)
        {
            List<KeyValuePair<int, int>> pairs;
            if (task.local_add_goods.TryGetValue(job, out pairs))
            {
                foreach (var item in pairs)
                {
                    list.Add(new KeyValuePair<int, int>(item.Key, item.Value));
                }
            }
        }

        // Gold, diamond and experience follow the goods in that order, each only when its amount
        // is nonzero.
        if (task.add_gold != 0) list.Add(new KeyValuePair<int, int>((int)HKTaskDefine.HKAwardItemType.Gold, task.add_gold));
        if (task.add_diamond != 0) list.Add(new KeyValuePair<int, int>((int)HKTaskDefine.HKAwardItemType.Diamond, task.add_diamond));
        if (task.add_exp != 0) list.Add(new KeyValuePair<int, int>((int)HKTaskDefine.HKAwardItemType.Exp, task.add_exp));

        CreateRewardList(list, rewardItemGo);

    }

    /// <summary>
    /// 生成奖励的图片
    /// </summary>
    /// <param name="_itemListData"></param>
    public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData, GameObject rewardItemGo)
    {

        // Slot i reuses cacheList[i] when it exists. Otherwise a new copy of rewardItemGo is
        // parented under the reward grid and appended, so the cache only grows.
        for (int i = 0; i < _itemListData.Count; i++)
        {
            KeyValuePair<int, int> pair = _itemListData[i];
            HKRewardItem rewardItem;
            if (i < cacheList.Count)
            {
                rewardItem = cacheList[i];
            }
            else
            {
                GameObject item = Instantiate(rewardItemGo);
                item.transform.parent = m_taskAwardGoods.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                rewardItem = item.GetComponent<HKRewardItem>();
                cacheList.Add(rewardItem);

            }
            rewardItem.gameObject.name = pair.Key + string.Empty;
            rewardItem.SetShowInfo(pair.Key, pair.Value,false,true,true);
            rewardItem.gameObject.SetActive(true);
        }

        // Surplus cached items are hidden, not destroyed: 3 rewards with 5 cached items leaves
        // indices 3 and 4 inactive for later reuse.
        if (_itemListData.Count < cacheList.Count)
        {
            for (int i = _itemListData.Count; i < cacheList.Count; i++)
                cacheList[i].gameObject.SetActive(false);
        }

        // Asks the grid to lay out its children again so the shown items line up.
        m_taskAwardGoods.repositionNow = true;
    }

    /// <summary>
    /// Does nothing when no click handler has been assigned.
    /// </summary>
    private void OnClick()
    {
        if (onItemClick != null)
            onItemClick.Invoke(this);
    }

    /// <summary>
    /// 设置选择状态
    /// </summary>
    public void SetSelectState(bool isSelect)
    {
        selectSp.gameObject.SetActive(isSelect);
        // Reads task, so SetData must have been called with a non-null task first.
        if (task.taskDailyData != null)
        {
            m_taskNameLabel.color = isSelect ? new Color(0.78039217f, 0.9098039f, 0.9372549f) : new Color(0.78039217f, 0.9098039f, 0.9372549f);
        }
        else
        {
            m_taskNameLabel.color = isSelect ? new Color(0.78039217f, 0.9098039f, 0.9372549f) : (taskObj == null ? new Color(0.78039217f, 0.9098039f, 0.9372549f) : new Color(0.78039217f, 0.9098039f, 0.9372549f));
        }
    }
}
