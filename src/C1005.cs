/*
 * Inventory replies read item data from the incoming message and apply it to the role item
 * manager, or broadcast an event code carrying the raw values. Full item lists come through the
 * shared item parser and go to initItem. Deletions and count changes only broadcast the position
 * and value. The position update moves entries inside the manager's dictionary, which is keyed by
 * position, and then refreshes the hero's equipment effects. Several of these handlers finish by
 * asking the city main manager to recheck the pack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HKNetCore;
using LitJson;

using jaldatec.events;

public class C100500_BodyItem
{

    public static void parseData()
    {
        // 身体物品
        List<HKItemDataL> items = HKItemBaseCommand.parseItemData();
        // The three state bytes follow the item list in the message. A byte of 0 means the slot is
        // shown, and any other value leaves the hero's current fashion item unchanged.
        bool fashion_weapon_state = HKNetCore.HKNetWorkMessageBack.ReadByte() == 0 ? true : false;
        bool fashion_coat_state = HKNetCore.HKNetWorkMessageBack.ReadByte() == 0 ? true : false;
        bool fashion_wing_state = HKNetCore.HKNetWorkMessageBack.ReadByte() == 0 ? true : false;
      
        // The items are initialised before the lookups, so getItemByPostion finds the new entries
        // at positions 9, 10 and 11 for weapon, coat and wing.
        HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().initItem(items);
        if (fashion_weapon_state) HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWeapon =
               HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(9);
        if (fashion_coat_state) HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionCoat =
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(10);
        if (fashion_wing_state) HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing =
            HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(11);
        // The effects are refreshed even when all three state bytes are nonzero and no fashion
        // item was assigned.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefershEquipmentFX();
    }
}

public class C100501ItemInit
{

	public static void parseData(){
		// 道具列表返回
		List<HKItemDataL>  items = HKItemBaseCommand.parseItemData();
        
        HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().initItem(items);
        HKDebug.Log("初始数量===" + items.Count, "g");

	}	
}

public class C100502_DeleteItem
{
    public static void parseData()
    {
        //删除道具
        short postion = HKNetWorkMessageBack.ReadShort();
        // This handler does not change the item dictionary. The deletion reaches other code only
        // through this broadcast of the position.
        HKEventSystem.getInstance().broadcastEvent(1044, postion);
        HKDebug.Log("删除道具_____" + postion, "g");
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckForPackChange();
    }
}

public class C100505_UpdateItemNum
{
    public static void parseData()
    {
        // 更新物品数量
        short postion = HKNetWorkMessageBack.ReadShort();
        short num = HKNetWorkMessageBack.ReadShort();
        // As with deletion, the dictionary is left alone and only the position and the new count
        // are broadcast.
        HKEventSystem.getInstance().broadcastEvent(1046, postion, num);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckForPackChange();
    }
}

public class C100506_UpdateItemPostion
{
    public static void parseData()
    {
        // 更新道具位置
        Dictionary<int, HKItemDataL> items = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItems();
        int modelIdA = HKNetWorkMessageBack.ReadInt();
        short postionA = HKNetWorkMessageBack.ReadShort();
        short newPostionA = HKNetWorkMessageBack.ReadShort();
        short ReplaceItemConfigModelIdA = HKNetWorkMessageBack.ReadShort(); //被替换装备的配置ID
        // If modelIdA is nonzero and modelIdB is zero, or both are zero, no entry moves, but the
        // hero's equipment effects are still refreshed at the end.
        int modelIdB = HKNetWorkMessageBack.ReadInt();
        short postionB = HKNetWorkMessageBack.ReadShort();
        short newPostionB = HKNetWorkMessageBack.ReadShort();
        short ReplaceItemConfigModelIdB = HKNetWorkMessageBack.ReadShort(); //被替换装备的配置ID

        // A zero modelIdA with a nonzero modelIdB means a one-sided move; both nonzero means two
        // items swap places.
        if (modelIdA != 0 && modelIdB !=0)
        {         
            // 删除真正的装备
            HKItemDataL equipItemA;
            // TryGetValue leaves equipItemA null when the position is absent, and the null checks
            // before Add rely on that.
            if (items.TryGetValue(postionA, out equipItemA))
            {
                items.Remove(postionA);
                equipItemA.postion = newPostionA;
            }
 
            HKItemDataL equipItemB;
            if (items.TryGetValue(postionB, out equipItemB))
            {
                items.Remove(postionB);
               equipItemB.postion = newPostionB;
            }
            // Both items are removed before either is re-added, so a swap does not collide on Add.
            // For example, with A moving from 3 to 5 and B from 5 to 3, keys 3 and 5 are both free
            // by this point.
            if (equipItemB != null) items.Add(equipItemB.postion, equipItemB);
            if (equipItemA != null) items.Add(equipItemA.postion, equipItemA);
            // The event carries each moved item together with the position it left.
            HKEventSystem.getInstance().broadcastEvent(1047, equipItemA, postionA, equipItemB, postionB);
        }
        else if (modelIdA == 0 && modelIdB != 0)
        {
            // 删除真正的装备
            HKItemDataL equipItemB;
            if (items.TryGetValue(postionB, out equipItemB))
            {
                items.Remove(postionB);
                equipItemB.postion = newPostionB;
                items.Add(equipItemB.postion, equipItemB);
                // For a one-sided move, the second item slot of the event is null and its position
                // is 0.
                HKEventSystem.getInstance().broadcastEvent(1047, equipItemB, postionB, null, (short)0);
            }
        }

        //更新角色的外观
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefershEquipmentFX(); 
    }
}

public class C100508_OneItemBack
{
	public static void parseData()
	{
	    // The single item is broadcast but not added to the manager's dictionary here.
	    HKItemDataL item = HKItemBaseCommand.parseOneItemData();
        HKDebug.Log("返回单个物品" + item.itemModel.name_i18n, "g");
        HKEventSystem.getInstance().broadcastEvent(1045, item);
        HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().CheckForPackChange();
	}	
}

public class C100509_AutoPutOnEquipOver
{
	public static void parseData()
	{
        // 自动穿戴装备结束
        HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng = false;

        int before = HKApplicationDefine.autoPutOnEquip.beforePower;
        // This is an absolute difference, so a drop reports as positive. For example, before 1200
        // and now 1150 gives 50. The old value goes out with the change so the two can be
        // compared.
        int powerChange = Mathf.Abs(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.power - before);
        if (powerChange == 0)
        {
            return;
        }
        HKEventSystem.getInstance().broadcastEvent(1021, new int[] { powerChange, before });
	}	
}

public class C100513_ItemBagCount
{
	public static void parseData()
	{
        // 背包可用格子数量
       int type =  HKNetWorkMessageBack.ReadByte();
       // Type 2 fills the general bag counts and type 3 fills the fashion bag counts. Any other
       // type reads no further fields but is still broadcast.
       if (type == 2)
       {
           HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().canUseNum = HKNetWorkMessageBack.ReadShort();
           HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().maxNum = HKNetWorkMessageBack.ReadShort();

       }
       else if (type == 3)
       {
           HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().fashion_canUseNum = HKNetWorkMessageBack.ReadShort();
           HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().fashion_maxNum = HKNetWorkMessageBack.ReadShort();
       }
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1005, type);
	}	
}
