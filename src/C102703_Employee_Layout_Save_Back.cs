/*
 * On the save confirmation, the pending layout list becomes the stored layout; nothing is read
 * from the message.
 */
using HKNetCore;
using UnityEngine;

public class C102703_Employee_Layout_Save_Back
{
	public static void parseData()
	{
		HKDebug.Log("出战队列保存成功");
		
		HKLadderDataManager.GetInstance().employeeLayoutList = HKLadderDataManager.GetInstance().waitingLayoutSaveList;
		
		
		
	}
}
