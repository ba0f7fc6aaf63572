/*
 * Shows one day of the gift list. SetData fills the title and reward icons from an HKGiftData,
 * reusing a pool of HKRewardItem objects, then UpdateState tints the rewards and sets the claim
 * button for the day's state. State 0 is claimable, 1 is already claimed, and 2 shows a disabled
 * claim button. Clicking the button sends a claim request for the day, and
 * HKGiftWindow.ChangeGiftState calls UpdateState again for a given day.
 */
using UnityEngine;
using System.Collections.Generic;
public class HKGiftItem : MonoBehaviour {

    public UILabel titleLabel;

	/// <summary>
	/// 领取按钮
	/// </summary>
	[SerializeField]
	public UIButton stateBtn;
	
	[SerializeField]
	public UILabel stateLabel;
	public UIGrid item_grid;
    public GameObject itemPrefab;
    public HKGiftData data;

    //缓存物品数组
    private List<HKRewardItem> cacheItemList = new List<HKRewardItem>();


	void Start () {
		EventDelegate.Add (stateBtn.onClick, OnBtnClick);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    #region 数据
    public void SetData(HKGiftData _data)
    {
        this.data = _data;
        if (data == null)
            return;

        titleLabel.text = string.Format("第{0}天", data.day);
        // Pooled items are reused by index and created only past the pool's end: 3 rewards with 5
        // cached reuse items 0 to 2 and hide items 3 and 4 below, while 6 rewards with 5 cached
        // create one more.
        for (int i = 0; i < data.itemList.Count;i++ )
        {
            HKRewardItem item;
            if (i < cacheItemList.Count)
            {
                item = cacheItemList[i];

            }
            else
            {
                GameObject clone = Instantiate(itemPrefab);
                // Local position and scale are reset after parenting so the clone starts at the
                // grid's scale; the grid places it when repositionNow is set.
                clone.transform.parent = item_grid.transform;
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localScale = Vector3.one;
                item = clone.GetComponent<HKRewardItem>();
                cacheItemList.Add(item);
            }
            //无表数据的
            item.gameObject.SetActive(true);
            item.SetShowInfo(data.itemList[i].Key, data.itemList[i].Value, false, true, true);
        }

        //不足则用setActive false 隐藏
        if (data.itemList.Count < cacheItemList.Count)
        {
            for (int i = data.itemList.Count; i < cacheItemList.Count;i++ )
            {
                cacheItemList[i].gameObject.SetActive(false);

            }
        }
        item_grid.repositionNow = true;
        UpdateState();
    }
    #endregion

    void OnBtnClick()
    {
        UIButton button = UIButton.current;
        if (button == this.stateBtn)
        {
            // The day is cast to a byte, so values above 255 wrap.
            HKRequestManager.getInstance().reqGetGift((byte)data.day);
        }
    }
    public void UpdateState()
    {
        // These lists take every sprite and label under the grid, including those of hidden pool
        // items.
        List<UISprite> spriteList = NGUITools.FindInChildren<UISprite>(item_grid.gameObject);
        List<UILabel> labelList = NGUITools.FindInChildren<UILabel>(item_grid.gameObject);
        //此处为已领取
        if (data.state == 1)
        {
            //表示已经领取了
            foreach (UISprite spr in spriteList)
            {
                spr.color = Color.black;
            }
            foreach (UILabel label in labelList)
            {
                label.color = Color.gray;
            }
            // Every cached item, hidden or not, gets its count label replaced.
            foreach (HKRewardItem item in cacheItemList)
            {
                item.numLabel.text = "已领取";
            }
        }
        else
        {
            // States 0 and 2 both take this branch, so the rewards of a state-2 day keep normal
            // colors.
            foreach (UISprite spr in spriteList)
            {
                spr.color = Color.white;
            }
            foreach (UILabel label in labelList)
            {
                label.color = new Color(94 / 255.0f, 116 / 255.0f, 121 / 255.0f);
            }
        }

        HKUIButton hkBtn= stateBtn.GetComponent<HKUIButton>();
        // The tips marker shows only in state 0.
        hkBtn.IsShowTips = data.state == 0;
        //可领取状态
        if (data.state == 0)
        {
            stateBtn.tweenTarget.GetComponent<UISprite>().color = Color.white;
            //设置所有颜色  统一为白
            stateBtn.defaultColor = Color.white;
            stateBtn.disabledColor = Color.white;
            stateBtn.hover = Color.white;
            stateBtn.pressed = Color.white;
            // Only state 0 enables the collider, so only a claimable day can be clicked.
            stateBtn.collider2D.enabled = true; 
            stateLabel.text = "领  取";
            stateLabel.color = new Color(94 / 255.0f, 116 / 255.0f, 121 / 255.0f);
            stateBtn.UpdateColor(true);


            

        }
        //已领取状态
        else if (data.state == 1)
        {
            stateBtn.tweenTarget.GetComponent<UISprite>().color = Color.black;
            //设置所有颜色  统一为黑
            stateBtn.defaultColor = Color.black;
            stateBtn.disabledColor = Color.black;
            stateBtn.hover = Color.black;
            stateBtn.pressed = Color.black;
            stateBtn.collider2D.enabled = false;
            stateLabel.text = "已 领 取";
            stateLabel.color = new Color(127 / 255.0f, 127 / 255.0f, 127 / 255.0f);
            stateBtn.UpdateColor(true);

        }
        else if (data.state == 2)
        {
			stateBtn.tweenTarget.GetComponent<UISprite>().color = Color.black;
            //设置所有颜色  统一为黑
            stateBtn.defaultColor = Color.black;
            stateBtn.disabledColor = Color.black;
            stateBtn.hover = Color.black;
            stateBtn.pressed = Color.black;
            stateBtn.collider2D.enabled = false;
            // State 2 uses the same black button without a collider as a claimed day, but keeps
            // the claim text.
            stateLabel.text = "领  取";
            stateLabel.color = new Color(127 / 255.0f, 127 / 255.0f, 127 / 255.0f);
            stateBtn.UpdateColor(true);
        }

    }
}
