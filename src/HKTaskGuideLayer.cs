/*
 * Keeps a scrolling grid of guide rows in step with the novice-task manager's wanted guide id
 * list, and rebuilds it each time the object is enabled. A refresh first unbinds rows whose ids
 * have dropped out. It then asks the manager to sort its list and walks that list in order. Each
 * id keeps its bound row or gets a cached or newly copied one, and each row is initialised from
 * its id. The id-to-row dictionary is the record of which rows are live. When no ids remain, a tip
 * is shown instead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 任务首页 奖励领取指引界面
/// </summary>
public class HKTaskGuideLayer : MonoBehaviour
{
    /// <summary>
    /// 滚动图片
    /// </summary>
    public UIScrollView m_scrollView;

    public UIGrid m_grid;

    /// <summary>
    /// 指引物体预设
    /// </summary>
    public GameObject m_itemObject;

    /// <summary>
    ///  没有任务指引 显示
    /// </summary>
    public GameObject m_nullDataTip;

    /// <summary>
    /// 全部完成特效
    /// </summary>
    public ParticleSystem m_effectObject;

    /// <summary>
    /// 指引项字典
    /// </summary>
    private Dictionary<int, HKTaskGuideListItem> m_taskGuideListItemDic = new RadicalFramework.DefaultDictionary<int, HKTaskGuideListItem>();

    public List<HKTaskGuideListItem> m_cacheListItem = new List<HKTaskGuideListItem>();

    /// <summary>
    /// Rebuilds on every enable so the rows reflect the manager's current ids.
    /// </summary>
    void OnEnable()
    {
        RefreshItemList();
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void RefreshItemList()
    {
        // Pruning runs first so ids no longer wanted lose their rows before new ids are bound in
        // the loop below.
        DeleteItemObject();
        HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().SortGuideId();
        List<int> guideIdList = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_wantGuideIdList;
        for (int i = 0; i < guideIdList.Count; i++)
        {
            int id = guideIdList[i];
            GameObject go = null;
            HKTaskGuideListItem script;
            if (m_taskGuideListItemDic.ContainsKey(id))
            {
                script = m_taskGuideListItemDic[id];
                go = script.gameObject;
            }
            else
            {
                // A new id reuses a cached row not bound to another id when one exists, otherwise a
                // fresh copy of the prefab is made.
                HKTaskGuideListItem cached = m_cacheListItem.FirstOrDefault(c => !m_taskGuideListItemDic.ContainsValue(c));
                if (cached != null)
                {
                    go = cached.gameObject;
                }
                else { go = Instantiate(m_itemObject); }
                go.SetActive(true);
                go.transform.parent = m_grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                script = go.GetComponent<HKTaskGuideListItem>();
                m_taskGuideListItemDic.Add(id, script);
            }
            // Each row is renamed to its index in the sorted list, and its to-do button gets a
            // matching index-based name, so names follow display order rather than id.
            go.name = i.ToString();
            script.Init(id);
            script.m_todoTaskButton.gameObject.name = "GuideItem_" + i + "_ToDo";
        }
        // Layout, scroll reset and panel refresh run only after every row is bound, so positions
        // reflect the final set.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
        m_scrollView.GetComponent<UIPanel>().Refresh();
        if (guideIdList.Count == 0)
        {
            m_nullDataTip.SetActive(true);
        }
        else
        {
            m_nullDataTip.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏不再需要的指引物体
    /// </summary>
    private void DeleteItemObject()
    {
        List<int> guideIdList = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().m_wantGuideIdList;

        HKTaskGuideListItem script;
        // Keys are copied to an array because entries are removed while looping.
        var cacheKeyArray = m_taskGuideListItemDic.Keys.ToArray();
        bool isStart = false;
        // Once a key missing from the wanted list is met, that key and every key enumerated after
        // it are unbound, even ones still wanted. Those get rows again in RefreshItemList's loop.
        // With keys 4, 7, 9 and wanted ids 4 and 9, both 7 and 9 are removed, and 9 is rebound
        // afterwards.
        foreach (int id in cacheKeyArray)
        {
            if (!guideIdList.Contains(id)) { isStart = true; }
            if (isStart)
            {
                script = m_taskGuideListItemDic[id];
                m_taskGuideListItemDic.Remove(id);
                script.gameObject.SetActive(false);
                // Unbound rows are hidden and moved up to the grid's parent so they leave the
                // grid's children.
                script.transform.parent = m_grid.transform.parent;
            }
        }

    }
}
