/*
 * Displays one shop entry with its name, grade frame, item icon and up to two prices, and forwards
 * buy clicks to OnBuyClick with the current model. SetData stores the model and calls
 * SetPriceColor, which lays out and colors the prices against the player's funds. It then calls
 * ChangeColor, which decides whether the item can be bought, shows either the buy button or a lock
 * or sold-out label, and tints every child sprite. The model's type (5, 6 or 7) selects which
 * level and which currency these checks read.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuildShopItem : MonoBehaviour
{
    public delegate void OnBuyClickDelegate(ShopItemModel model);

    public UILabel m_LabelName;

    public UISprite m_Icon;

    public UISprite m_IconLock;//图标锁着的

    public UISprite m_Equip_gradeLeft;

    public UILabel m_LabelGoldNum;

    public UISprite m_SpirteIco;

    public UILabel m_LabelGuildSpriteNum;

    public UIButton m_BtnBuy;
    [HideInInspector]
    public ShopItemModel currModel;
    public UILabel m_BuyOver;

    List<UISprite> allSprite;
    public OnBuyClickDelegate OnBuyClick;
    void Awake()
    {
        EventDelegate.Add(m_BtnBuy.onClick, OnBtnClick);
        // All child sprites are collected once so ChangeColor can tint them together.
        allSprite = NGUITools.FindInChildren<UISprite>(gameObject);
    }
    void Start()
    {

    }
    void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == m_BtnBuy)
        {
            OnBuyClick(currModel);
        }
    }

    public void SetData(ShopItemModel _model)
    {
        currModel = _model;
        string currName = currModel.itemDataBase.name_i18n;
        // Names of two characters or fewer get two spaces after the first character, so "AB"
        // becomes "A  B".
        if (currName.Length > 2)
        {
            m_LabelName.text = currName;
        }
        else
        {
            m_LabelName.text = string.Format("{0}  {1}", currName.Substring(0, 1), currName.Substring(1));
        }
        m_LabelName.color = HKItemDefine.getGradeFontColor((byte)currModel.itemDataBase.grade);
        string gradeIconName = HKItemDefine.getGradeImg((byte)currModel.itemDataBase.grade);
        HKIconManager.SetImage(m_Equip_gradeLeft, HKAtlasDefine.COMMON_ICON, gradeIconName);
        HKIconManager.SetImage(m_Icon, HKAtlasDefine.ITEM_ICON, currModel.itemDataBase.icon);
        string payIcon = HKIconDefine.GetPayTypeIcon(currModel.pay_type);
        HKIconManager.SetImage(m_SpirteIco, HKAtlasDefine.COMMON_ICON, payIcon);

        SetPriceColor();
        ChangeColor();
    }

    /// <summary>
    /// 改变颜色
    /// </summary>
    public void ChangeColor()
    {
        m_IconLock.gameObject.SetActive(false);
        bool changeColor = false;
        m_BuyOver.text = "已售完";
        if (currModel.guildLevel > 0)
        {
            //需要公会等级小于公会等级才改变字体颜色
            int leaveId = 0;
            // Type 5 compares against the guild grade, and types 6 and 7 against the hero's level.
            // Any other type leaves 0, so a positive guildLevel always locks it.
            if (currModel.type == 5)//公会商店
            {
                leaveId = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().grade;
            }
            else if (currModel.type == 6)//英雄专属
            {
                leaveId = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
            }
            else if (currModel.type == 7)//出售
            {
                leaveId = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
            }
            if (leaveId < currModel.guildLevel)
            {
                m_IconLock.gameObject.SetActive(true);
                // Only types 5 and 6 replace the default sold-out text with an unlock message;
                // type 7 keeps the sold-out text while locked.
                if (currModel.type == 5)//公会商店
                {
                    m_BuyOver.text = string.Format("公会{0}级解锁", currModel.guildLevel);
                }
                else if (currModel.type == 6)//英雄专属
                {
                    m_BuyOver.text = string.Format("{0}级出售", currModel.guildLevel);
                }
            }
            // The entry counts as available when it is unlocked and is either unlimited
            // (limit_type 0) or still has purchases left.
            changeColor = leaveId >= currModel.guildLevel && (currModel.limit_type == 0 || currModel.limit_LastNum > 0);
        }
        else
        {
            if (currModel.limit_type == 0)//0为无限购买
            {
                changeColor = true;
            }
            else
            {
                changeColor = currModel.limit_LastNum > 0;
            }
        }

        // For types 6 and 7 the buy button also needs occupation_limit to be -1 or to equal the
        // hero's occupation. The sold-out label still follows availability alone.
        if (currModel.type == 6 || currModel.type == 7)
        {
            if ((int)currModel.itemDataBase.occupation_limit == -1)
            {
                m_BtnBuy.gameObject.SetActive(changeColor);
            }
            else
            {
                if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation == (int)currModel.itemDataBase.occupation_limit)
                {
                    m_BtnBuy.gameObject.SetActive(changeColor);
                }
                else
                {
                    m_BtnBuy.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            m_BtnBuy.gameObject.SetActive(changeColor);
        }

        m_BuyOver.gameObject.SetActive(!changeColor);

        if (changeColor)
        {
            m_LabelName.color = HKItemDefine.getGradeFontColor((byte)currModel.itemDataBase.grade);
        }
        else
        {
            CommonTools.SetLabelBlack(m_LabelName);
        }

        for (int i = 0; i < allSprite.Count; i++)
        {
            // On unavailable entries the red channel of every sprite is set to zero; alpha is kept
            // either way.
            allSprite[i].color = changeColor ? new Color(1, 1, 1, allSprite[i].color.a) : new Color(0, 1, 1, allSprite[i].color.a);
        }
    }



    /// <summary>
    /// 价格图标颜色修改
    /// </summary>
    public void SetPriceColor()
    {
        if (currModel.price > 0)
        {
            int heroMoney = 0;
            // Type 5 checks the price against total diamonds, type 6 against honor, and type 7
            // against the count of one held item. Any other type leaves heroMoney at 0, so any
            // positive price shows as unaffordable.
            if (currModel.type == 5)
            {
                //公会商店

                heroMoney = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond();

            }
            else if (currModel.type == 6)
            {
                //英雄专属

                heroMoney = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currHonor;
            }
            else if (currModel.type == 7)
            {
                //出售

                heroMoney = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(9450);
            }
            string priceStr;
            // Prices the player cannot cover get the ff0000 color prefix, and the rest get C7E8EF.
            if (heroMoney < currModel.price)
            {
                priceStr = "[ff0000]";
            }
            else
            {
                priceStr = "[C7E8EF]";
            }
            m_LabelGoldNum.text = priceStr + currModel.price;
        }
        if (currModel.guildPrice > 0)
        {
            // The second price is checked against the hero's guild donation total for every type.
            int guildMoney = (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.guildDonation;
            string priceStr;
            if (guildMoney < currModel.guildPrice)
            {
                priceStr = "[ff0000]";
            }
            else
            {
                priceStr = "[C7E8EF]";
            }
            m_LabelGuildSpriteNum.text = priceStr + currModel.guildPrice;
        }

        m_LabelGoldNum.gameObject.SetActive(currModel.price > 0);
        m_LabelGuildSpriteNum.gameObject.SetActive(currModel.guildPrice > 0);
        float posY = m_LabelGoldNum.transform.localPosition.y;
        // With both prices, the labels sit side by side at x -90 and 75, while a single price goes
        // to x -15. Only x changes; y stays at the gold label's current height.
        if (currModel.price > 0 && currModel.guildPrice > 0)
        {
            m_LabelGoldNum.transform.localPosition = new Vector3(-90, posY, 0);
            m_LabelGuildSpriteNum.transform.localPosition = new Vector3(75, posY, 0);
        }
        else
        {
            if (currModel.price > 0)
            {
                m_LabelGoldNum.transform.localPosition = new Vector3(-15, posY, 0);
            }
            else if (currModel.guildPrice > 0)
            {
                m_LabelGuildSpriteNum.transform.localPosition = new Vector3(-15, posY, 0);
            }
        }
    }
}
