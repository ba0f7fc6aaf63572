/*
 * Builds the player's saved fight layout from two sections, transformation slots then mercenary
 * slots, sorts it by position and stores it on the ladder data manager. Open layout and ladder
 * windows are then refreshed with the new list.
 */
using System.Collections.Generic;
using HKNetCore;
using UnityEngine;
using System.Linq;

public class C102702_Employee_Layout_Data_Back
{
	public static void parseData()
	{
		int turnedCount = HKNetWorkMessageBack.ReadByte();
		List<HKEmployeeVo> layoutList = new List<HKEmployeeVo>();
		for(int i = 0;i<turnedCount;i++)
		{
			HKEmployeeVo item = new HKEmployeeVo();
			item.type = EmployeeType.Turned;
			item.position = HKNetWorkMessageBack.ReadByte();
			// The state byte is read before the check below, so a skipped entry still consumes its
			// bytes and keeps the stream aligned.
			int turnedType = HKNetWorkMessageBack.ReadByte();
			HKSpriteDefine.HKPlayerState state = (HKSpriteDefine.HKPlayerState)turnedType;
			Dictionary<HKSpriteDefine.HKPlayerState,HKTurnedDefine.HkTurnedItem> turnedItems = HKSpriteManager.GetInstance().Hero.TurnedData.turnedItems;
			// Entries whose state has no transformation data on the hero are dropped from the
			// list.
			if(turnedItems.ContainsKey(state))
			{
				item.turnedData = HKSpriteBaseModelManager.GetInstance().GetTurnedData(turnedItems[state].id);
				layoutList.Add(item);
			}else
			{
				continue;
			}
			
		}
		// 雇佣兵
		turnedCount = HKNetWorkMessageBack.ReadByte();
		for(int i = 0;i<turnedCount;i++)
		{
			HKEmployeeVo item = new HKEmployeeVo();
			item.type = EmployeeType.Mercen;
			item.position = HKNetWorkMessageBack.ReadByte();
			int configId = HKNetWorkMessageBack.ReadInt();
			item.mercenData = HKMercenNetData.GetInstance().GetMercenBaseDataById(configId);
			layoutList.Add(item);
		}
		
		
		
		// OrderBy is stable, so two entries at the same position keep their read order,
		// transformations before mercenaries.
		layoutList = layoutList.OrderBy(l=>l.position).ToList();
		HKSingletonMonoBehaviour<HKLadderDataManager>.GetInstance().employeeLayoutList = layoutList;		
		HKEmployeeLayoutWindow layoutWindow = HKUIManager.GetInstance().GetWindow<HKEmployeeLayoutWindow>(HKUIDefine.WindowType.EmployeeLayoutWindow);
		if(layoutWindow != null && layoutWindow.gameObject.activeInHierarchy)
		{
			layoutWindow.SetLayoutData();
		}
		HKLadderWindow ladderWindow = HKUIManager.GetInstance().GetWindow<HKLadderWindow>(HKUIDefine.WindowType.LadderWindow);
		if(ladderWindow != null && ladderWindow.fightInfo.gameObject.activeInHierarchy)
		{
			ladderWindow.fightInfo.SetMyEmployeeData(layoutList);
		}
	}
	
}
