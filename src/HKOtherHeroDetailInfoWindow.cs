/*
 * Shows another player's details by giving the same data to the equipment and property panels, and
 * opens an item tip when an equipment slot is clicked.
 */
using UnityEngine;

/// <summary>
/// 其他玩家详细信息窗口(101900 返回后打开)：左边装备与模型，右边属性，点击装备弹出装备提示
/// </summary>
public class HKOtherHeroDetailInfoWindow : HKUIWindowBase
{
    public HKOtherHeroEquip heroEquip;
    public HKOtherHeroProperty heroProperty;

    private HKOtherHeroInfoData data;

    public void SetOtherHeroInfo(HKOtherHeroInfoData _data)
    {
        data = _data;
        heroEquip.OnEquipItemClick = OnEquipItemClick;
        heroEquip.SetData(_data);
        heroProperty.SetData(_data);
    }

    private void OnEquipItemClick(HKItemDataL _itemData)
    {
        HKOtherHeroItemTip tip = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKOtherHeroItemTip>(HKUIDefine.WindowType.OtheroHeroEquipItemTipWindow);
        if (tip == null)
        {
            return;
        }
        // Closing the tip also clears the equipment panel's selection highlight. The tip gets the
        // stored hero data together with the clicked item.
        tip.OnItemTipClose = delegate
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.OtheroHeroEquipItemTipWindow, true);
            heroEquip.HideSelectSp();
        };
        tip.SetData(data, _itemData);
    }
}
