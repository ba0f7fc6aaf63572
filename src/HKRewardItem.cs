/*
 * Shows one reward slot. SetShowInfo picks a fixed icon for the Exp, Coin, Energy and Diamond ids.
 * For any other id it looks up the item for its icon, grade frame and optional level or count
 * text. The 2D collider is enabled only for looked-up items and lets clicks reach OnClick, which
 * opens the item-info window. ShowIntoPar plays the entry effect and a sound after a delay.
 */
using UnityEngine;

public class HKRewardItem : MonoBehaviour
{
    public UISprite m_iconSprite;
    public UISprite qualitySp1;

    public int m_itemId;
    public UILabel numLabel;
    public ParticleSystem intoPar;

    /// <summary>
    /// Label style is set once here, so later calls change only the text and, for equipment, the
    /// color.
    /// </summary>
    void Awake()
    { 
        if(qualitySp1 != null)
        {       
            qualitySp1.type = UIBasicSprite.Type.Simple;
        }
        if (numLabel != null)
        {            
            numLabel.fontStyle = FontStyle.Bold;
            numLabel.effectStyle = UILabel.Effect.Outline;
            numLabel.color = Color.white;
            numLabel.applyGradient = false;
        }
    }

    /// <summary>
    /// 设置显示信息
    /// </summary>
    /// <param name="_itemId">物品id</param>
    /// <param name="_itemIconNum">物品数据</param>
    /// <param name="_showLevel">是否显示等级</param>
   public void SetShowInfo(int _itemId,int _itemIconNum,bool _showLevel = false,bool _showNum = true,bool collider2DEnabled = true)
    {
        m_itemId = _itemId;
        string iconName = string.Empty;
		// The frame starts on the grade-5 image for every id; currency ids keep it, and items
		// overwrite it with their own grade.
		if (qualitySp1 != null) {
			if(!qualitySp1.gameObject.activeSelf) qualitySp1.gameObject.SetActive(true);
			HKIconManager.SetImage (qualitySp1, HKAtlasDefine.COMMON_ICON, HKItemDefine.getGradeImg(5), false);
		}
        // 货币金币 等没有碰撞提示
        if(collider2D != null)
        {
            this.collider2D.enabled = false;
        }
        if(_itemId == (int)HKSpecialPropDefine.Exp)
        {
            iconName = "Exp_icon";
            HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.COMMON_ICON, iconName, false);
        }
        else if(_itemId == (int)HKSpecialPropDefine.Coin)
        {
            iconName = "Coin_icon";
            HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.COMMON_ICON, iconName, false);
        }
        else if (_itemId == (int)HKSpecialPropDefine.Energy)
        {
            iconName = "Physical_icon";
            HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.COMMON_ICON, iconName, false);
        }
        else if (_itemId == (int)HKSpecialPropDefine.Diamond)
        {
            iconName = "Diamond_icon";
            HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.COMMON_ICON, iconName, false);
        }
        else
        {
            HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemId);
            // An unknown id returns here with the frame on grade 5, the collider off and the count
            // text untouched.
            if(itemData == null)
            {
                return;
            }
            HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.ITEM_ICON, itemData.icon, false);
            string qualityImgStr = string.Empty;

            // Stones use their own grade image set; every other kind uses the common one.
            if (itemData.kind == HKItemDefine.ItemKind.Stone)
            {
                qualityImgStr = HKItemDefine.getStoneGradeImg((byte)itemData.grade);
            }
            else
            {
                qualityImgStr = HKItemDefine.getGradeImg((byte)itemData.grade);
            }
            
            if (qualitySp1 != null)
            {
				if(!qualitySp1.gameObject.activeSelf)  qualitySp1.gameObject.SetActive(true);
                HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, qualityImgStr, false);
            }
            //物品添加碰撞提示弹出
            if (collider2DEnabled && this.collider2D != null)
            {
                this.collider2D.enabled = true;
            }

            // Level mode returns early, so looked-up items never show a count in this mode.
            // Equipment and fashion suits show grade_limit in their grade color, and other kinds
            // get empty text.
            if (numLabel != null && _showLevel)
            {
                if (itemData.kind == HKItemDefine.ItemKind.Equip || itemData.kind == HKItemDefine.ItemKind.FashionSuit)
                {
                    numLabel.text = "Lv." + itemData.grade_limit;
                    numLabel.color = HKItemDefine.getGradeFontColor((byte)itemData.grade);
                }
                else
                {
                    numLabel.text = string.Empty;
                }

                return;
            }
        }
        if (numLabel != null && _showNum)
        {
            // Counts of 1 or less show nothing: 1 gives empty text, while 3 gives "3" after the
            // color tag.
            if (_itemIconNum > 1)
            {
                numLabel.text = "[c7e8ef]" + _itemIconNum;
            }
            else
            {
                numLabel.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 展示入场
    /// </summary>
    /// <param name="_delayTime"></param>
    public void ShowIntoPar(float _delayTime)
    {
        // Nothing is scheduled when no effect is assigned, so the sound is skipped too.
        if (intoPar != null)
        {
            vp_Timer.In(_delayTime, () =>
                {
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoPar, false, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoPar, true, false);
                    HKAudio.Play("Sound_UI_Item_Punch", 1f);
                }
            );
        }
    }

    /// <summary>
    /// 当点击发生时打开物品提示
    /// </summary>
    void OnClick()
    {
        // Matches the ids that get no collider in SetShowInfo, so currency slots open no window
        // even if a click arrives.
        if (m_itemId == (int)HKSpecialPropDefine.Exp || m_itemId == (int)HKSpecialPropDefine.Coin ||
            m_itemId == (int)HKSpecialPropDefine.Energy || m_itemId == (int)HKSpecialPropDefine.Diamond)
        {
            return;
        }
        GameObject go = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
        HKUIItemInfomationWindow itemInfo = go.GetComponent<HKUIItemInfomationWindow>();
        itemInfo.Init(m_itemId);
    }
}
