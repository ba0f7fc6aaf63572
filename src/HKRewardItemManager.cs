/*
 * Fills an NGUI grid with reward item views for a list of (key, value) pairs, and sets coin,
 * experience and diamond labels alongside it. The three public CreateRewardList overloads take a
 * task objective, a raw list plus three amounts, or an instance config. Each sets the labels, then
 * hands its pairs to the private list builder, unless the three-amount check fails. The builder
 * reuses views held in m_rewardItemList and clones m_wardItem for any extra entries. It then parks
 * leftover views inactive under this object and sizes the grid and clipping panel through
 * SetPanelRect. This class only ever adds to m_rewardItemList, so views are pooled across calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKRewardItemManager : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned when the pool has fewer views than entries; it must carry an HKRewardItem
    /// component, because the GetComponent result is used directly.
    /// </summary>
    public GameObject m_wardItem;

    public UIGrid m_itemGrid;

    /// <summary>
    /// Pool of views indexed by entry position: entry i is shown by view i, and surplus views are
    /// hidden and reparented rather than destroyed.
    /// </summary>
    public List<HKRewardItem> m_rewardItemList = new List<HKRewardItem>();

    private float m_cellHeight = 100f;

    /// <summary>
    /// Written to the grid's cellWidth on every build, and passed to SetPanelRect as the width of
    /// one column of the clipping rect.
    /// </summary>
    public float m_cellWidth = 300f;

    /// <summary>
    /// The builder passes this value as the item count to SetPanelRect, which clamps to it, so the
    /// clip is always m_limitNum columns wide: 6 columns of 300 give a rect 1800 wide.
    /// </summary>
    public int m_limitNum = 6;

    public int m_showMaxNum = 4;

    public UILabel m_coinLabel;

    public UILabel m_expLabel;

    public UILabel m_diamondLabel;

    /// <summary>
    /// Both flags go to HKRewardItem.SetShowInfo for every view as it is filled.
    /// </summary>
    public bool m_showLevel;

    public bool m_showNum = true;

    /// <summary>
    /// Deactivates every pooled view and moves it from the grid back under this object; the views
    /// stay in the pool for the next build.
    /// </summary>
    public void HideItemList()
    {
        for (int i = 0; i < m_rewardItemList.Count; i++)
        {
            HKRewardItem rewardItem = m_rewardItemList[i];
            rewardItem.gameObject.SetActive(false);
            rewardItem.transform.parent = transform;
        }
    }

    /// <summary>
    /// A null list only hides the pool and returns, skipping layout, scroll reset and effects.
    /// _showMaxNum caps how many entries are shown, and -1 means no cap.
    /// </summary>
    private void CreateRewardList(List<KeyValuePair<int, int>> _itemListData, bool _showEffect = false, int _showMaxNum = -1, bool needRepositionNow = true)
    {
        if (_itemListData == null)
        {
            HideItemList();
            return;
        }
        List<KeyValuePair<int, int>> itemList = _itemListData;
        for (int i = 0; i < itemList.Count; i++)
        {
            // With a cap of 2 and five entries, only entries 0 and 1 get a view.
            if (_showMaxNum != -1 && i == _showMaxNum)
            {
                break;
            }
            KeyValuePair<int, int> data = itemList[i];
            // Setting transform.parent keeps the world scale, so the local scale is reset to one
            // after moving the view into the grid.
            if (i < m_rewardItemList.Count)
            {
                HKRewardItem rewardItem = m_rewardItemList[i];
                rewardItem.transform.parent = m_itemGrid.transform;
                rewardItem.transform.localScale = Vector3.one;
                rewardItem.gameObject.SetActive(true);
                rewardItem.gameObject.name = "RewardItem_1" + i;
                rewardItem.SetShowInfo(data.Key, data.Value, m_showLevel, m_showNum);
            }
            else
            {
                // The pool is short, so the prefab is cloned and appended; appending keeps the
                // view's pool index equal to i.
                GameObject itemObject = Object.Instantiate(m_wardItem) as GameObject;
                itemObject.SetActive(true);
                HKRewardItem script = itemObject.GetComponent<HKRewardItem>();
                script.SetShowInfo(data.Key, data.Value, m_showLevel, m_showNum);
                itemObject.transform.parent = m_itemGrid.transform;
                itemObject.transform.localScale = Vector3.one;
                itemObject.gameObject.name = "RewardItem_1" + i;
                m_rewardItemList.Add(script);
            }
        }
        // Second pass over the whole pool hides views left from an earlier, longer list. With
        // three entries and a pool of five, views 3 and 4 are hidden and moved under this object.
        for (int j = 0; j < m_rewardItemList.Count; j++)
        {
            if (_showMaxNum == -1)
            {
                if (j >= _itemListData.Count && j < m_rewardItemList.Count)
                {
                    HKRewardItem spareItem = m_rewardItemList[j];
                    spareItem.gameObject.SetActive(false);
                    spareItem.transform.parent = base.transform;
                }
            }
            else if (j < _showMaxNum)
            {
                HKRewardItem spareItem = m_rewardItemList[j];
                spareItem.gameObject.SetActive(false);
                spareItem.transform.parent = base.transform;
            }
        }
        // Cell width first, then the clip rect; the grid lays out immediately or marks itself for
        // the next update.
        m_itemGrid.cellWidth = m_cellWidth;
        SetPanelRect(m_limitNum, m_cellWidth);
        // needRepositionNow false (e.g. the list's window is not shown yet) leaves the grid to lay
        // itself out on its next Update.
        if (needRepositionNow) m_itemGrid.Reposition(); else m_itemGrid.repositionNow = true;
        // If this object also has a UIScrollView, ResetPosition moves the content back to its
        // start, so a shorter list is not left scrolled past its end.
        UIScrollView sc = GetComponent<UIScrollView>();
        if (sc != null)
        {
            sc.ResetPosition();
        }
        // ShowAwardItem indexes the pool by the entry count, so it needs at least that many pooled
        // views; with no cap, the first loop ensures this.
        if (_showEffect)
        {
            ShowAwardItem(_itemListData.Count);
        }
    }

    /// <summary>
    /// Each label is set to alpha 0 at once by a zero-length tween, then fades to 1 over 0.15 s
    /// after a delay of 0.15·i. That puts coin at 0.15 s, experience at 0.30 s and diamond at 0.45
    /// s; false leaves the alphas unchanged.
    /// </summary>
    private void TreasureShowEffect(bool _showEffect)
    {
        if (_showEffect)
        {
            TweenAlpha.Begin(m_coinLabel.gameObject, 0f, 0f);
            TweenAlpha.Begin(m_expLabel.gameObject, 0f, 0f);
            TweenAlpha.Begin(m_diamondLabel.gameObject, 0f, 0f);
            for (int i = 1; i <= 3; i++)
            {
                switch (i)
                {
                    case 1:
                        {
                            TweenAlpha coinTween = TweenAlpha.Begin(m_coinLabel.gameObject, 0.15f, 1f);
                            coinTween.delay = 0.15f * i;
                            break;
                        }
                    case 2:
                        {
                            TweenAlpha expTween = TweenAlpha.Begin(m_expLabel.gameObject, 0.15f, 1f);
                            expTween.delay = 0.15f * i;
                            break;
                        }
                    case 3:
                        {
                            TweenAlpha currTween = TweenAlpha.Begin(m_diamondLabel.gameObject, 0.15f, 1f);
                            currTween.delay = 0.15f * i;
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// All three amounts are formatted by HKNumberUtil.ItemValueFormat. The diamond label is hidden
    /// for zero or negative amounts, but its text is still written.
    /// </summary>
    public void SetTreasureShow(int _coinNum, int _expNum, int _diamondNum)
    {
        m_coinLabel.text = HKNumberUtil.ItemValueFormat(_coinNum);
        bool enable = _diamondNum > 0;
        m_diamondLabel.gameObject.SetActive(enable);
        m_diamondLabel.text = HKNumberUtil.ItemValueFormat(_diamondNum);
        m_expLabel.text = HKNumberUtil.ItemValueFormat(_expNum);
    }

    /// <summary>
    /// Gathers goods from local_add_goods, first the list stored under key -1 and then the list
    /// under the hero's occupation, copying each pair in order. A missing key adds nothing, so if
    /// -1 holds two goods and the occupation one, three views appear with the -1 goods first.
    /// </summary>
    public void CreateRewardList(HKTaskObjective _objective, bool _showEffect = false, int _showMaxNum = -1)
    {
        SetTreasureShow(_objective.m_taskJsonData.add_gold, _objective.m_taskJsonData.add_exp, _objective.m_taskJsonData.add_diamond);
        TreasureShowEffect(_showEffect);
        List<KeyValuePair<int, int>> rewardList = new List<KeyValuePair<int, int>>();
        // The occupation is read from the HKSpriteManager hero at call time, so it matches the
        // current hero.
        int currOccupation = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        int[] allOccupationList = new int[2] { -1, currOccupation };
        int[] array = allOccupationList;
        foreach (int occupation in array)
        {
            List<KeyValuePair<int, int>> goodsList;
            if (_objective.m_taskJsonData.local_add_goods.TryGetValue(occupation, out goodsList))
            {
                foreach (KeyValuePair<int, int> item in goodsList)
                {
                    rewardList.Add(new KeyValuePair<int, int>(item.Key, item.Value));
                }
            }
        }
        CreateRewardList(rewardList, _showEffect);
    }

    /// <summary>
    /// addList must hold exactly three amounts, in the order coin, experience, diamond; any other
    /// count logs a message and returns before labels or grid change.
    /// </summary>
    public void CreateRewardList(List<KeyValuePair<int, int>> _tasKeyValuePair, List<int> addList, int _showMaxNum = -1, bool _showEffect = false, bool needRepositionNow = true)
    {
        if (addList.Count != 3)
        {
            HKDebug.LogMagenta("传入参数错误，数量小于3");
            return;
        }
        int _coinNum = addList[0];
        int _expNum = addList[1];
        int _diamondNum = addList[2];
        SetTreasureShow(_coinNum, _expNum, _diamondNum);
        TreasureShowEffect(_showEffect);
        CreateRewardList(_tasKeyValuePair, _showEffect, -1, needRepositionNow);
    }

    /// <summary>
    /// Sets the labels the same way SetTreasureShow does, never fades them, then shows
    /// cf.GetRewardList() with no cap and no item entry effect.
    /// </summary>
    public void CreateRewardList(HKInstanceConfig _instanceConfig, bool _showEffect = false, int _showMaxNum = -1)
    {
        HKInstanceConfig cf = _instanceConfig;
        m_coinLabel.text = HKNumberUtil.ItemValueFormat(cf.add_gold);
        bool enable = cf.add_diamond > 0;
        m_diamondLabel.gameObject.SetActive(enable);
        m_diamondLabel.text = HKNumberUtil.ItemValueFormat(cf.add_diamond);
        m_expLabel.text = HKNumberUtil.ItemValueFormat(cf.add_exp);
        TreasureShowEffect(false);
        List<KeyValuePair<int, int>> awardItemList = cf.GetRewardList();
        CreateRewardList(awardItemList);
    }

    /// <summary>
    /// Hides the first _itemNum views at once, then fades view i in over 0.15 s after 0.45 +
    /// 0.15·(i+1) s: 0.6, 0.75, 0.9 s for the first three, all after the labels' last fade starts.
    /// tempItem is declared inside the loop, so each timer callback holds its own view.
    /// </summary>
    private void ShowAwardItem(int _itemNum)
    {
        for (int i = 0; i < _itemNum; i++)
        {
            HKRewardItem tempItem = m_rewardItemList[i];
            TweenAlpha.Begin(tempItem.gameObject, 0f, 0f);
            vp_Timer.In(0.45f + 0.15f * (i + 1), delegate
            {
                TweenAlpha.Begin(tempItem.gameObject, 0.15f, 1f);
                tempItem.ShowIntoPar(0f);
            });
        }
    }

    /// <summary>
    /// Resizes only views already pooled; views cloned by a later build keep the prefab's icon
    /// size, so call this after CreateRewardList.
    /// </summary>
    public void SetItemIconScale(int _iconWidth = 100, int _iconHeight = 100)
    {
        foreach (HKRewardItem item in m_rewardItemList)
        {
            item.m_iconSprite.width = _iconWidth;
            item.m_iconSprite.height = _iconHeight;
        }
    }

    /// <summary>
    /// Needs a UIScrollView on this object. Unless its content pivot is Center, the count is
    /// clamped to m_limitNum, the grid is shifted half a cell right, and the clip is centred at
    /// half the total width, count·_width wide and 200 high; 4 items of 300 give centre x 600,
    /// width 1200. With a Center pivot, the UIPanel keeps its size and is recentred at the origin.
    /// </summary>
    public void SetPanelRect(int _showItemNum, float _width)
    {
        UIScrollView panel = GetComponent<UIScrollView>();
        UIPanel clippingPanel = GetComponent<UIPanel>();
        if (panel.contentPivot != UIWidget.Pivot.Center)
        {
            int realShowNum = ((_showItemNum <= m_limitNum) ? _showItemNum : m_limitNum);
            m_itemGrid.cellWidth = _width;
            m_itemGrid.transform.localPosition = new Vector3(_width * 0.5f, 0f, 0f);
            m_itemGrid.Reposition();
            if (clippingPanel != null)
            {
                clippingPanel.SetRect(realShowNum * _width * 0.5f, 0f, realShowNum * _width, 200f);
            }
        }
        else
        {
            clippingPanel.SetRect(0f, 0f, clippingPanel.width, clippingPanel.height);
        }
    }
}
