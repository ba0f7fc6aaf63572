/*
 * A popup for changing a guild member's position. SetData counts the members in each position,
 * then builds or reuses one item per position the local player may assign, hides any leftover
 * items and repositions the table. On confirm, the ticked visible item is read; if it differs from
 * the member's current position and the guild data allows the change, a request is sent. Items are
 * pooled in itemList and reused, not destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuildChangePlaceTips : MonoBehaviour
{
    public GameObject closeObj;
    public GameObject closeBGObj;

    public UISprite spriteBG;
    public GameObject topObj;
    public GameObject downObj;
    public UITable table;
    public GameObject itemObj;

    public UIButton btnConfirm;

    /// <summary>
    /// The member being edited; SetData sets it and confirm reads it.
    /// </summary>
    GuildManageItemModel currModel;

    /// <summary>
    /// Headcount per position, rebuilt by SetPlaceNum on every SetData.
    /// </summary>
    Dictionary<int, int> placeNumDic = new Dictionary<int, int>();
    List<HKGuildChangePlaceItem> itemList = new List<HKGuildChangePlaceItem>();

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(btnConfirm.onClick, OnBtnClick);

        UIEventListener.Get(closeObj).onClick += OnCloseClick;
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
    }

    void OnBtnClick()
    {
        UIButton click = UIButton.current;
        if (click == btnConfirm)
        {
            int placeSelected = GetPlaceSelected();

            // 0 is both the no-selection result and a real position. It is accepted as a choice
            // only when the player's own position is 0, the only case where position 0 is listed.
            if(placeSelected == 0 && HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place != 0)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("请选择职位", false);
                return;
            }
            // Choosing the member's current position closes the popup without a request.
            if (placeSelected == currModel.place)
            {
                this.gameObject.SetActive(false);
                return;
            }

            // When the guild-data check fails, no request is sent and the popup stays open.
            if(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildChangePlace(currModel.id, placeSelected, true))
            {
                HKRequestManager.getInstance().GuildPlaceChange(currModel.id, placeSelected);
            }
        }
    }

    void OnCloseClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    void ClearItemSelect()
    {
        for(int i = 0, count = itemList.Count; i < count; i++)
        {
            itemList[i].toggle.value = false;
        }
    }

    public void SetData(List<GuildManageItemModel> guildItemModelList, GuildManageItemModel _model)
    {
        currModel = _model;
        SetPlaceNum(guildItemModelList);

        HKGuildChangePlaceItem item;
        GameObject go;
        int currNum = 0;

        int length = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().places.Length;
        // Listed positions start one below the player's own: at place 2 with 6 places, positions 3
        // to 5 are listed. A player at place 0 sees every position, starting from 0.
        int position = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place + 1;
        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place == 0)
        {
            position = 0;
        }


            for (int i = 0; i < length - position; i++)
        {
            if(itemList.Count > i)
            {
                item = itemList[i];
            }
            else
            {
                // New items are parented under the table with position and scale reset so the
                // table can lay them out.
                go = Object.Instantiate(itemObj);
                item = go.GetComponent<HKGuildChangePlaceItem>();
                item.transform.parent = table.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;

                itemList.Add(item);
            }

            item.gameObject.SetActive(true);
            item.name = i.ToString();

            // A position nobody holds shows a count of 0.
            currNum = placeNumDic.ContainsKey(i + position) ? placeNumDic[i + position] : 0;

            item.SetData(i + position, currNum, _model.place);
        }

        this.gameObject.SetActive(true);

        // Pooled items beyond the count needed are hidden, not destroyed.
        if(itemList.Count > (length - position))
        {
            for(int i = (length - position); i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }

        table.Reposition();
    }

    private void SetPlaceNum(List<GuildManageItemModel> guildItemModelList)
    {
        placeNumDic.Clear();
        // An empty member list leaves every count at 0, including the player's own position.
        if (guildItemModelList.Count == 0)
        {
            return;
        }
        // A player at position 0 counts once there, because the loop below skips the player's own
        // id.
        if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place == 0)
        {
            placeNumDic.Add(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place, 1);
        }

        GuildManageItemModel gmItem;
        for (int i = 0, count = guildItemModelList.Count; i < count; i++)
        {
            gmItem = guildItemModelList[i];

            if (gmItem.id == HKSpriteManager.heroId)
                continue;

            // Only positions with a higher index than the player's own are counted, matching the
            // positions SetData lists.
            if (gmItem.place > HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place)
            {
                if (!placeNumDic.ContainsKey(gmItem.place))
                {
                    placeNumDic.Add(gmItem.place, 0);
                }
                placeNumDic[gmItem.place] = placeNumDic[gmItem.place] + 1;
            }

        }
    }

    int GetPlaceSelected()
    {
        HKGuildChangePlaceItem item;
        for(int i = 0, count = itemList.Count; i < count; i++)
        {
            item = itemList[i];
            // Hidden pooled items may still have a ticked toggle, so only active items count, and
            // the first ticked one is taken.
            if (item.gameObject.activeInHierarchy && item.GetIsSelected())
            {
                return item.currPlace;
            }
        }
        return 0;
    }

    void ChangeUI()
    {
        int h1 = 125;
        int h2 = 202;
        int h3 = 100;
        int h4 = 50;

        int length = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().places.Length - HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().place - 1;
        // The background grows with the number of two-item rows. With 5 listed positions, a is 3
        // and the height is 125 + 202 + 300 + 100 + 40 = 767.
        int a = length / 2;
        if(length % 2  != 0)
        {
            a++;
        }
        int bgHeight = h1 + h2 + h3 * a + (a - 1) * h4 + 40;
        spriteBG.height = bgHeight;

        int topY = (bgHeight / 2 - 20);
        topObj.transform.localPosition = new Vector3(0, topY, 0);
        downObj.transform.localPosition = new Vector3(0, -bgHeight / 2 + 20, 0);

        // The table's top sits h1 below the top edge, offset by the table's vertical padding.
        float y = bgHeight / 2 - 20 - h1 + table.GetComponent<UITable>().padding.y;
        table.transform.localPosition = new Vector3(table.transform.localPosition.x, y, 0);
    }
}
