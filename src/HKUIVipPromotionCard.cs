/*
 * Promotion card that shows a VIP level's picture with a "VIP n" label and keeps that level in
 * VipLevel.
 */
using UnityEngine;


public class HKUIVipPromotionCard : MonoBehaviour
{
    public UILabel VipLevelUiLabel;
    public UISprite PromotionCard;

    public int VipLevel;
    public void SetData(int _vipLv, string _PicName)
    {
        PromotionCard.spriteName = _PicName;
        VipLevelUiLabel.text = "VIP " + _vipLv.ToString();
        VipLevel = _vipLv;
    }
}
