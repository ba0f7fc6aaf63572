/*
 * Gift-pack card for one VIP level, with two SetData overloads. The five-argument overload is the
 * purchase card and shows the original and current price; the three-argument overload is the free
 * card and hides both prices. Both map a state byte to the button: 0 is available in white, 1 is
 * greyed as unreachable, and any other value is greyed as done. Only state 2 also renders the
 * items in black and white. Both fill the same three item slots, hiding slots past the end of the
 * list and items missing from the item table, and send item clicks to the item information window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKUIVipYhlbCard : MonoBehaviour
{
    public UILabel[] infos;
    public HKUIKeyValueUnit[] Prices;
    public UISprite buttonIcon;
    public HKMaterialItem[] HKItems;

    public void SetData(List<VIPItemModelInfo> _items, int _lv, int _oldPrice, int _nowPrice, Byte _buyState)
    {
        infos[0].text = _lv.ToString();
        Prices[0].gameObject.SetActive(true);
        Prices[0].SetValue(_oldPrice.ToString());
        Prices[1].gameObject.SetActive(true);
        Prices[1].SetValue(_nowPrice.ToString());
        switch (_buyState)
        {
            case 0:
                infos[1].text = "[C7E8EF]购买";
                infos[1].color = Color.white;
                buttonIcon.color = Color.white;
                break;
            case 1:
                infos[1].text = "购买";
                infos[1].color = HKUIFontColor.GreyWord;
                buttonIcon.color = HKUIFontColor.GreyPic;
                break;
            default:
                infos[1].text = "已购买";
                infos[1].color = HKUIFontColor.GreyWord;
                buttonIcon.color = HKUIFontColor.GreyPic;
                break;
        }
        HKItemDataL itemData = null;

        // Only three slots are filled. A list of 5 items shows the first 3, and a list of 2 items
        // leaves slot 2 hidden.
        for (int i = 0; i < 3; i++)
        {
            if (i >= _items.Count)
            {
                HKItems[i].gameObject.SetActive(false);
            }
            else
            {
                HKItems[i].gameObject.SetActive(true);
                itemData = new HKItemDataL();
                itemData.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_items[i].itemModelId);
                // An unknown item model hides its slot, and the loop goes on with the remaining
                // slots.
                if (itemData.itemModel == null)
                {
                    HKItems[i].gameObject.SetActive(false);
                    continue;
                }
                itemData.itemModelId = _items[i].itemModelId;
                itemData.num = (short)_items[i].itemNumer;
                HKItems[i].SetData(itemData);
                HKItems[i].SetBlackAndWhite(_buyState == 2);
                // The handler is assigned, not added, so refreshing the card never stacks click
                // handlers.
                HKItems[i].OnItemClick = delegate (HKMaterialItem _item)
                {
                    HKUIItemInfomationWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIItemInfomationWindow>(HKUIDefine.WindowType.ItemInfomationWindow, false);
                    window.Init(_item.data.itemModelId);

                };
                HKDebug.Log("物品：" + _items[i].itemModelId + "等级", "g", "HKDEBUG");
            }
        }

    }

    public void SetData(List<VIPItemModelInfo> _items, int _lv, Byte _getState)
    {
        infos[0].text = _lv.ToString();
        // The free pack has no price, so both price units are hidden.
        Prices[0].gameObject.SetActive(false);
        Prices[1].gameObject.SetActive(false);
        switch (_getState)
        {
            case 0:
                infos[1].text = "[C7E8EF]领取";
                infos[1].color = Color.white;
                buttonIcon.color = Color.white;
                break;
            case 1:
                infos[1].text = "领取";
                infos[1].color = HKUIFontColor.GreyWord;
                buttonIcon.color = HKUIFontColor.GreyPic;
                break;
            default:
                infos[1].text = "已领取";
                infos[1].color = HKUIFontColor.GreyWord;
                buttonIcon.color = HKUIFontColor.GreyPic;
                break;
        }

        HKItemDataL itemData = null;
        for (int i = 0; i < 3; i++)
        {
            if (i >= _items.Count)
            {
                HKItems[i].gameObject.SetActive(false);
            }
            else
            {
                HKItems[i].gameObject.SetActive(true);
                itemData = new HKItemDataL();
                itemData.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_items[i].itemModelId);
                if (itemData.itemModel == null)
                {
                    HKItems[i].gameObject.SetActive(false);
                    continue;
                }
                itemData.itemModelId = _items[i].itemModelId;
                itemData.num = (short)_items[i].itemNumer;
                HKItems[i].SetData(itemData);
                HKItems[i].SetBlackAndWhite(_getState == 2);
                HKItems[i].OnItemClick = delegate (HKMaterialItem _item)
                {
                    HKUIItemInfomationWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIItemInfomationWindow>(HKUIDefine.WindowType.ItemInfomationWindow, false);
                    window.Init(_item.data.itemModelId);
                };
            }
        }
    }
}
