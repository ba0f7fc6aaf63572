/*
 * Shows the no-data label when the list is empty, and passes the entries, boxed as objects, to the
 * list container.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKUIHuntKillRankingWindow:MonoBehaviour
{
    public UILabel labelNoData;
    public AdvenceListContent m_wrap;
    public void SetData(List<HKRankingListData> _list)
    {
        this.labelNoData.gameObject.SetActive(_list.Count <= 0);
        m_wrap.setData(_list.ConvertAll<object>(l=>l));
    }
}
