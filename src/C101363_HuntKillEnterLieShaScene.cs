/*
 * Applies the match-success message. It stores the scene position, then goes through each listed
 * hero and updates the matching role in the manager's heroList. When every entry has been read, it
 * tells the manager that the match succeeded.
 */
using System.Collections.Generic;

/// <summary>
/// 进入猎杀场景
/// </summary>
public class C101363_HuntKillEnterLieShaScene
{
	// 进入猎杀秘境
	public static void parseData()
	{
		float x = HKNetCore.HKNetWorkMessageBack.ReadFloat();
		float y = HKNetCore.HKNetWorkMessageBack.ReadFloat();
		float z = HKNetCore.HKNetWorkMessageBack.ReadFloat();
		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().SceneLieShaMiShiPostion = new UnityEngine.Vector3(x,y,z);

		// 在猎杀战场中的角色信息列表
		List<HKHuntKillRoleModel> roomList = HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().heroList;
		// These locals are declared outside the loop and are overwritten on every pass.
		HKHuntKillRoleModel changeRoomModel;

		int heroid;
		int roomid;
		bool isRobot = false;

		int roomCount = HKNetCore.HKNetWorkMessageBack.ReadByte();
		for (int i = 0; i < roomCount; i++)
		{
			heroid = HKNetCore.HKNetWorkMessageBack.ReadInt();
			roomid = HKNetCore.HKNetWorkMessageBack.ReadByte();
			// Only a byte of 1 marks a robot; any other value gives false.
			isRobot = HKNetCore.HKNetWorkMessageBack.ReadByte() == 1 ? true : false;

			UnityEngine.Debug.Log(string.Format("101363猎杀战场,heroid:{0},roomid:{1}",heroid,roomid));

			// The room byte is cast to the enum with no range check.
			HKHuntKillDefine.HuntKillRoom huntKillRoom = (HKHuntKillDefine.HuntKillRoom)roomid;
			// The search is linear and stops at the first role with that id. A hero not found in
			// heroList is skipped, but its three fields have already been read, so the stream
			// stays aligned.
			for (int j = 0; j < roomList.Count; j++)
			{
				changeRoomModel = roomList[j];
				if(changeRoomModel.heroId == heroid){
					changeRoomModel.room = huntKillRoom;
					changeRoomModel.isRobot = isRobot;
					// orderID is the entry's position in this message. For example, the third hero
					// listed gets 2.
					changeRoomModel.orderID = i;
					changeRoomModel.isDead = false;
					break;
				}
			}
		}

		HKSingletonMonoBehaviour<HKHuntKillManager>.GetInstance().HuntKillMatchSuccess();

	}
}
