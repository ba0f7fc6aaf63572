/*
 * Data types for recharge: a purchasable item carrying both a display price string and a numeric
 * fPrice, and the Yhlb state with its items, commodity and equipment display string.
 */
using System.Collections.Generic;

namespace HKRechargeDefine
{
    public class RechargeItemData
    {
        public string Id;
        public string Price;
        public float fPrice;
        public string Icon;
        public string Name;
        public string Des;
        public string SDKName;
        public string AppleItemId;

        public RechargeItemData()
        {
        }
    }

    public class YhlbData
    {
        public byte YhlbState = 2;
        public List<HKItemDataL> YhlbItems = new List<HKItemDataL>();
        public RechargeItemData Commodity;
        public string ShowEquipments = string.Empty;

        public YhlbData()
        {
        }
    }
}
