/*
 * Stores an item's base data and draws its icon from the item icon atlas.
 */
using UnityEngine;

public class HKItemLattice : MonoBehaviour
{

    public UISprite iconUiSprite;
    

    public UISprite backuipUiSprite;
    public HKItemDataBase data;

    public void Init(HKItemDataBase _data)
    {
        data = _data;

        UpdateInfo();
    }
    public void UpdateInfo()
    {
        
      // With no icon sprite assigned, the data is kept but nothing is drawn.
      if(iconUiSprite!=null)
        {
            HKIconManager.SetImage(iconUiSprite, HKAtlasDefine.ITEM_ICON, data.icon);
        }
    }
}
