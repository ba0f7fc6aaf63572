/*
 * Lists the gift days from HKGiftDataManager.giftDataList as pooled HKGiftItem rows and fills them
 * in OnOpen. Opening adds JoyPanel to HKUIManager's ban list, and in this class only the
 * background click removes that ban, just before it closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGiftWindow : HKUIWindowBase {
    public GameObject giftItemPrefab;
    public UIGrid giftItem_grid;
    public UISprite backGroundSp;

    //缓存礼包数据
    public List<HKGiftItem> cacheGiftItemList = new List<HKGiftItem>();
	void Start () {
        UIEventListener.Get(backGroundSp.gameObject).onClick += OnBgClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void OnOpen()
    {
        base.OnOpen();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
        this.SetData();

    }



    public void SetData()
    {
        List<HKGiftData> cacheList = HKSingletonMonoBehaviour<HKGiftDataManager>.GetInstance().giftDataList;
        // Rows are reused by index, new ones are instantiated past the pool's end, and extra rows
        // are hidden below, as in HKGiftItem.SetData.
        for (int i = 0; i < cacheList.Count;i++ )
        {
            HKGiftItem itemData;
            if (i < cacheGiftItemList.Count)
            {
                itemData = cacheGiftItemList[i];

            }
            else
            {
                GameObject clone = Instantiate(giftItemPrefab);
                clone.transform.parent = giftItem_grid.transform;
                clone.transform.localScale = Vector3.one;
                clone.transform.localPosition = Vector3.zero;
                itemData = clone.GetComponent<HKGiftItem>();
                cacheGiftItemList.Add(itemData);
            }
            itemData.gameObject.SetActive(true);
            itemData.SetData(cacheList[i]);
        }

        //不足则用setActive false 隐藏
        if (cacheList.Count < cacheGiftItemList.Count)
        {
            for (int i = cacheList.Count; i < cacheGiftItemList.Count; i++)
            {

                cacheGiftItemList[i].gameObject.SetActive(false);
            }
        
        }
        giftItem_grid.repositionNow = true;



    }

    /// <summary>
    /// Refreshes the first active row whose data has this day. It only re-reads that row's
    /// data.state, so the new state must already be written into the HKGiftData object the row
    /// holds.
    /// </summary>
    public void ChangeGiftState(int day)
    {
        for (int i = 0; i < cacheGiftItemList.Count;i++ )
        {
            HKGiftItem cellItem = cacheGiftItemList[i];
            if (cellItem.gameObject.activeInHierarchy)
			{
				if (cellItem.data != null && cellItem.data.day == day)
				{
					cellItem.UpdateState();
					break;
				}
			}
        }
    }



    void OnBgClick(GameObject go)
    {
        
        // Removes the JoyPanel ban added in OnOpen before closing.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.GiftWindow, true);
    }
}
