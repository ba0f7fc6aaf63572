/*
 * Shows a popup listing every reward for a cumulative sign-in milestone from a Table_SignInModel,
 * and closes it when the mask is clicked. SetData turns gold, experience and diamonds into pseudo
 * item ids 102, 103 and 104 and merges them with the model's item rewards. It then fills pooled
 * HKSignInRewardItem cells under the grid, creating cells only when the pool is short and hiding
 * any left over.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKSignInMoreRewardUI : MonoBehaviour {


    public UISprite maskSp;
    public UIGrid grid;
    public GameObject itemPrefab;
    public UILabel tipLabel;

    /// <summary>
    /// Pool of cells reused across calls; the cell at index i shows the i-th key.
    /// </summary>
    public List<HKSignInRewardItem> cacheItemList;
    
    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(maskSp.gameObject).onClick += OnClose;
    }

    // Update is called once per frame
    void Update () {
	
	}


    public void SetData(Table_SignInModel model)
    {
        tipLabel.text = string.Format("[7eadb8]累计签到[77e8ef]{0}[-]天可领取[-]", model.day);
        
        Dictionary<int,int> dict=new Dictionary<int, int>();
        if (model.reward_gold != 0)
        {
            // A RewardItemList entry with one of these pseudo ids would make the later Add throw.
            dict.Add(102, model.reward_gold);
             
        }

        if (model.reward_exp != 0)
        {
            dict.Add(103, model.reward_exp);

        }

        if (model.reward_diamod != 0)
        {
            dict.Add(104, model.reward_diamod);

        }

        foreach (var item in model.RewardItemList)
        {
            dict.Add(item.Key, item.Value);
        }


        gameObject.SetActive(true);
        maskSp.gameObject.SetActive(true);
        HKSignInRewardItem rewardItem;
        var keyList = dict.Keys.ToList();

        // A lone reward is padded with id 0, which HKSignInRewardItem draws as a blank cell, so
        // two cells are laid out.
        if (keyList.Count == 1)
        {
            keyList.Add(0);
        }

        for (var i = 0; i < keyList.Count; i++)
        {
            var itemId = keyList[i];
            if (i < cacheItemList.Count)
            {
                rewardItem = cacheItemList[i];
                rewardItem.gameObject.SetActive(true);
            }
            else
            {
                var item = Instantiate(itemPrefab);
                item.transform.parent = grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetActive(true);
                rewardItem = item.GetComponent<HKSignInRewardItem>();
                cacheItemList.Add(rewardItem);
                
            }
            rewardItem.SetData(itemId, itemId==0 ? 0 : dict[itemId]);
        }

        if (dict.Count < cacheItemList.Count)
        {
            for (int i = keyList.Count; i < cacheItemList.Count; i++)
            {
                cacheItemList[i].gameObject.SetActive(false);
            }
        }

        // Asks the grid to lay the cells out again after their activation changed.
        grid.repositionNow = true;
    }

    public void OnClose(GameObject go)
    {
        gameObject.SetActive(false);
        maskSp.gameObject.SetActive(false);
    }
}
