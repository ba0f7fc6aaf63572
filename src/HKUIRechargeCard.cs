/*
 * One recharge offer tile. SetData stores the item and copies its icon, name, description and
 * price into the labels. OnClick passes the stored item to HKRechargeManager.OnBuy and ignores
 * clicks made before any data is set.
 */
using UnityEngine;

public class HKUIRechargeCard : MonoBehaviour
{
    public UISprite IconUiSprite;
    public UILabel PriceUiLabel;
    public UILabel NameUiLabel;
    public UILabel DesUiLabel;

    private HKRechargeDefine.RechargeItemData data;

    public void SetData(HKRechargeDefine.RechargeItemData _data)
    {
        data = _data;
        IconUiSprite.spriteName = data.Icon;
        NameUiLabel.text = data.Name;
        DesUiLabel.text = data.Des;
        PriceUiLabel.text = data.Price;
    }

    public void OnClick()
    {
        if (data == null) return;
        HKSingletonMonoBehaviour<HKRechargeManager>.GetInstance().OnBuy(data);
    }

}
