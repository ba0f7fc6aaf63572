/*
 * Shows one reward entry as an icon, a quantity label and a quality frame. SetData picks the
 * content from a type string. The keywords "gold", "diamond" and "guildMoney" get fixed
 * common-atlas icons with the grade-6 frame. Any other string is parsed as an item id and looked
 * up in the item data manager. itemDataId is reset to 0 on every SetData call and set only when
 * the item lookup succeeds, so it stays 0 for currencies and unknown ids.
 */
using UnityEngine;

public class GuildAltarGiftItem: MonoBehaviour
{
	public UISprite icoSp;
	public UILabel numLabel;
	public UISprite qualitySp1;
	public int itemDataId = 0;
    public bool isShowNum = true;


    void Awake()
    {
        // Label visibility is read from isShowNum only here, so changing isShowNum after Awake
        // does not show or hide the number.
        numLabel.gameObject.SetActive(isShowNum);
    }

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void SetData(string type, string num)
    {
        itemDataId = 0;

        if (type == "gold")
        {
            SetGoldData(num);
        }
        else if (type == "diamond")
        {
            SetDiamond(num);
        }
        else if (type == "guildMoney")
        {
            SetGuildMoney(num);
        }
        else
        {
            // Any type that is not one of the three keywords must be numeric, because int.Parse
            // throws a FormatException otherwise.
            SetItemData(int.Parse(type), num);
        }
    }


    public void SetGoldData(string num)
    {
        string path = HKItemDefine.getGradeImg(6);

        HKIconManager.SetImage(icoSp, HKAtlasDefine.COMMON_ICON, "Coin_icon",false);
        numLabel.text = num;
        HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, path,false);
    }

    public void SetDiamond(string num)
    {
        string path = HKItemDefine.getGradeImg(6);

        HKIconManager.SetImage(icoSp, HKAtlasDefine.COMMON_ICON, "Diamond_icon", false);
        numLabel.text = num;
        HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, path, false);
    }

    public void SetGuildMoney(string num)
    {
        string path = HKItemDefine.getGradeImg(6);

        HKIconManager.SetImage(icoSp, HKAtlasDefine.COMMON_ICON, "UI_Union_Money", false);
        numLabel.text = num;
        HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, path, false);
    }

    public void SetItemData(int itemId, string num)
    {
        HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId);

        // When the lookup returns null, the icon, frame and label keep whatever they showed
        // before, and only itemDataId has been cleared.
        if (itemData != null)
        {

            string path;
            // Items of kind 4 take their frame from getStoneGradeImg; every other kind uses
            // getGradeImg, both with the grade cast to byte.
            if (itemData.kind == 4)
            {
                path = HKItemDefine.getStoneGradeImg((byte)itemData.grade);
            }
            else
            {
                path = HKItemDefine.getGradeImg((byte)itemData.grade);
            }
            itemDataId = itemData.id;
            numLabel.text = num;
            HKIconManager.SetImage(icoSp, HKAtlasDefine.ITEM_ICON,itemData.icon,false);
            HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, path,false);
        }

    }
}
