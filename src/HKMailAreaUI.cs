/*
 * Pooled list of mail rows for the mail channel, with the two buttons wired straight to the
 * read-all and clear-all requests. Refresh reuses row components across calls: it grows the pool
 * only as far as the mail count needs, fills and shows the rows in use, hides the rest, then lays
 * out the table again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天窗口的邮件频道：邮件列表(HKSingleEmailItem)，一键领取、一键清空
/// </summary>
public class HKMailAreaUI : MonoBehaviour
{
    public GameObject mailItemPrefab;
    public UITable item_table;
    public UIButton readAllBtn;
    public UIButton clearBtn;

    private readonly List<HKSingleEmailItem> cacheItemList = new List<HKSingleEmailItem>();

    /// <summary>
    /// The buttons call the request manager directly; this component does not change its list
    /// afterwards, so the rows stay as they are until Refresh is called again.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(readAllBtn.onClick, HKRequestManager.getInstance().ReadAllEmail);
        EventDelegate.Add(clearBtn.onClick, HKRequestManager.getInstance().ClearAllEmail);
    }

    public void Refresh(HKContactsData _data)
    {
        List<HKMailVo> mailList = _data.MailList;
        for (int i = 0; i < mailList.Count; i++)
        {
            // The pool grows by exactly one row whenever the index reaches its size, so it always
            // ends up at least as long as the largest list seen so far.
            if (i == cacheItemList.Count)
            {
                cacheItemList.Add(NGUITools.AddChild(item_table.gameObject, mailItemPrefab).GetComponent<HKSingleEmailItem>());
            }
            cacheItemList[i].name = i.ToString();
            cacheItemList[i].gameObject.SetActive(true);
            cacheItemList[i].SetData(mailList[i]);
        }
        // Rows beyond the current count are hidden, not destroyed. With 5 pooled rows and 3 mails,
        // rows 3 and 4 are hidden and kept for later.
        for (int i = mailList.Count; i < cacheItemList.Count; i++)
        {
            cacheItemList[i].gameObject.SetActive(false);
        }
        item_table.Reposition();
    }
}
