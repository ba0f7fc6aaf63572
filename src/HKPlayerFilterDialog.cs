/*
 * Shows recommended players in pooled rows and lets the player refresh the list or send friend
 * requests to every shown player at once. SetData fills the rows and rebuilds playerIdList, which
 * the send-all button passes to the request before asking for a fresh list. Clicking the
 * background mask hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 推荐好友对话框
/// </summary>
public class HKPlayerFilterDialog : MonoBehaviour
{
    public GameObject playerItemPrefab;
    public UIGrid item_grid;

    public UIButton refreshBtn;
    public UIButton makingAllBtn;

    public GameObject maskBg;

    /// <summary>
    /// Row pool that grows but never shrinks. With three cached rows and five players, three rows
    /// are reused and two are created.
    /// </summary>
    public List<HKFriendItem> cacheItemList;

    /// <summary>
    /// Ids of the players currently shown; rebuilt on each SetData.
    /// </summary>
    private List<int> playerIdList = new List<int>();

    private void Awake()
    {
         EventDelegate.Add(refreshBtn.onClick, OnBtnClick);
        EventDelegate.Add(makingAllBtn.onClick, OnBtnClick);

        UIEventListener.Get(maskBg).onClick += OnMaskClick;
    }

    private void OnMaskClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == refreshBtn)
        {
            HKRequestManager.getInstance().ReqAutoMakingFriendList();
        }
        else if (btn == makingAllBtn)
        {
            // Sends requests to the players from the last SetData, then asks for a new
            // recommendation list.
            HKRequestManager.getInstance().ReqMakingFriendByID(playerIdList);
            HKRequestManager.getInstance().ReqAutoMakingFriendList();
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void SetData(List<HKFriendVo> playerList)
    {
        if (!gameObject.activeSelf)
        {
            Open();
        }

        // Cleared first so the ids match only the rows filled below.
        playerIdList.Clear();

		HKFriendItem item;

        for (int i = 0; i < playerList.Count; i++)
        {
			if(i < cacheItemList.Count)
			{
				item = cacheItemList[i];
			}
			else
			{
	            GameObject go = Instantiate(playerItemPrefab);
	            go.transform.parent = item_grid.transform;
	            go.transform.localScale = Vector3.one;

	            item = go.GetComponent<HKFriendItem>();
				cacheItemList.Add(item);
			}

			if(!item.gameObject.activeSelf)
			{
				item.gameObject.SetActive(true);
			}

            item.onItemClick = OnItemClick;
            item.SetData(playerList[i]);
            playerIdList.Add(playerList[i].player_id);
        }
		// Surplus pooled rows are hidden, not destroyed. Going from five players to two hides rows
		// two to four.
		for(int i=playerList.Count;i<cacheItemList.Count;i++)
		{
			cacheItemList[i].gameObject.SetActive(false);
		}

        // Makes the grid lay out the changed set of visible rows again.
        item_grid.repositionNow = true;

        // Send-all is disabled when there are no players to send requests to.
        makingAllBtn.isEnabled = playerList.Count > 0;
    }

    private void OnItemClick(BaseListItem _item)
    {
    }
}
