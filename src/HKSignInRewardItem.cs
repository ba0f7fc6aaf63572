/*
 * Fills one cell of the reward preview from an item id and count. Id 0 blanks the cell by
 * disabling every widget. Ids 101 to 104 are drawn as fixed currency-like rewards with their own
 * icon, name and a grade-6 frame. Any other id is looked up as an item model and shows a
 * grade-colored name, job, level and how many the player owns. Every call re-enables the widgets
 * and clears the texts first, so a reused cell keeps nothing from its previous reward.
 */
using UnityEngine;


/// <summary>
/// 奖励预览界面的item
/// </summary>
public class HKSignInRewardItem : MonoBehaviour {

   
    public UISprite iconSp;
    public UISprite qualitySp1;
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UILabel jobLabel;
    public UILabel titleLabel;
    public UILabel numLabel;
    public UILabel myNumLabel;//拥有的数量
    
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void SetData(int itemId, int itemNum)
    {
        // Only the widgets are disabled; the GameObject itself stays active.
        if (itemId == 0)
        {
            iconSp.enabled = false;
            qualitySp1.enabled = false;
            nameLabel.enabled = false;
            lvLabel.enabled = false;
            jobLabel.enabled = false;
            titleLabel.enabled = false;
            numLabel.enabled = false;
            myNumLabel.enabled = false;
            return;
        }

        iconSp.enabled = true;
        qualitySp1.enabled = true;
        nameLabel.enabled = true;
        lvLabel.enabled = true;
        jobLabel.enabled = true;
        titleLabel.enabled = true;
        numLabel.enabled = true;
        myNumLabel.enabled = true;
        jobLabel.text = string.Empty;
        lvLabel.text = string.Empty;
        myNumLabel.text = string.Empty;
        titleLabel.text =string.Empty;

        // Currency rewards keep the name at y 0; the item branch below moves it to y 27 to leave
        // room for the ownership title and count.
        nameLabel.transform.localPosition = new Vector3(nameLabel.transform.localPosition.x,0, nameLabel.transform.localPosition.z);

        // The count is shown in full, without the ten-thousand shortening used on the calendar
        // cells.
        numLabel.text = string.Empty + itemNum;
        string icon;
        if (itemId == 103)
        {
            icon = "Exp_icon";
            nameLabel.text = "[7eadb8]经验[-]";
            HKIconManager.SetImage(iconSp, HKAtlasDefine.COMMON_ICON, icon, false);
            string grade = HKItemDefine.getGradeImg(6);
            HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);
        } else if (itemId == 102)
        {
            icon = "Icon_Rewards_GoldM";
            nameLabel.text = "[7eadb8]金币[-]";
            HKIconManager.SetImage(iconSp, HKAtlasDefine.ITEM_ICON, icon, false);
            string grade = HKItemDefine.getGradeImg(6);
            HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);
        } else if (itemId == 101)
        {
            icon = "Physical_icon";
            nameLabel.text = "[7eadb8]魂值[-]";
            HKIconManager.SetImage(iconSp, HKAtlasDefine.COMMON_ICON, icon, false);
            string grade = HKItemDefine.getGradeImg(6);
            HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);
        } else if (itemId == 104)
        {
            icon = "Diamond_icon";
            nameLabel.text = "[7eadb8]钻石[-]";
            HKIconManager.SetImage(iconSp, HKAtlasDefine.COMMON_ICON, icon, false);
            string grade = HKItemDefine.getGradeImg(6);
            HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);
        }else
        {
            nameLabel.transform.localPosition = new Vector3(nameLabel.transform.localPosition.x,27, nameLabel.transform.localPosition.z);

            titleLabel.text = "当前拥有:";
            HKItemDataL itemData = new HKItemDataL();
            itemData.itemModelId = itemId;
            itemData.num = (short)itemNum;
            // The lookup result is read without a null check, so the id must exist in
            // HKItemDataManager.
            itemData.itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);
            myNumLabel.text = string.Empty + HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(itemId);
            // Kind 4 uses the stone color table and shows no job. Other kinds show the occupation
            // in brackets unless occupation_limit is -1.
            if (itemData.itemModel.kind == 4)//晶石.
            {
                nameLabel.text = "[" + HKItemDefine.getGradeFontColor_Stone_Str(itemData.grade) + "]" + itemData.itemModel.name_i18n + "[-]";
            }
            else
            {
                nameLabel.text = "[" + HKItemDefine.getGradeFontColor_Str(itemData.grade) + "]" + itemData.itemModel.name_i18n + "[-]";
                //英雄门职业显示.
                jobLabel.text = itemData.itemModel.occupation_limit == -1 ? string.Empty : "【" + HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)itemData.itemModel.occupation_limit) + "】";
            }
            
            //英雄门等级.
            if (itemData.itemModel.kind == 4)//晶石直接给1级显示.
            {
                // Stones always show level 1; other items show grade_limit.
                lvLabel.text = "[7eadb8]Lv.[-][c7e8ef]1[-]";
            }
            else
            {
                lvLabel.text = "[7eadb8]Lv.[-][c7e8ef]" + itemData.itemModel.grade_limit + "[-]";
            }

            
            icon = itemData.itemModel.icon;
            string grade = HKItemDefine.getGradeImg((byte)itemData.itemModel.grade);
            HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);

            // The icon name is looked up across the ITEM_ICON and MERCEN_ICON atlas lists
            // combined, with the item atlases first.
            var atlasList= new System.Collections.Generic.List<string>();
            atlasList.AddRange(HKAtlasDefine.ITEM_ICON);
            atlasList.AddRange(HKAtlasDefine.MERCEN_ICON);
            HKIconManager.SetImage(iconSp, atlasList.ToArray(),
                icon, false);
        }
        

        

    }
}
