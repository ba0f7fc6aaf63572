/*
 * Shows one welfare reward row. SetData stores an HKWelfareData, then sets the get button, its
 * enabled state and the accepted marker from completion and canGetReward, and fills the reward
 * items. The get button passes the data to onGetReward, and the goto button calls
 * HKSDKUtils.FiveStartsActivity with the data id. Reward items are never created here;
 * CreateRewardList only fills or hides the entries already in rewardItemList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class HKSpecialItemB : MonoBehaviour
{
    public delegate void OnGetRewardDelegate(HKWelfareData _item);
    
	public UIButton getBtn;
	public UISprite acceptedBtn;
    public UIButton gotoBtn;

	public HKWelfareData dataVo;
	public OnGetRewardDelegate onGetReward;
	public List<HKRewardItem> rewardItemList = new List<HKRewardItem>();


	void Awake()
	{
		EventDelegate.Add(this.getBtn.onClick, OnBtnClick);
        EventDelegate.Add(gotoBtn.onClick, OnBtnClick);
	}

	void OnBtnClick()
	{
		UIButton btn = UIButton.current;
		if (btn == this.getBtn)
		{
			if (onGetReward != null)
			{
				onGetReward(this.dataVo);
			}
		}
		else if (btn == this.gotoBtn)
		{
            HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().FiveStartsActivity(dataVo.id);
		}
	}
	public void SetData(HKWelfareData vo)
	{	
		dataVo = vo;
        // The goto button is shown in every state.
        if (!gotoBtn.gameObject.activeSelf)
        {
            gotoBtn.gameObject.SetActive(true);
        }

		// There are three states. A complete task hides get and shows accepted. A claimable task
		// shows get enabled. Otherwise get is shown but disabled, and accepted is hidden.
		if (dataVo.isComplete)
		{
            if (this.getBtn.gameObject.activeSelf)
            {
                this.getBtn.gameObject.SetActive(false);
            }

            if (!acceptedBtn.gameObject.activeSelf)
            {
                acceptedBtn.gameObject.SetActive(true);
            }
		}
		else
		{
			if (dataVo.canGetReward())
			{
                if (!this.getBtn.gameObject.activeSelf)
                {
                    this.getBtn.gameObject.SetActive(true);
                }
                this.getBtn.isEnabled = true;


                if (acceptedBtn.gameObject.activeSelf)
                {
                    acceptedBtn.gameObject.SetActive(false);
                }
			}
			else
			{
                if (!this.getBtn.gameObject.activeSelf)
                {
                    this.getBtn.gameObject.SetActive(true);
                }
                this.getBtn.isEnabled = false;

                if (acceptedBtn.gameObject.activeSelf)
                {
                    acceptedBtn.gameObject.SetActive(false);
                }
			}
		}
        

        Dictionary<int, List<KeyValuePair<int, int>>> rewardDict = dataVo.local_add_goods;// KeyValuePair = <itemID,itemCount>
        List<KeyValuePair<int, int>> totalItemListDataTemp = new List<KeyValuePair<int, int>>();

        List<KeyValuePair<int, int>> tempList;
        HKSpriteData lvData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        int lvOccu = lvData.occupation;// 主角职业
        // Occupation rewards come before the -1 entries here, the reverse of HKCarnivalItem. Only
        // gold (102) and diamond (104) are appended, with no exp entry.
        int[] totalDict = new int[2]{ lvOccu , -1}; 
        foreach (int key in totalDict)
        {
            if (rewardDict.TryGetValue(key, out tempList))
            {
                foreach (var item in tempList)
                {
                    totalItemListDataTemp.Add(new KeyValuePair<int, int>(item.Key, item.Value));
                }
            }
        }
		if (dataVo.add_gold != 0)
		{
			totalItemListDataTemp.Add(new KeyValuePair<int, int>(102, dataVo.add_gold));
		}
		if (dataVo.add_diamond != 0)
		{
            totalItemListDataTemp.Add(new KeyValuePair<int, int>(104, dataVo.add_diamond));
		}
		this.CreateRewardList(totalItemListDataTemp);
	}

	/// <summary>
	/// Pairs beyond rewardItemList.Count are dropped; e.g. 4 items with 6 pairs show the first 4,
	/// and 4 items with 2 pairs hide the last 2.
	/// </summary>
	public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData)
	{
        for (int i = 0; i < rewardItemList.Count; i++)
        {
            HKRewardItem HKRewardItem = rewardItemList[i];
            if (i < _itemListData.Count)
            {
                KeyValuePair<int, int> kv = _itemListData[i];
                HKRewardItem.SetShowInfo(kv.Key, kv.Value, false, true, true);
                HKRewardItem.gameObject.SetActive(true);
            }
            else
            {
                HKRewardItem.gameObject.SetActive(false);
            }
        }

	}
}
