/*
 * Handles another player's avatar change: reads an id and an avatar string, passes the string
 * through getTempAvatar, and redresses the matching sprite for its occupation after
 * ReplaceFashionEquip. A null item lookup dresses the sprite with an empty item array.
 */
using System.Collections.Generic;

public class C100103_PlayerChangeAvatar
{
    public C100103_PlayerChangeAvatar() { }

    //100103
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        string avatar = HKNetCore.HKNetWorkMessageBack.ReadString();
        avatar = HKUISelectRoleWindow.getTempAvatar(avatar);
        HKDebug.Log("其他玩家换装id="+id+avatar, "g", "HKDEBUG");
        HKSpriteL sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id + string.Empty);
        // If no sprite has this id, the message is read but has no effect.
        if (sprite != null)
        {
            List<HKItemDataBase> itemList = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataByIds(avatar);
            if(itemList == null)
            {
                HKClothManager.ChangeCloth(sprite.gameObject, new HKItemDataBase[0], (HKSpriteDefine.HKPlayerState)sprite.Data.occupation);
                return;
            }
            HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().ReplaceFashionEquip(ref itemList);
            HKClothManager.ChangeCloth(sprite.gameObject, itemList.ToArray(), (HKSpriteDefine.HKPlayerState)sprite.Data.occupation);
        }
    }
}
