using HKNetCore;

/// <summary>
/// 103101 开启外观系统面板_103101: reply to reqFashionStateSave; b weapon, b coat, b wing, 0 when
/// the fashion slot is shown, as in C100500_BodyItem.
/// </summary>
public class C103101_FashionState_Back
{
    public static void parseData()
    {
        bool fashion_weapon_state = HKNetWorkMessageBack.ReadByte() == 0;
        bool fashion_coat_state = HKNetWorkMessageBack.ReadByte() == 0;
        bool fashion_wing_state = HKNetWorkMessageBack.ReadByte() == 0;

        HKRoleItemManager items = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance();
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // The fashion items sit at positions 9, 10 and 11; a hidden slot shows no fashion.
        hero.FashionWeapon = fashion_weapon_state ? items.getItemByPostion((int)HKItemDefine.ItemPostion.FASHION_WEAPON) : null;
        hero.FashionCoat = fashion_coat_state ? items.getItemByPostion((int)HKItemDefine.ItemPostion.FASHION_COAT) : null;
        hero.FashionWing = fashion_wing_state ? items.getItemByPostion((int)HKItemDefine.ItemPostion.FASHION_WING) : null;
        hero.RefershEquipmentFX();
    }
}
