/*
 * Result window for hunting, with three panels: a single result, a ten-result list, and a
 * mercenary detail view that opens over them. Clicking an entry in either list goes to one
 * handler. A mercenary entry opens the detail view and turns off the list's particles. An item
 * entry opens the item information window. Closing the window tells HKMercenGetManager so it can
 * restore the mercenary window's 3D model.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 猎魂窗口
/// </summary>
public class HKMercenGetWindow : HKUIWindowBase
{
    /// <summary>
    /// 猎魂得到界面
    /// </summary>
    public HKMercenRecruitDetail detail;
    /// <summary>
    /// 佣兵猎魂得到物品界面
    /// </summary>
    public HKMercenRecruitItemDetail itemDetail;
    /// <summary>
    /// 十次猎魂界面
    /// </summary>
    public HKMercenRecruitTenDetail tenDetail;

    private void Awake()
    {
        // The detail panel's close sprite is wired here. It closes only the detail view, not the
        // whole window.
        UIEventListener.Get(detail.sprite_Close.gameObject).onClick += CloseMercenDetail;
    }

    private void Start()
    {
        // Both list panels send clicks to the same handler, so each branch in OnTenItemClick
        // covers entries from either panel.
        tenDetail.OnTenItemClick += OnTenItemClick;
        itemDetail.OnItemDetailClick += OnTenItemClick;
    }
    public override void OnClose()
    {
        // Runs before base.OnClose so the mercenary window's model comes back as this window goes
        // away.
        HKSingletonMonoBehaviour<HKMercenGetManager>.GetInstance().OnCloseWin();
        base.OnClose();
    }

    public void ClearDetailWin()
    {
        itemDetail.gameObject.SetActive(false);
        tenDetail.gameObject.SetActive(false);
        itemDetail.gameObject.SetActive(false);
    }

    public void SetTenData(List<HKMercenAndItemModel> _tenList)
    {
        ClearDetailWin();
        tenDetail.SetData(_tenList);
    }

    private void OnTenItemClick(HKMercenRecruitTenItem _item)
    {
        if (_item.currData.type == HKMercenAndItemModel.recruityType.mercen)
        {
            detail.gameObject.SetActive(true);
            // Particles are turned off while the detail view covers the list, and
            // CloseMercenDetail turns them on again.
            HideItemParticle(false);
            detail.SetData(_item.currData.mercenBaseData);
        }
        else if (_item.currData.type == HKMercenAndItemModel.recruityType.item)
        {
            GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
            HKUIItemInfomationWindow wind = window.GetComponent<HKUIItemInfomationWindow>();
            wind.Init(_item.currData.itemId);
        }
    }

    private void CloseMercenDetail(GameObject _go)
    {

        detail.gameObject.SetActive(false);
        HideItemParticle(true);
    }

    private void HideItemParticle(bool b)
    {
        // The flag goes straight to ShowItemParticle, so true shows particles. Only one panel is
        // affected: the ten-result list is checked first, then the single panel.
        if(tenDetail.gameObject.activeInHierarchy)
        {
            tenDetail.ShowItemParticle(b);
        }
        else if(itemDetail.gameObject.activeInHierarchy)
        {
            itemDetail.ShowItemParticle(b);
        }
    }

    public void SetRecruitSingleData(HKMercenAndItemModel _data)
    {
        ClearDetailWin();
        itemDetail.SetData(_data);
    }
}
