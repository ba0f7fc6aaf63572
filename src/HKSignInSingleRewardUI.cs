/*
 * Opens a detail popup for one item, showing name, count, level, description, quality frames and
 * one attribute line, and hides it when the mask texture is clicked. ShowUI wraps the item model
 * in an HKItemDataL. It reads the model's fields without a null check, so the id must resolve in
 * HKItemDataManager.
 */
using UnityEngine;

/// <summary>
/// 单个奖励预览界面
/// </summary>
public class HKSignInSingleRewardUI : MonoBehaviour {

    public UITexture maskSp;
    public UISprite iconSp;
    public UISprite qualitySp1;
    public UISprite qualitySp2;
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UILabel attrTitleLabel;
    public UILabel attrValueLabel;
    public UILabel numLabel;
    public UILabel descLabel;

    public HKItemDataL data;
    
    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(maskSp.gameObject).onClick += OnClose;
    }

    // Update is called once per frame
    void Update () {
	
	}



    public void ShowUI(int itemId,int itemNum)
    {
        
        gameObject.SetActive(true);
        maskSp.gameObject.SetActive(true);


        HKItemDataL itemData = new HKItemDataL();
        itemData.itemModelId = itemId;
        itemData.num = (short)itemNum;
        itemData.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);

        // Stones (kind 4) color the name through markup on a white label; other items tint the
        // whole label by grade.
        if (itemData.itemModel.kind == 4)//晶石.
        {
            nameLabel.color = Color.white;
            nameLabel.text = "[" + HKItemDefine.getGradeFontColor_Stone_Str(itemData.grade) + "]" + itemData.itemModel.name_i18n + "[-]";
        }
        else
        {
            nameLabel.color = HKItemDefine.getGradeFontColor(itemData.grade);
            nameLabel.text = itemData.itemModel.name_i18n;    
        }
        
        numLabel.text = itemNum.ToString();
        descLabel.text = itemData.itemModel.des_i18n;

        if (itemData.itemModel.kind == 4)//晶石.
        {
            lvLabel.text = "Lv.1";
        }
        else
        {
            lvLabel.text = "Lv." + itemData.itemModel.grade_limit;
        }

        

        HKIconManager.SetImage(iconSp, HKAtlasDefine.ITEM_ICON, itemData.itemModel.icon, false);
        string grade = HKItemDefine.getGradeImg((byte)itemData.itemModel.grade);
        // Either quality frame may be unassigned and is then skipped.
        if (qualitySp1 != null)
        {
            HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);
        }

        if (qualitySp2 != null)
        {
            HKIconManager.SetImage(qualitySp2, HKAtlasDefine.COMMON_ICON, grade, false);
        }
        
        

        // Equipment shows power under the combat-power title. Stones show their property type's
        // name with the same power value. For anything else only the value is cleared, and the
        // title keeps its previous text.
        if (itemData.itemModel.IsEquip())
        {
            attrValueLabel.text = "[92642e]"+itemData.itemModel.power+"[-]";
            attrTitleLabel.text ="战力";
        }
        else if (itemData.itemModel.kind == 4)
        {
            var propertyType=HKSpritePropertyDefine.GetPropertyType(itemData.itemModel.stoneProperty.propertyKey);
            attrTitleLabel.text = propertyType.keyname;
            attrValueLabel.text = " [00e7a3]" + itemData.itemModel.power + "[-]";
        }
        else
        {
            attrValueLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Hides both the popup and its mask; ShowUI activates them again.
    /// </summary>
    public void OnClose(GameObject go)
    {
        gameObject.SetActive(false);
        maskSp.gameObject.SetActive(false);
    }
}
