/*
 * Shows profit rows for up to items.Length players, wraps the tier labels once in a grade color,
 * and then makes itself visible; the close button routes back through
 * HKRiftNetData.CloseRiftGetProfitTipsWin.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKRiftProfitTipsWindow : HKUIWindowBase {

    public GameObject closeBGObj;           ///<关闭按钮
    public HKRiftProfitTipsItem[] items;          ///< 物品格子，
    public UILabel[] labelProfitTimes;      ///< 战利品收益加成系数

    void Start() {
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
    }

    /// <summary>
    /// 设置战利品收益
    /// </summary>
    /// <param name="_list">收益列表</param>
    public void SetData(List<RiftProfitTipsItemModel> _list) {
        if (null == _list) {
            return;
        }
        for (int i = 0; i < items.Length; i++) {
            // Rows beyond the list are hidden, and entries beyond items.Length are not shown; a
            // null list changes nothing and leaves the window hidden or shown as it was.
            if (_list.Count > i) {
                items[i].gameObject.SetActive(true);
                items[i].SetData(_list[i]);
            }else {
                items[i].gameObject.SetActive(false);
            }
        }
        // The color tag is added only while the first label has no '[' yet, so repeated calls do
        // not wrap the text again. Label i gets grade Length - i, the same top-down order as the
        // tier labels in each row.
        if (labelProfitTimes[0].text.IndexOf('[') < 0) {
            for (int i = 0; i < labelProfitTimes.Length; i++) {
                labelProfitTimes[i].text = string.Format("[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)(labelProfitTimes.Length - i)), labelProfitTimes[i].text);
            }
        }
        this.gameObject.SetActive(true);
    }

    private void OnCloseClick(GameObject go) {
        HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().CloseRiftGetProfitTipsWin(1);
    }
}
