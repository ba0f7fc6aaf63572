/*
 * Lays out one mail entry: time, title, content and, when the mail has attachments, a grid of
 * reward items with a claim area. SetData fills the text and builds one attachment entry per
 * nonzero currency field and per known goods item. It shows those entries through pooled
 * HKRewardItem objects, then calls Realign. Realign stacks the attachment block under the content,
 * sizes the claim collider and background, and calls UpdateState to tint everything as claimed or
 * unclaimed. ItemHeight exposes the resulting background height, and a tap on the collider sends a
 * read request for the mail.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class HKSingleEmailItem : MonoBehaviour
{
    public UISprite stateIcon;
    public UILabel m_timeLabel;
    public UILabel m_titleLabel;
    public UILabel m_contentLabel;
    public UILabel m_rewardLabel;
    public BoxCollider2D m_getRewardCol;
    public UISprite backgroundSp;

    public UILabel m_goldLabel;
    public UILabel m_expLabel;
    public UILabel m_diamondLabel;
    public UILabel m_guildMoneyLabel;
    public UILabel m_honorLabel;
    public UILabel m_peerageLabel;

    /// <summary>
    /// A pool of reward items kept across SetData calls. Entries past the current attachment count
    /// are hidden, not destroyed.
    /// </summary>
    public List<HKRewardItem> cacheGoodsItemList = new List<HKRewardItem>();

    public GameObject rewardItemPrefab;
    public UIGrid m_itemGrid;
    public UIGrid m_treasureGrid;

    public GameObject fujianGo;
    public UILabel fujianLabel;

    public HKMailVo voData;

    /// <summary>
    /// Computed height in pixels of the whole entry. It is written to backgroundSp.height and read
    /// through ItemHeight.
    /// </summary>
    public float totalHight;
    void Awake()
    {
        UIEventListener.Get(m_getRewardCol.gameObject).onClick += GetAward;

    }

    void Update()
    {
        // Refreshes the relative time text about once every 60 frames instead of every frame.
        if ((Time.frameCount % 60) == 0)
        {
            if (voData != null)
            {
                m_timeLabel.text = "[7eadb8]" + HKChatCutLine.ParseTime(voData.Date, true) + "[-]";
            }
        }
    }

    public void SetData(HKMailVo _data)
    {
        voData = _data;

        // The first fill has no colour tags. The Update refresh later adds them.
        m_timeLabel.text =  HKChatCutLine.ParseTime(voData.Date, true);
        m_titleLabel.text = "[c7e8ef]" + voData.title + "[-]";
        m_contentLabel.text ="[7eadb8]" +voData.content+"[-]";

        // The separate currency labels are always hidden. Currencies are shown as ordinary items
        // in the attachment grid instead.
        m_goldLabel.transform.parent.gameObject.SetActive(false);
        m_expLabel.transform.parent.gameObject.SetActive(false);
        m_diamondLabel.transform.parent.gameObject.SetActive(false);
        m_guildMoneyLabel.transform.parent.gameObject.SetActive(false);
        m_honorLabel.transform.parent.gameObject.SetActive(false);
        m_peerageLabel.transform.parent.gameObject.SetActive(false);

        if(stateIcon!=null)
        {
            List<string> keys = new List<string>();
            keys.AddRange(HKAtlasDefine.CITY_ICON);
            keys.AddRange(HKAtlasDefine.COMMON_ICON);
            // The opened icon is used only when the mail is both read and claimed; any other
            // combination shows the closed icon.
            HKIconManager.SetImage(stateIcon,keys.ToArray(), (_data.isRead && _data.isGetReward) ? HKIconDefine.chat_main_open : HKIconDefine.chat_main_close);
        }

        if (voData.HasFujian())
        {
            if (!fujianGo.gameObject.activeSelf)
            {
                fujianGo.gameObject.SetActive(true);
            }

            EmailFujianItem vo;
            List<EmailFujianItem> itemList = new List<EmailFujianItem>();
            // Each nonzero currency becomes an attachment entry under a fixed item id. Entries are
            // added in a fixed order (gold, diamond, honor, peerage, guild money, sp, exp) before
            // any goods.
            if (voData.gold != 0)
            {
                vo = CreateFujianItem(1311, voData.gold);
                itemList.Add(vo);
            }
            if (voData.diamond != 0)
            {
                vo = CreateFujianItem(1312, voData.diamond);
                itemList.Add(vo);
            }
            if (voData.honor != 0)
            {
                vo = CreateFujianItem(1315, voData.honor);
                itemList.Add(vo);
            }
            if (voData.peerage != 0)
            {
                vo = CreateFujianItem(1316, voData.peerage);
                itemList.Add(vo);
            }
            if (voData.guildMoney != 0)
            {
                vo = CreateFujianItem(1317, voData.guildMoney);
                itemList.Add(vo);
            }
            if (voData.sp != 0)
            {
                vo = CreateFujianItem(1313, voData.sp);
                itemList.Add(vo);
            }
            if (voData.exp != 0)
            {
                vo = CreateFujianItem(1318, voData.exp);
                itemList.Add(vo);
            }
            if (voData.goodsList.Count > 0)
            {
                HKItemDataBase refItemData;
                for (int i = 0; i < voData.goodsList.Count; i++)
                {
                    refItemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(voData.goodsList[i].itemId);
                    // Goods whose id has no item data are skipped, so the grid can hold fewer
                    // entries than goodsList.
                    if (refItemData != null)
                    {
                        vo = CreateFujianItem(refItemData.id, voData.goodsList[i].num);
                        itemList.Add(vo);
                    }
                }
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                 vo = itemList[i];
                 // Entries are filled in list order, reusing pool slot i for entry i.
                 ShowRewardItem(i, vo.itemId, vo.num);
            }
            m_itemGrid.Reposition();

            // Leftover pool items from an earlier, longer mail are hidden. For example, 3 entries
            // with 5 pooled leaves slots 3 and 4 inactive.
            if (cacheGoodsItemList.Count > itemList.Count)
            {
                for (int i = itemList.Count; i < cacheGoodsItemList.Count; i++)
                {
                    cacheGoodsItemList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (fujianGo.gameObject.activeSelf)
            {
                fujianGo.gameObject.SetActive(false);
            }
        }
        Realign();
    }

    private EmailFujianItem CreateFujianItem(int id,int num)
    {
        return new EmailFujianItem() { itemId = id, num = num };
    }

    void Realign()
    {
        // Content bottom is its distance from the top plus its height, plus a 20 pixel gap.
        totalHight = Mathf.Abs(m_contentLabel.transform.localPosition.y) +m_contentLabel.height+20f;
        if (voData.HasFujian())
        {
            fujianGo.transform.localPosition = new Vector3(fujianGo.transform.localPosition.x, totalHight * (-1f), fujianGo.transform.localPosition.z);
            // The grid is moved down by half a cell below the attachment label, so its first row's
            // centre lands one half cell lower.
            float offsetY = Mathf.Abs(fujianLabel.transform.localPosition.y) + m_itemGrid.cellHeight * 0.5f;
            m_itemGrid.transform.localPosition = new Vector3(m_itemGrid.transform.localPosition.x, offsetY * (-1f), m_itemGrid.transform.localPosition.z);
            // Grid height is rows times cell height. For example, 7 children at 5 per line and a
            // cell height of 100 give 2 rows, or 200.
            float girdHight = Mathf.CeilToInt(m_itemGrid.GetChildList().Count / (float)m_itemGrid.maxPerLine) * m_itemGrid.cellHeight;
            m_getRewardCol.size = new Vector2(1070f, girdHight);
            // The collider is 1070 wide and spans the grid's height. Its centre is half that
            // height down, so it covers the grid from its top edge.
            m_getRewardCol.center = new Vector2(0f, girdHight * (-0.5f));
            if (girdHight > 0)
            {
                // A 20 pixel gap is added under a non-empty grid, and another 20 below that. For
                // example, 200 becomes 240 added to the total.
                girdHight += 20f;
            }
            totalHight += girdHight+20f;
            // Claim tinting is applied only to mails with attachments. Mails without them never
            // touch the collider or reward label.
            UpdateState();
        }

        // Rounded up so the background is never shorter than the computed content.
        backgroundSp.height = Mathf.CeilToInt(totalHight);
    }

    public void UpdateState()
    {
        // Looks up every sprite and label under both grids, including each reward item's own icon
        // and count.
        List<UISprite> itemSps = NGUITools.FindInChildren<UISprite>(m_itemGrid.gameObject);
        List<UILabel> itemLbs = NGUITools.FindInChildren<UILabel>(m_itemGrid.gameObject);

        List<UISprite> treasureSps = NGUITools.FindInChildren<UISprite>(m_treasureGrid.gameObject);
        List<UILabel> treasureLbs = NGUITools.FindInChildren<UILabel>(m_treasureGrid.gameObject);

        if (!voData.isGetReward)
        {
            // Unclaimed: the collider accepts taps, sprites keep their normal colours and labels
            // get the light text colours.
            m_rewardLabel.text = "点击领取";
            m_getRewardCol.enabled = true;
            for (int i = 0; i < itemSps.Count; i++)
            {
                itemSps[i].color = Color.white;
            }

            for (int i = 0; i < treasureSps.Count; i++)
            {
                treasureSps[i].color = Color.white;
            }
            for (int i = 0; i < itemLbs.Count; i++)
            {
                itemLbs[i].color = new Color(199.0f / 255.0f, 232 / 255.0f, 239 / 255.0f);
            }
            for (int i = 0; i < treasureLbs.Count; i++)
            {
                treasureLbs[i].color = new Color(47 / 255.0f, 220 / 255.0f, 214 / 255.0f);
            }

        }
        else
        {
            // Claimed: the collider is disabled so no further read requests can be sent, sprites
            // turn black and labels turn grey.
            m_rewardLabel.text = "已领取";
            m_getRewardCol.enabled = false;
            for (int i = 0; i < itemSps.Count; i++)
            {
                itemSps[i].color = Color.black;
            }

            for (int i = 0; i < treasureSps.Count; i++)
            {
                treasureSps[i].color = Color.black;
            }
            for (int i = 0; i < itemLbs.Count; i++)
            {
                itemLbs[i].color = Color.gray;
            }
            for (int i = 0; i < treasureLbs.Count; i++)
            {
                treasureLbs[i].color = Color.gray;
            }
        }
    }

    public int ItemHeight { get { return backgroundSp.height; } }

    private void ShowRewardItem(int _index, int _itemId, int _itemIconNum)
    {
        HKRewardItem item;

        // Reuses the pooled item at this index if one exists. Otherwise it makes a new one under
        // the item grid and adds it to the pool.
        if (cacheGoodsItemList.Count > _index)
        {
            item = cacheGoodsItemList[_index];
            item.gameObject.SetActive(true);
        }
        else
        {
            GameObject go = UnityEngine.Object.Instantiate(rewardItemPrefab);
            go.transform.parent = m_itemGrid.transform;
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localScale = UnityEngine.Vector3.one;
            go.gameObject.SetActive(true);
            item = go.GetComponent<HKRewardItem>();
            cacheGoodsItemList.Add(item);
        }

        if (!item.gameObject.activeSelf)
        {
            item.gameObject.SetActive(true);
        }
        // Named from 5 upward by index, so the first entry is named "5".
        item.gameObject.name = (5 + _index).ToString();
        item.SetShowInfo(_itemId, _itemIconNum, false, true, true);

    }
   
    /// <summary>
    /// The tap itself only plays a sound and sends the read request with the mail id; it changes no
    /// local state.
    /// </summary>
    void GetAward(GameObject go)
    {
          HKAudioCommon.playOk();
          HKRequestManager.getInstance().ReadEmail(voData.mail_id);
    }
}
